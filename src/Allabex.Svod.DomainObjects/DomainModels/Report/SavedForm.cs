/*
 * Creates saved reports and loads them for display. CreateNewReport inserts the report header in
 * the first listed status. It then writes one attribute row per dictionary entry, preferring
 * edited values. GetData reads the report named by ReportIdentifier into a two-table DataSet.
 * BuildTableCell depends on GetData having run, since it takes the form link from the first header
 * row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Tasks;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm;
using Allabex.Svod.Utils.Structures.Dictionary.SystemDictions;
using Allabex.Svod.Utils.Structures.Report.SavedForm;

namespace Allabex.Svod.DomainModels.Report.SavedForm
{
	public class ReportModel : SimpleModelBase
	{
		/// <summary>
		/// Создаваемый отчет; атрибуты AttributeEditTable (LINK_ATTRIBUTE, VALUE) - поверх значений по умолчанию
		/// </summary>
		public class NewReportDescription
		{
			/// <summary>
			/// FillSavedFormAttributesFromPlanner fills this table; when it is null, every
			/// attribute keeps its dictionary default.
			/// </summary>
			public DataTable AttributeEditTable { get; set; }
			public AttributesDictionary AttributesDictionary { get; set; }
			public object AttributesManager { get; set; }
			public int BudgetLink { get; set; }
			public int OrganizationLink { get; set; }
			public int FormLink { get; set; }
			public Period Period { get; set; }
			public List<KeyValuePair<int, string>> Statuses { get; set; }
			public int TaskLink { get; set; }
			public int SavedFormLink { get; set; }
		}

		/// <summary>
		/// Создает отчет текущего пользователя с атрибутами в первом статусе
		/// </summary>
		public static SavedFormCreationResult CreateNewReport(TaskState state, DataSource dataSource, NewReportDescription description)
		{
			var period = description.Period;
			// Statuses must hold at least one entry, or Statuses[0] throws. The owner is the users
			// row whose login equals the database session user, and the insert returns the new
			// link.
			var link = Convert.ToInt32(DbHelper.Scalar(dataSource, @"insert into saved_forms (link_form, link_organization, link_budget, period_type, period_number, year, status, exchange_guid, link_user)
values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, gen_random_uuid(), (select link from users where login = current_user)) returning link",
				description.FormLink, description.OrganizationLink, description.BudgetLink, (int)period.PeriodType, period.PeriodNumber, period.Year, description.Statuses[0].Key));
			foreach (var attribute in description.AttributesDictionary)
			{
				// For attribute 7, the filter LINK_ATTRIBUTE = 7 picks the edited row if there is
				// one, and its VALUE then replaces the dictionary default.
				var edited = description.AttributeEditTable?.Select("LINK_ATTRIBUTE = " + attribute.Key).FirstOrDefault();
				// The where clause skips the insert when the value is null, so an attribute with
				// no value gets no row.
				DbHelper.Execute(dataSource, "insert into saved_form_attributes select @p0, @p1, @p2::text where @p2::text is not null",
					link, attribute.Key, edited?["VALUE"] ?? attribute.Value);
			}
			return new SavedFormCreationResult { SavedFormLink = link };
		}

		/// <summary>
		/// Отчет ReportIdentifier: реквизиты и ячейки
		/// </summary>
		public override void GetData()
		{
			// Table 0 holds the single header row, and table 1 holds the cells sorted by row code
			// and then column code.
			var data = DbHelper.Query(DataSource, @"select f.link as ""LINK_FORM"", f.name as ""NAME"", o.name as ""ORGANIZATION"", s.year as ""YEAR"", s.period_number as ""PERIOD""
from saved_forms s join forms f on f.link = s.link_form join organizations o on o.link = s.link_organization where s.link = @p0;
select row_code as ""ROW"", column_code as ""COLUMN"", value as ""VALUE"" from saved_form_cells where link_saved_form = @p0 order by 1, 2", ((ReportIdentifier)OutcomeID).SavedFormLink);
			if (data.Tables[0].Rows.Count == 0)
			{
				throw new ArgumentException("Отчет не найден");
			}
			// Data is assigned only after the check, so a missing report leaves the earlier data
			// in place.
			Data = data;
		}

		/// <summary>
		/// Ячейка отчета, на которую указывает гиперссылка
		/// </summary>
		public ReportTableCell BuildTableCell(ReportHyperLinkValue hyperLink)
		{
			// A null hyperLink gives a cell with null Row and Column that still carries the
			// report's form link.
			return new ReportTableCell { TableLink = (int)Data.Tables[0].Rows[0]["LINK_FORM"], Row = hyperLink?.Row, Column = hyperLink?.Column };
		}
	}
}
