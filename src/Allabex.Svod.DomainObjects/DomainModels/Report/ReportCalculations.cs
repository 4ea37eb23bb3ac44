/*
 * Copies autofill-group values into the cells of each saved report, running one upsert per form,
 * and stops at the first form that receives no values.
 */
using Allabex.Core.Tasks;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.ReportCalculations;
using Allabex.Svod.Utils.Structures.Report.SavedForm;

namespace Allabex.Svod.DomainModels.Report.ReportCalculations
{
	public class AutoFillResult { public int ErrorID { get; set; } public string OutputMessage { get; set; } }

	public static class ReportCalculationsModel
	{
		/// <summary>
		/// Заполняет ячейки отчетов значениями группы автозаполнения для их форм
		/// </summary>
		public static AutoFillResult AutoFill(TaskState state, SavedFormAutoFillContext context)
		{
			// Each element must be a SavedFormOpenInfo, because the foreach cast throws
			// InvalidCastException for any other implementation.
			foreach (SavedFormOpenInfo savedForm in context.SavedForms)
			{
				// A cell that already has the same row and column code takes the rule value, so no
				// duplicate row is created.
				if (DbHelper.Execute(savedForm.DataSource, @"insert into saved_form_cells select s.link, r.row_code, r.column_code, r.value
from saved_forms s join autofill_rules r on r.link_form = s.link_form and r.link_group = @p1 where s.link = @p0
on conflict (link_saved_form, row_code, column_code) do update set value = excluded.value", savedForm.SavedFormLink, context.GroupLink) == 0)
				{
					// Forms processed earlier keep their written cells, and later forms are not
					// touched.
					return new AutoFillResult { ErrorID = 1, OutputMessage = "Нет значений группы автозаполнения для формы" };
				}
			}
			return new AutoFillResult();
		}
	}
}
