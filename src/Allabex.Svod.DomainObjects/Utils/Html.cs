using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;

namespace Allabex.Svod.Utils.Html
{
    /// <summary>
    /// Протоколы в HTML
    /// </summary>
    public static class SvodHtmlProtocol
    {
        /// <summary>
        /// Протокол: заголовок и таблица строк с колонками из columnCaptions (колонка - заголовок)
        /// </summary>
        public static StringBuilder GetHtmlProtocol(DataTable table, Dictionary<string, string> columnCaptions, string title)
        {
            var html = new StringBuilder("<h3>").Append(WebUtility.HtmlEncode(title)).Append("</h3><table><tr>");
            foreach (var caption in columnCaptions.Values)
            {
                html.Append("<th>").Append(WebUtility.HtmlEncode(caption)).Append("</th>");
            }
            foreach (DataRow row in table.Rows)
            {
                html.Append("</tr><tr>");
                foreach (var column in columnCaptions.Keys)
                {
                    html.Append("<td>").Append(WebUtility.HtmlEncode(row[column].ToString())).Append("</td>");
                }
            }
            return html.Append("</tr></table>");
        }
    }
}
