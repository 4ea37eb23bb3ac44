// Заглушка отрисовщика Sencha5/ExtJS платформы: страницы рисуются простым HTML (панель инструментов ссылками, сообщения текстом и таблицами).
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using Allabex.Core;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Containers;
using Allabex.Core.Web.Views;

namespace Allabex.Core.WebViews.Sencha5
{
	/// <summary>
	/// Stub rendering takes the theme from the session, then the WebTheme setting, then Crisp.
	/// Sencha5Renderer writes each server message as encoded text, with DataSet arguments as
	/// bordered tables.
	/// </summary>
	public static class WebThemesHelper
	{
		/// <summary>
		/// Тема оформления: выбранная в сессии, иначе настройка WebTheme (по умолчанию Crisp)
		/// </summary>
		public static WebTheme GetCurrentTheme()
		{
			return new WebTheme { Name = ApplicationContext.Current.UserSession["WebTheme"] as string ?? ConfigurationManager.AppSettings["WebTheme"] ?? "Crisp" };
		}
	}

	public class WebTheme
	{
		public string Name { get; set; }
	}

	public class Sencha5Renderer : Renderer
	{
		public override RendererType Type
		{
			get { return RendererType.Sencha5; }
		}

		public override void Render(HtmlTextWriter writer, WebViewBase view)
		{
			writer.Write("<div id=\"messages\">");
			foreach (var message in view.Messages)
			{
				writer.Write("<div class=\"message {0}\"><b>{1}</b> ", message.Type, HttpUtility.HtmlEncode(message.Name));
				foreach (var arg in message.Args ?? new object[0])
				{
					var data = arg as DataSet;
					if (data == null)
					{
						writer.Write("<span>{0}</span> ", HttpUtility.HtmlEncode(arg));
						continue;
					}
					foreach (DataTable table in data.Tables)
					{
						writer.Write("<table border=\"1\"><tr>{0}</tr>", string.Concat(table.Columns.Cast<DataColumn>().Select(c => "<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>")));
						foreach (DataRow row in table.Rows)
						{
							writer.Write("<tr>{0}</tr>", string.Concat(row.ItemArray.Select(v => "<td>" + HttpUtility.HtmlEncode(v) + "</td>")));
						}
						writer.Write("</table>");
					}
				}
				writer.Write("</div>");
			}
			writer.Write("</div>");
		}
	}
}
