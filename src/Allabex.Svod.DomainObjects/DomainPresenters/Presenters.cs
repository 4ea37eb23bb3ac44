/*
 * Binds presenters to their model types through ModelType, either generically via TModel or with a
 * fixed type. The file also defines MQModel, which loads the shared MQ settings.
 */
using System;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Svod.DomainModels.Abstract;

namespace Allabex.Svod.DomainPresenters.Presenters
{
	public class BaseSvodSimplePresenter<TModel, TView> : PresenterBase where TModel : SimpleModelBase
	{
		protected override Type ModelType { get { return typeof(TModel); } }
	}

	/// <summary>
	/// Экран MQ: общие настройки MQ_*
	/// </summary>
	public class MQPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(MQModel);
	}

	public class MQModel : SimpleModelBase
	{
		public override void GetData()
		{
			// In the C# string the pair of backslashes becomes one, so LIKE matches a literal
			// underscore after MQ. Only rows with no user link are read.
			Data = DbHelper.Query(DataSource, "select name, value from options where link_user is null and name like 'MQ\\_%' order by name");
		}
	}

	public class UserContactFormPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.UserContactFormModel);
	}
}
