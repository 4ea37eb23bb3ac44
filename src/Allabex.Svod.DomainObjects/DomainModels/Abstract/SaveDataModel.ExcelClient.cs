/*
 * Processes client Excel sheet rows in order. A five-field row looks up the form and organization
 * by code and calls client_saved_form to choose the current report. Later three-field rows upsert
 * cells into that report. Every non-blank row adds one numbered line to a single-column Messages
 * table, which is returned inside the ProcedureResult.
 */
using System.Data;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Tasks;
using Allabex.Svod.Utils.Structures;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class SaveDataModel
	{
		/// <summary>
		/// Сохранение строк клиентского листа Excel: строка "форма;организация;тип периода;номер периода;год" выбирает отчет,
		/// строки "строка;графа;значение" - его ячейки. Источник null - соединение сессии.
		/// </summary>
		public static ProcedureResult SaveExcelClientData(TaskState state, DataSource dataSource, string[] rows)
		{
			var messages = new DataTable("Messages");
			messages.Columns.Add("MESSAGE");
			object savedForm = null;
			var number = 0;
			foreach (var row in rows)
			{
				// Blank rows are skipped but still counted, so message numbers match input
				// positions: if the third line is blank, the fourth line's message reads "Строка
				// 4".
				number++;
				if (string.IsNullOrWhiteSpace(row)) continue;
				var f = row.Split(';');
				string message;
				if (f.Length == 5)
				{
					int periodType, period, year;
					var form = DbHelper.Scalar(dataSource, "select link from forms where code = @p0", f[0]);
					var org = DbHelper.Scalar(dataSource, "select link from organizations where code = @p0", f[1]);
					// Each header row replaces savedForm. A failed header sets it to null, so cell
					// rows are rejected until the next valid header. client_saved_form runs only
					// when the form and organization are found and all three numbers parse.
					savedForm = form == null || org == null || !int.TryParse(f[2], out periodType) || !int.TryParse(f[3], out period) || !int.TryParse(f[4], out year) ? null
						: DbHelper.Scalar(dataSource, "select client_saved_form(@p0, @p1, @p2, @p3, @p4)", form, org, periodType, period, year);
					// If both the form and the organization are missing, only the form is
					// reported. A resolved form and organization with a null result gives
					// "неверный формат".
					message = savedForm != null ? string.Format("отчет {0}", savedForm)
						: form == null ? string.Format("отклонена: форма {0} не найдена", f[0]) : org == null ? string.Format("отклонена: организация {0} не найдена", f[1]) : "отклонена: неверный формат";
				}
				else if (f.Length == 3 && savedForm != null)
				{
					// The upsert means that a repeated row/column pair overwrites the earlier
					// value.
					DbHelper.Execute(dataSource, @"insert into saved_form_cells values (@p0, @p1, @p2, @p3)
on conflict (link_saved_form, row_code, column_code) do update set value = excluded.value", savedForm, f[0], f[1], f[2]);
					message = string.Format("сохранено значение {2} (строка {0}, графа {1})", f[0], f[1], f[2]);
				}
				else
				{
					message = savedForm == null && f.Length == 3 ? "отклонена: отчет не выбран" : "отклонена: неверный формат";
				}
				messages.Rows.Add(string.Format("Строка {0}: {1}", number, message));
			}
			var result = new DataSet();
			result.Tables.Add(messages);
			return new ProcedureResult { OutputDataSet = result };
		}
	}
}
