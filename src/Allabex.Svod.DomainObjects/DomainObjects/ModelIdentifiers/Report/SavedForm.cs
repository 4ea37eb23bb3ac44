using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm
{
    public class ReportIdentifier : IOutcomeIdentifier { public int SavedFormLink { get { return 0; } } }
    public class ReportTableIdentifier : IOutcomeIdentifier { public int SavedFormLink { get { return 0; } } public int TableLink { get { return 0; } } }
}
