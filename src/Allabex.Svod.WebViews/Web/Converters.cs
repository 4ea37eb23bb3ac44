/*
 * Turns a budget report into a JSON-ready dictionary of column captions, row values and error
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Allabex.Core.Serialization.Json;
using Allabex.Svod.Utils.Structures.EOD.EBudget;

namespace Allabex.Svod.Web.Converters
{
	/// <summary>
	/// Отчет для ВИП.Бюджет в JSON: columns (name, caption), rows, error
	/// </summary>
	public class EbudgetReportConverter : JavaScriptConverter
	{
		public override IEnumerable<Type> SupportedTypes
		{
			get { return new[] { typeof(EbudgetReport) }; }
		}

		public override IDictionary<string, object> Serialize(object obj)
		{
			var report = (EbudgetReport)obj;
			var table = report.DataTable;
			// Each row maps every Data table column, not just captioned ones, to its value; with
			// no Data table the row list is empty.
			return new Dictionary<string, object>
			{
				{ "columns", report.Columns.Select(c => new { name = c.Key, caption = c.Value }).ToList() },
				{ "rows", table == null ? new List<Dictionary<string, object>>() : table.Rows.Cast<DataRow>().Select(r => table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => r[c])).ToList() },
				{ "error", report.ExceptionMessage }
			};
		}
	}
}
