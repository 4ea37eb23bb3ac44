using System;

namespace Allabex.Core.Web.Containers
{
    public enum RendererType { ExtJS, Sencha5 }
    public class __Renderer { public RendererType Type { get { return 0; } } }
    public static class ViewContainerMixin { public static __Renderer Renderer { get; set; } }
}
