using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Containers
{
    public enum RendererType { ExtJS, Sencha5 }
    public class __Renderer { public RendererType Type { get { return 0; } } }
    public static class ViewContainerMixin { public static __Renderer Renderer { get; set; } }
}
