/*
 * Identifiers for report task-list screens: one without parameters for the check screen, and one
 * describing a set of saved forms together with a Guid.
 */
using System;
using System.Collections.Generic;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList
{
	public class ReportTaskListCheckIdentifier : IOutcomeIdentifier { }
	/// <summary>
	/// Набор отчетов: сведения об отчетах или их LINK
	/// </summary>
	public class SavedFormsDictionaryIdentifier : IOutcomeIdentifier
	{
		public List<Allabex.Svod.Utils.Structures.Report.SavedForm.ISavedFormInfo> SavedForms { get; set; }
		public List<int> ObjectLinks { get; set; }
		public Guid Guid { get; set; }
	}
}
