using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainObjects.OutcomeIdentifiers
{
    public class NavigationTreeOutcome { public Allabex.Core.Tree.NodeTree<Allabex.Core.DomainObjects.Nodes.INavigationItem> Tree { get; set; } }
    public class NavigatorIdentifier : Allabex.Core.Identifiers.IOutcomeIdentifier
    {
        public NavigatorIdentifier(string complexMask, string userName) { }
        public bool LoadExtData { get; set; }
    }
}
