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

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm
{
    public class ReportIdentifier : IOutcomeIdentifier { public int SavedFormLink { get { return 0; } } }
    public class ReportTableIdentifier : IOutcomeIdentifier { public int SavedFormLink { get { return 0; } } public int TableLink { get { return 0; } } }
}
