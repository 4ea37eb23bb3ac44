/*
 * Shows the issue tracker's list; the model wraps the table returned by
 * IssueTracker.Current.GetIssues in a new DataSet.
 */
using System;
using System.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Tracker;

namespace Allabex.Svod.DomainPresenters.Presenters.Issues
{
	public class IssuesListPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(IssuesListModel);
	}

	public class IssuesListModel : SimpleModelBase
	{
		public override void GetData()
		{
			(Data = new DataSet()).Tables.Add(IssueTracker.Current.GetIssues());
		}
	}
}
