/*
 * Keeps the report cell last handed to ProcessHyperLink as ActiveCell, replacing any earlier cell;
 * it does nothing else.
 */
using System;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.Utils.Structures.Report.SavedForm;

namespace Allabex.Svod.DomainModels.Report
{
	public class ReportTableModel : SimpleModelBase
	{
		public ReportTableCell ActiveCell { get; private set; }

		public void ProcessHyperLink(ReportTableCell cell)
		{
			ActiveCell = cell;
		}
	}
}
