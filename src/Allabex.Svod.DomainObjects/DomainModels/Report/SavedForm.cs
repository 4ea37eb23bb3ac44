using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Allabex.Core.Data;
using Allabex.Core.Tasks;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects;
using Allabex.Svod.Utils.Structures.Dictionary.SystemDictions;
using Allabex.Svod.Utils.Structures.Report.SavedForm;

namespace Allabex.Svod.DomainModels.Report.SavedForm
{
    public class ReportModel
    {
        /// <summary>
        /// Описание создаваемого отчета
        /// </summary>
        public class NewReportDescription
        {
            /// <summary>
            /// Значения атрибутов (LINK_ATTRIBUTE, VALUE) поверх значений по умолчанию
            /// </summary>
            public DataTable AttributeEditTable { get; set; }
            public AttributesDictionary AttributesDictionary { get; set; }
            public object AttributesManager { get; set; }
            public int BudgetLink { get; set; }
            public int OrganizationLink { get; set; }
            public int FormLink { get; set; }
            public Period Period { get; set; }

            /// <summary>
            /// Статусы отчетов; новый отчет получает первый
            /// </summary>
            public List<KeyValuePair<int, string>> Statuses { get; set; }
            public int TaskLink { get; set; }
            public int SavedFormLink { get; set; }
        }

        /// <summary>
        /// Создает отчет текущего пользователя с атрибутами; период должен соответствовать периодичности формы
        /// </summary>
        public static SavedFormCreationResult CreateNewReport(TaskState state, DataSource dataSource, NewReportDescription description)
        {
            var period = description.Period;
            if (Convert.ToInt32(DbHelper.Scalar(dataSource, "select period_type from forms where link = @p0", description.FormLink)) != period.PeriodType)
            {
                return new SavedFormCreationResult { ErrorID = 1, OutputMessage = "Период отчета не соответствует периодичности формы" };
            }
            var link = Convert.ToInt32(DbHelper.Scalar(dataSource, @"insert into saved_forms
(link_form, link_organization, link_budget, period_type, period_number, year, status, exchange_guid, link_user)
values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, gen_random_uuid(), (select link from users where login = current_user)) returning link",
                description.FormLink, description.OrganizationLink, description.BudgetLink, (int)period.PeriodType, period.PeriodNumber, period.Year, description.Statuses[0].Key));
            foreach (var attribute in description.AttributesDictionary)
            {
                var edited = description.AttributeEditTable?.Select("LINK_ATTRIBUTE = " + attribute.Key).FirstOrDefault();
                var value = edited != null ? edited["VALUE"] as string : attribute.Value;
                if (value != null)
                {
                    DbHelper.Execute(dataSource, "insert into saved_form_attributes values (@p0, @p1, @p2)", link, attribute.Key, value);
                }
            }
            return new SavedFormCreationResult { SavedFormLink = link };
        }

        public Allabex.Svod.Utils.Structures.Report.SavedForm.ReportTableCell BuildTableCell(Allabex.Svod.Utils.Structures.Report.SavedForm.ReportHyperLinkValue hyperLink) { return null; }
        public void Store() { }
    }
}
