using System.Collections.Generic;
using System.Linq;
using System;
using System.Data;

namespace Allabex.Svod.DomainObjects.MetaData.EOD
{
	/// <summary>
	/// Документ обмена: заголовок отчета (ExportInfo: LINK_SAVED_FORM и атрибуты XML обмена) и ячейки
	/// </summary>
	public class SvodEODDocument
	{
		public SvodEODDocument(DataRow header, IEnumerable<DataRow> cells)
		{
			ExportInfo = header.Table.Clone();
			ExportInfo.ImportRow(header);
			Cells = cells.ToList();
		}

		public DataTable ExportInfo { get; }
		public List<DataRow> Cells { get; }
		/// <summary>
		/// Документ для JSON: атрибуты заголовка и ячейки
		/// </summary>
		public object ToJson()
		{
			var header = ExportInfo.Rows[0];
			var result = ExportInfo.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => header[c]);
			result["cells"] = Cells.Select(c => new { row = c["ROW"], column = c["COLUMN"], value = c["VALUE"] }).ToList();
			return result;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class EodRegistrationAttribute : Attribute
	{
		/// <summary>
		/// Типы документов ЭОД, помеченные атрибутом
		/// </summary>
		public static List<Type> DocumentTypes { get; } = new List<Type>();

		public static void Register()
		{
			DocumentTypes.AddRange(typeof(EodRegistrationAttribute).Assembly.GetTypes().Where(t => IsDefined(t, typeof(EodRegistrationAttribute))).Except(DocumentTypes));
		}
	}
}
