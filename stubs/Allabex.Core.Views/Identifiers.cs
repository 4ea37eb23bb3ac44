using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Identifiers
{
    public interface IOutcomeIdentifier { }
    public class EntityIdentifier { public EntityIdentifier(string id) { } }
    public class EmptyIdentifier : IOutcomeIdentifier { }
    public class ViewContextIdentifier { }
}
