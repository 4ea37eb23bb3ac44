using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Personalization
{
    public class ProfileProvider { public static ProfileProvider Current { get { return null; } } public void Clear(Allabex.Core.__NullOnly a, Allabex.Core.__NullOnly b) { } }
}
