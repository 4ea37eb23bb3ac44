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

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.ReportCalculations
{
    public class SavedFormAutoFillContext
    {
        public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }
        public int GroupLink { get; set; }
        public bool CalcTotal { get; set; }
    }
}
