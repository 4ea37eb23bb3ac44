using System;

namespace Allabex.Svod.DomainModels.Report
{
    public class ReportTableModel
    {
        public void ProcessHyperLink(Allabex.Svod.Utils.Structures.Report.SavedForm.ReportTableCell cell) { }
        public void Store() { }
    }
}
