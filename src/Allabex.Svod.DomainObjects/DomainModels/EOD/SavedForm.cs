using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.EOD.SavedForm
{
    public class SavedFormExportModel : SimpleModelBase
    {
        public class SavedFormsExportContext
        {
            public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }
            public int ExportFormat { get; set; }
            public bool PackToArchive { get; set; }
            public string Path { get; set; }
            public string RelativePath { get; set; }
            public Allabex.Svod.Utils.Enums.SaveFormChildExportMode WithChildren { get; set; }
            public bool OneFile { get; set; }
            public bool ExportFiles { get; set; }
        }
        [Serializable]
        public class SavedFormsExportResult
        {
            public List<string> CreatedFiles { get { return null; } }
            public string Protocol { get { return null; } }
            public string ExportedFile { get { return null; } }
        }
        public Allabex.Svod.DomainModels.SvodDataSourcesMap DataSourcesMap { get; set; }
        public void GetData() { }
        public SavedFormsExportResult ExportSavedForms(Allabex.Core.Tasks.TaskState state = null, SavedFormsExportContext context = null) { return null; }
        public DataSet GetSavedFormsExportData(Allabex.Core.Tasks.TaskState state, SavedFormsExportContext context) { return null; }
        public List<Allabex.Svod.DomainObjects.MetaData.EOD.SvodEODDocument> GetExportDocuments(Allabex.Core.Tasks.TaskState state, SavedFormsExportContext context, DataSet exportData) { return null; }
    }
}
