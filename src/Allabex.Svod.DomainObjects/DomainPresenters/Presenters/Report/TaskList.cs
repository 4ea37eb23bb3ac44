/*
 * Presenter for the report task-list check screen, backed by ReportTaskListCheckModel.
 */
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Report.TaskList
{
	public class ReportTaskListCheckPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.ReportTaskListCheckModel);
	}
}
