/*
 * Presenters for the user list and the session monitor. SvodMonitorModel builds an in-memory table
 * of login and session id from the application's activity list rather than querying the database.
 */
using System;
using System.Data;
using System.Linq;
using Allabex.Core;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Dictionary;

namespace Allabex.Svod.DomainPresenters.Presenters.Admin
{
	/// <summary>
	/// Список справочника-сущности пользователей
	/// </summary>
	public class UserAdmPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(EntityListModel);
	}

	public class SvodMonitorPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(SvodMonitorModel);
	}

	public class SvodMonitorModel : SimpleModelBase
	{
		public override void GetData()
		{
			var table = new DataTable();
			table.Columns.Add("LOGIN");
			table.Columns.Add("SESSION_ID");
			// Anonymous entries are left out, and a login with several sessions appears once per
			// entry.
			foreach (var entry in WebApplication.UsersActivity.Where(e => e.Key1 != "anonymous"))
				table.Rows.Add(entry.Key1, entry.SessionID);
			(Data = new DataSet()).Tables.Add(table);
		}
	}
}
