// Заглушка платформы Allabex.Meta.DomainControllers.Presenters: серверы кластера и задачи платформы.
using System;
using System.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Tasks;
using Allabex.Core.Web.Balancing;

namespace Allabex.Meta.DomainControllers.Presenters
{
	public class ClusterStatePresenter : PresenterBase
	{
		protected override Type ModelType => typeof(ClusterStateModel);
	}

	public class ServiceMonitorPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(ServiceMonitorModel);
	}

	public class ClusterStateModel : SimpleModelBase
	{
		public override void GetData()
		{
			var table = new DataTable();
			table.Columns.Add("SERVER");
			table.Rows.Add(Environment.MachineName);
			foreach (var neighbor in BalancingCluster.Current.Neighbors)
				table.Rows.Add(neighbor.ServerUri);
			(Data = new DataSet()).Tables.Add(table);
		}
	}

	public class ServiceMonitorModel : SimpleModelBase
	{
		public override void GetData()
		{
			var table = new DataTable();
			table.Columns.Add("TASK");
			foreach (var name in TaskProvider.Tasks.Names)
				table.Rows.Add(name);
			(Data = new DataSet()).Tables.Add(table);
		}
	}
}

namespace Allabex.Core.DomainControllers.Presenters
{
	/// <summary>
	/// Навигатор комплекса (заглушка платформы: открывает представление навигатора с маской комплекса)
	/// </summary>
	public class NavigatorPresenter : Allabex.Core.DomainControllers.Abstract.SimplePresenters.PresenterBase
	{
		public override string ViewName
		{
			get { return "NavigatorView " + ((Allabex.Core.DomainObjects.OutcomeIdentifiers.NavigatorIdentifier)OutcomeID).ComplexMask; }
		}
	}
}
