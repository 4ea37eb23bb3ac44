using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allabex.Svod.DomainObjects.MetaData.EOD
{
    /// <summary>
    /// Документ обмена: заголовок отчета (ExportInfo, одна строка с LINK_SAVED_FORM и атрибутами формата обмена) и его ячейки
    /// </summary>
    public class SvodEODDocument
    {
        public SvodEODDocument(DataRow header, IEnumerable<DataRow> cells)
        {
            ExportInfo = header.Table.Clone();
            ExportInfo.ImportRow(header);
            Cells = cells.ToList();
        }

        /// <summary>
        /// Заголовок отчета
        /// </summary>
        public DataTable ExportInfo { get; }

        /// <summary>
        /// Ячейки (ROW, COLUMN, VALUE)
        /// </summary>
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
    public class EodRegistrationAttribute : Attribute { public static void Register() { } }
}
