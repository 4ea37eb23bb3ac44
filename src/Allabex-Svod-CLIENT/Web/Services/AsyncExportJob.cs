using Allabex.Core.Data;
using Allabex.Svod.DomainModels.EOD.SavedForm;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Задача на экспорт одной формы отчетности
    /// </summary>
    [System.Serializable]
    public class AsyncExportJob
    {
        /// <summary>
        /// Идентификатор сохраненной формы
        /// </summary>
        public int SavedFormLink { get; set; }
        /// <summary>
        /// Тип экспорта
        /// </summary>
        public byte TypeExport { get; set; }
        /// <summary>
        /// Источник данных
        /// </summary>
        public DataSource DataSource { get; set; }
        /// <summary>
        /// Признак, что задача обработана
        /// </summary>
        public bool Completed { get; set; }
        /// <summary>
        /// Ошибка
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// Результат экспорта
        /// </summary>
        public SavedFormExportModel.SavedFormsExportResult ExportResult { get; set; }
    }
}
