// Заглушка платформы Allabex.Core.Web.Containers: отрисовщик страниц (сам отрисовщик - в сборке WebSupport.RendererAssembly).
using System.Web.UI;

namespace Allabex.Core.Web.Containers
{
	public enum RendererType { ExtJS, Sencha5 }

	/// <summary>
	/// Отрисовщик: рисует тело страницы представления
	/// </summary>
	public abstract class Renderer
	{
		public abstract RendererType Type { get; }

		public abstract void Render(HtmlTextWriter writer, Views.WebViewBase view);
	}

	public static class ViewContainerMixin
	{
		public static Renderer Renderer { get; set; }
	}
}
