using System;
using System.Collections.Generic;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList
{
    public class ReportTaskListCheckIdentifier : IOutcomeIdentifier { }
    /// <summary>
    /// Идентификатор набора отчетов: сведения об отчетах или их LINK
    /// </summary>
    public class SavedFormsDictionaryIdentifier : IOutcomeIdentifier
    {
        /// <summary>
        /// Отчеты
        /// </summary>
        public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }

        /// <summary>
        /// LINK отчетов (вместо SavedForms)
        /// </summary>
        public List<int> ObjectLinks { get; set; }

        /// <summary>
        /// Уникальный идентификатор набора
        /// </summary>
        public Guid Guid { get; set; }
    }
}
