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

    /// <summary>
    /// Результат создания отчета: ErrorID 0 - создан с LINK SavedFormLink, иначе причина в OutputMessage
    /// </summary>
    public class SavedFormCreationResult
    {
        public int ErrorID { get; set; }
        public int? SavedFormLink { get; set; }
        public string OutputMessage { get; set; }
    }
    public class ReportHyperLinkValue { }
    public class ReportTableCell { public int TableLink { get { return 0; } } }
}
