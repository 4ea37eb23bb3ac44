using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainObjects.Nodes
{
    public interface INavigationItem { }
    public enum UINodeStyle { Splitter }
    public class ToolbarNode : INavigationItem
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string ParentCode { get; set; }
        public string PluginName { get; set; }
        public string PluginNameWeb { get; set; }
        public UINodeStyle NodeStyle { get; set; }
    }
}
