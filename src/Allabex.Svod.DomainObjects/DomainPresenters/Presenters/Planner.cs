/*
 * Lists timing reports that were not created automatically, across the main database and every
 * database in data_sources. The presenters bind these models to their views. GetData gathers the
 * rows from all sources into one DataSet, which it sets as Data.
 */
using Allabex.Core.DomainModels.Abstract;
using System.Data;
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Planner
{
	public class PlanningTasksPresenter : BaseSvodSimplePresenter<Allabex.Svod.DomainModels.Desktop.PlanningTasksModel, Allabex.Svod.Views.UI.Planner.IPlanningTasksView> { }
	/// <summary>
	/// Отчеты по таймингам, не созданные автоматически
	/// </summary>
	public class NotCreatedReportsShowPresenter : BaseSvodSimplePresenter<NotCreatedReportsModel, Allabex.Svod.Views.UI.Planner.INotCreatedReportsShowView> { }

	public class NotCreatedReportsModel : SimpleModelBase
	{
		public override void GetData()
		{
			var reports = new DataSet();
			var sourcesMap = new Allabex.Svod.DomainModels.SvodDataSourcesMap();
			// With no arguments, the session's main source is stored under key 0, and one clone is
			// added per data_sources row.
			sourcesMap.Fill();
			foreach (var dataSource in sourcesMap.AllDataSources.Values)
			{
				var timings = Allabex.Svod.DomainModels.Abstract.LoadDataModel2.CheckReportsOnStart(null, dataSource).Tables[0];
				// Rows are kept only when STATUS is 0, CREATE_SAVED_FORMS is 0 and there is no
				// group. Merge appends them to a single table.
				reports.Merge(timings.Select("[STATUS] = 0 AND [CREATE_SAVED_FORMS] = 0 AND [LINK_GROUP] IS NULL"));
			}
			Data = reports;
		}
	}
}
