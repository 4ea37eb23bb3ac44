using System;
using Allabex.Core.Data;

namespace Allabex.Svod.Utils.Structures.Report.SavedForm
{
    /// <summary>
    /// Сведения об отчете (сохраненной форме)
    /// </summary>
    public interface ISavedFormInfo
    {
        /// <summary>
        /// LINK отчета
        /// </summary>
        int SavedFormLink { get; }
    }

    /// <summary>
    /// Отчет для открытия или выгрузки: LINK и источник данных
    /// </summary>
    public class SavedFormOpenInfo : ISavedFormInfo
    {
        /// <summary>
        /// LINK отчета
        /// </summary>
        public int SavedFormLink { get; set; }

        /// <summary>
        /// Источник данных отчета
        /// </summary>
        public DataSource DataSource { get; set; }
    }
    public class SavedFormCreationResult
    {
        public int ErrorID { get { return 0; } }
        public int? SavedFormLink { get { return null; } }
        public string OutputMessage { get { return null; } }
    }
    public class ReportHyperLinkValue { }
    public class ReportTableCell { public int TableLink { get { return 0; } } }
}
