/*
 * Shows the options in effect for one user, where a personal value overrides the shared value of
 * the same name.
 */
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Options;

namespace Allabex.Svod.DomainPresenters.Presenters.Options
{
	/// <summary>
	/// Настройки: значение пользователя, иначе общее
	/// </summary>
	public class SvodOptionsPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(UserOptionsModel);
	}

	public class UserOptionsModel : SimpleModelBase
	{
		public override void GetData()
		{
			// distinct on keeps the first row for each name, and ascending order puts a NULL
			// link_user last. So for an option set both shared and for user 5, user 5's value
			// wins.
			Data = DbHelper.Query(DataSource, "select distinct on (name) name, value from options where link_user is null or link_user = @p0 order by name, link_user", ((SvodOptionsIdentifier)OutcomeID).UserLink);
		}
	}
}
