using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainModels.Abstract
{
    public abstract class __SimpleModelBase { public Allabex.Core.Data.DataSource DataSource { get { return null; } } }
    public static class SimpleModelProvider
    {
        public static T ResolveModel<T>() where T : __SimpleModelBase { return null; }
        public static T ResolveModel<T>(Allabex.Core.Data.DataSource dataSource) where T : __SimpleModelBase { return null; }
        public static T ResolveModel<T>(Allabex.Core.Data.DataSource dataSource, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId) where T : __SimpleModelBase { return null; }
        public static T ResolveModel<T>(Allabex.Core.Data.DataSource dataSource, string modelId, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId) where T : __SimpleModelBase { return null; }
    }
}
