// Заглушка платформы Allabex.Meta.DomainControllers.Presenters.Admin: сведения текущего пользователя (строка users).
using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Views.Abstract.Frame;

namespace Allabex.Meta.DomainControllers.Presenters.Admin
{
	public class UserPresenter2 : PresenterBase
	{
		protected override Type ModelType => typeof(UserDetailsModel);

		public static void SetUserDetails()
		{
			DomainProvider.ResolvePresenter<UserPresenter2>(null, FrameType.Dialog).BeginOpen();
		}
	}

	public class UserDetailsModel : SimpleModelBase
	{
		public override void GetData()
		{
			using (var connection = DataProvider.GetOpenConnection(new CommandArguments(DataSource)))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select login, name, post, email, phone from users where login = current_user";
				(Data = new DataSet()).Tables.Add("USER").Load(command.ExecuteReader());
			}
		}
	}
}
