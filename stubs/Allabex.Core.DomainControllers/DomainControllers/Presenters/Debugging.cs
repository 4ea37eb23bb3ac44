// Заглушка платформы: монитор хранилища моделей сессии.
using System;
using System.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;

namespace Allabex.Core.DomainControllers.Presenters.Debugging
{
	public class ModelStorageMonitorPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(ModelStorageMonitorModel);
	}

	public class ModelStorageMonitorModel : SimpleModelBase
	{
		public override void GetData()
		{
			Data = new DataSet();
			var table = Data.Tables.Add();
			table.Columns.Add("MODEL");
			table.Columns.Add("IDENTIFIER");
			foreach (var key in ModelSeeker.FindModelKeys<object>())
			{
				table.Rows.Add(ModelSeeker.FindModel<object>(key).GetType().Name, key.OutcomeID?.ToString());
			}
		}
	}
}
