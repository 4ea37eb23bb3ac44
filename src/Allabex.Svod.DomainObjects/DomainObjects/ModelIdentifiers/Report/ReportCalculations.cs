/*
 * Input for ReportCalculationsModel.AutoFill: the saved forms to fill and the autofill group whose
 * rule values are copied into them.
 */
using System;
using System.Collections.Generic;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.ReportCalculations
{
	public class SavedFormAutoFillContext
	{
		public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }
		public int GroupLink { get; set; }
		public bool CalcTotal { get; set; }
	}
}
