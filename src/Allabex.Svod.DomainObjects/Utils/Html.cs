/*
 * Builds an HTML protocol fragment: an escaped h3 title, then a table whose header comes from the
 * caption values and whose rows read the matching key columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using System.Text;

namespace Allabex.Svod.Utils.Html
{
	public static class SvodHtmlProtocol
	{
		/// <summary>
		/// Протокол в HTML: заголовок и таблица колонок columnCaptions (колонка - заголовок)
		/// </summary>
		public static StringBuilder GetHtmlProtocol(DataTable table, Dictionary<string, string> columnCaptions, string title)
		{
			var html = new StringBuilder($"<h3>{SecurityElement.Escape(title)}</h3><table><tr><th>{string.Join("</th><th>", columnCaptions.Values.Select(SecurityElement.Escape))}</th></tr>");
			foreach (DataRow row in table.Rows)
			{
				// Keys and Values of one dictionary enumerate in matching order, so cells line up
				// with headers; a key absent from the table throws.
				html.Append($"<tr><td>{string.Join("</td><td>", columnCaptions.Keys.Select(c => SecurityElement.Escape(row[c].ToString())))}</td></tr>");
			}
			return html.Append("</table>");
		}
	}
}
