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

namespace Allabex.Svod.DomainModels.Report
{
    public class ReportTableModel
    {
        public void ProcessHyperLink(Allabex.Svod.Utils.Structures.Report.SavedForm.ReportTableCell cell) { }
        public void Store() { }
    }
}
