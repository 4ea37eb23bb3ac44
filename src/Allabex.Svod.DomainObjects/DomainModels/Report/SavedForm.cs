using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm;
using Allabex.Svod.Utils.Structures.Report.SavedForm;

namespace Allabex.Svod.DomainModels.Report.SavedForm
{
    public class ReportModel : SimpleModelBase
    {
        public class NewReportDescription
        {
            public DataTable AttributeEditTable { get; set; }
            public Allabex.Svod.Utils.Structures.Dictionary.SystemDictions.AttributesDictionary AttributesDictionary { get; set; }
            public Allabex.Core.__NullOnly AttributesManager { get; set; }
            public int BudgetLink { get; set; }
            public int OrganizationLink { get; set; }
            public int FormLink { get; set; }
            public Allabex.Svod.DomainObjects.Period Period { get; set; }
            public List<object> Statuses { get; set; }
            public int TaskLink { get; set; }
            public int SavedFormLink { get; set; }
        }
        public static Allabex.Svod.Utils.Structures.Report.SavedForm.SavedFormCreationResult CreateNewReport(Allabex.Core.Tasks.TaskState state, DataSource dataSource, NewReportDescription description) { return null; }
        /// <summary>
        /// Отчет ReportIdentifier: реквизиты и ячейки
        /// </summary>
        public override void GetData()
        {
            var data = DbHelper.Query(DataSource, @"select f.link as ""LINK_FORM"", f.name as ""NAME"", o.name as ""ORGANIZATION"", s.year as ""YEAR"", s.period_number as ""PERIOD""
from saved_forms s join forms f on f.link = s.link_form join organizations o on o.link = s.link_organization where s.link = @p0;
select row_code as ""ROW"", column_code as ""COLUMN"", value as ""VALUE"" from saved_form_cells where link_saved_form = @p0 order by 1, 2", ((ReportIdentifier)OutcomeID).SavedFormLink);
            if (data.Tables[0].Rows.Count == 0)
            {
                throw new ArgumentException("Отчет не найден");
            }
            Data = data;
        }

        /// <summary>
        /// Ячейка отчета, на которую указывает гиперссылка
        /// </summary>
        public ReportTableCell BuildTableCell(ReportHyperLinkValue hyperLink)
        {
            return new ReportTableCell { TableLink = (int)Data.Tables[0].Rows[0]["LINK_FORM"], Row = hyperLink?.Row, Column = hyperLink?.Column };
        }
    }
}
