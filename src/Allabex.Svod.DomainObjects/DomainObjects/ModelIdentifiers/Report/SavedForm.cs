/*
 * ReportIdentifier names the saved form that ReportModel.GetData loads, and
 * OpenSavedFormByHyperLink builds it from hyperlink text. ToString turns link 42 into "Отчет 42".
 */
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm
{
	public class ReportIdentifier : IOutcomeIdentifier
	{
		public int SavedFormLink { get; set; }

		public override string ToString() => $"Отчет {SavedFormLink}";
	}

	public class ReportTableIdentifier : IOutcomeIdentifier
	{
		public int SavedFormLink { get; set; }
		public int TableLink { get; set; }
	}
}
