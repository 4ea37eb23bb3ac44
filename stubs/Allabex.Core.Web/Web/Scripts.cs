// Заглушка платформы Allabex.Core.Web.Scripts: подключение скриптов страницы в порядке приоритета.
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Allabex.Core.Web.Scripts
{
	/// <summary>
	/// Keeps one URL per key, with later registrations replacing earlier ones, and renders them as
	/// app-relative script tags by ascending priority.
	/// </summary>
	public class PlatformScriptManager : Control
	{
		private readonly Dictionary<string, KeyValuePair<string, int>> m_scripts = new Dictionary<string, KeyValuePair<string, int>>();

		/// <summary>
		/// Менеджер скриптов страницы (создается при первом обращении)
		/// </summary>
		public static PlatformScriptManager GetCurrent(Page page)
		{
			var manager = page.Items[typeof(PlatformScriptManager)] as PlatformScriptManager;
			if (manager == null)
			{
				page.Items[typeof(PlatformScriptManager)] = manager = new PlatformScriptManager();
				page.Header.Controls.Add(manager);
			}
			return manager;
		}

		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit(e);
			Page.Items[typeof(PlatformScriptManager)] = this;
		}

		public void RegisterScriptInclude(string key, string url, int priority)
		{
			m_scripts[key] = new KeyValuePair<string, int>(url, priority);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			foreach (var script in m_scripts.Values.OrderBy(s => s.Value).Select(s => s.Key))
			{
				writer.Write("<script type=\"text/javascript\" src=\"{0}\"></script>\n", ResolveUrl("~/" + script));
			}
		}
	}
}
