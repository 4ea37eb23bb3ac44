using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList
{
    public class ReportTaskListCheckIdentifier : IOutcomeIdentifier { }
    public class SavedFormsDictionaryIdentifier : IOutcomeIdentifier
    {
        public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }
        public List<int> ObjectLinks { get; set; }
        public Guid Guid { get; set; }
    }
}
