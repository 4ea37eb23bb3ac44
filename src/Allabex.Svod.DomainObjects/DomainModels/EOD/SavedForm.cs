/*
 * Loads saved forms by their links and writes each one to a file. Load reads two tables with one
 * link array: headers ordered by link, and cells ordered by row and column codes. It throws when
 * any requested link has no header. ExportSavedForms walks GetSavedFormsExportData and
 * GetExportDocuments, which pair each header with its cells. It writes one file per report into
 * context.Path, recording every created path and a protocol line.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Tasks;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects.MetaData.EOD;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Utils.Utils;

namespace Allabex.Svod.DomainModels.EOD.SavedForm
{
	/// <summary>
	/// Выгрузка отчетов в файлы: формат 1 - XML обмена, 11 - текст с табуляциями в windows-1251
	/// </summary>
	public class SavedFormExportModel : SimpleModelBase
	{
		public class SavedFormsExportContext
		{
			public List<ISavedFormInfo> SavedForms { get; set; }
			public int ExportFormat { get; set; }
			public bool PackToArchive { get; set; }
			public string Path { get; set; }
			public string RelativePath { get; set; }
			public Allabex.Svod.Utils.Enums.SaveFormChildExportMode WithChildren { get; set; }
			public bool OneFile { get; set; }
			public bool ExportFiles { get; set; }
		}
		[Serializable]
		public class SavedFormsExportResult
		{
			public List<string> CreatedFiles { get; } = new List<string>();
			public string Protocol { get; set; }
			/// <summary>
			/// The last created file, or null when nothing was written.
			/// </summary>
			public string ExportedFile => CreatedFiles.LastOrDefault();
		}
		public Allabex.Svod.DomainModels.SvodDataSourcesMap DataSourcesMap { get; set; }

		/// <summary>
		/// Отчеты идентификатора; нет отчета - исключение
		/// </summary>
		public override void GetData()
		{
			var id = (SavedFormsDictionaryIdentifier)OutcomeID;
			// ObjectLinks wins when set; otherwise the links come from the identifier's
			// SavedForms.
			Data = Load(id.ObjectLinks ?? id.SavedForms.Select(f => f.SavedFormLink).ToList());
		}

		/// <summary>
		/// Выгружает отчеты в каталог context.Path; другой формат - ошибка в протоколе
		/// </summary>
		public SavedFormsExportResult ExportSavedForms(TaskState state = null, SavedFormsExportContext context = null)
		{
			var result = new SavedFormsExportResult();
			var format = context.ExportFormat;
			// An unsupported format returns at once with only a protocol message and no files.
			if (format != 1 && format != 11)
			{
				result.Protocol = $"Формат выгрузки {format} не поддерживается";
				return result;
			}
			var protocol = new StringBuilder();
			foreach (var doc in GetExportDocuments(state, context, GetSavedFormsExportData(state, context)))
			{
				var h = doc.ExportInfo.Rows[0];
				// Names the file form_organization_link, where h[0] is LINK_SAVED_FORM. Example:
				// form F1, organization 77 and link 15 give F1_77_15, then .xml or .txt is added
				// below. An existing file of that name is overwritten.
				var file = Path.Combine(context.Path, $"{h["form"]}_{h["organization"]}_{h[0]}");
				if (format == 1)
				{
					// Every header column after the link with a non-null value becomes an
					// attribute of report. Each cell becomes <cell row column>value, with c[1] to
					// c[3] being ROW, COLUMN and VALUE.
					var report = new XElement("report",
						h.Table.Columns.Cast<DataColumn>().Where(c => c.Ordinal > 0 && h[c] != DBNull.Value).Select(c => new XAttribute(c.ColumnName, h[c])),
						doc.Cells.Select(c => new XElement("cell", new XAttribute("row", c[1]), new XAttribute("column", c[2]), c[3])));
					File.WriteAllText(file += ".xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + report);
				}
				else
				{
					// The first line holds form, organization, period type, period number and year
					// separated by tabs. Then comes one line per cell with row, column and value.
					File.WriteAllLines(file += ".txt", new[] { $"{h["form"]}\t{h["organization"]}\t{h["periodType"]}\t{h["periodNumber"]}\t{h["year"]}" }
						.Concat(doc.Cells.Select(c => $"{c[1]}\t{c[2]}\t{c[3]}")), Encoding.GetEncoding(1251));
				}
				result.CreatedFiles.Add(file);
				protocol.AppendLine($"Отчет {h[0]} выгружен в файл {Path.GetFileName(file)}");
			}
			result.Protocol = protocol.ToString();
			return result;
		}

		/// <summary>
		/// Заголовки (таблица 0) и ячейки (таблица 1) отчетов выгрузки
		/// </summary>
		public DataSet GetSavedFormsExportData(TaskState state, SavedFormsExportContext context)
		{
			// Uses only context.SavedForms; every link must exist or Load throws.
			return Load(context.SavedForms.Select(f => f.SavedFormLink).ToList());
		}

		public List<SvodEODDocument> GetExportDocuments(TaskState state, SavedFormsExportContext context, DataSet exportData)
		{
			// Cells are grouped by their LINK_SAVED_FORM. A header with no cells gets an empty
			// group, so its file has no cell lines.
			var cells = exportData.Tables[1].Rows.Cast<DataRow>().ToLookup(c => c[0]);
			return exportData.Tables[0].Rows.Cast<DataRow>().Select(h => new SvodEODDocument(h, cells[h[0]])).ToList();
		}

		private DataSet Load(List<int> links)
		{
			var result = new DataSet();
			// Both queries bind the same link array as @p0; an int[] is not an object[], so it
			// reaches DbHelper as a single argument. Budgets are left-joined, so budget is null
			// when the saved form has no matching budget.
			foreach (var sql in new[] { @"select sf.link as ""LINK_SAVED_FORM"", exchange_guid as guid, f.code as form, sf.version, o.code as organization, inn, oktmo,
b.code as budget, sf.period_type as ""periodType"", period_number as ""periodNumber"", year
from saved_forms sf join forms f on f.link = link_form join organizations o on o.link = link_organization left join budgets b on b.link = link_budget
where sf.link = any(@p0) order by 1", @"select link_saved_form as ""LINK_SAVED_FORM"", row_code as ""ROW"", column_code as ""COLUMN"", value as ""VALUE""
from saved_form_cells where link_saved_form = any(@p0) order by 2, 3" })
			{
				var table = DbHelper.Table(DataSource, sql, links.ToArray());
				// Table returns a table named Table, so the names become Table0 and Table1.
				table.TableName += result.Tables.Count;
				result.SafetyAddTable(table);
			}
			// Except removes duplicates, so each missing link is listed once.
			var missing = links.Except(result.Tables[0].Rows.Cast<DataRow>().Select(r => (int)r[0]));
			if (missing.Any())
			{
				throw new InvalidOperationException("Не найдены отчеты: " + string.Join(", ", missing));
			}
			return result;
		}
	}
}
