using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.Data;

namespace Allabex.Svod.DomainModels.Report.SavedForm
{
    public class ReportModel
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
        public Allabex.Svod.Utils.Structures.Report.SavedForm.ReportTableCell BuildTableCell(Allabex.Svod.Utils.Structures.Report.SavedForm.ReportHyperLinkValue hyperLink) { return null; }
        public void Store() { }
    }
}
