using System;
using Allabex.Core.Data;

namespace Allabex.Svod.Utils.Structures.Report.SavedForm
{
    public interface ISavedFormInfo { }
    public class SavedFormOpenInfo : ISavedFormInfo
    {
        public int SavedFormLink { get; set; }
        public DataSource DataSource { get; set; }
    }
    public class SavedFormCreationResult
    {
        public int ErrorID { get { return 0; } }
        public int? SavedFormLink { get { return null; } }
        public string OutputMessage { get { return null; } }
    }
    public class ReportHyperLinkValue
    {
        public string Row { get; set; }
        public string Column { get; set; }
    }

    public class ReportTableCell
    {
        public int TableLink { get; set; }
        public string Row { get; set; }
        public string Column { get; set; }
    }
}
