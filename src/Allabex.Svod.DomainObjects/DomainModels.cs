using Allabex.Svod.Utils.Enums;
using Allabex.Svod.Utils;
using Allabex.Svod.DomainModels.Options;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Core.Security;
using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels
{
	/// <summary>
	/// Источники данных: основная БД (0) и БД таблицы data_sources под тем же логином
	/// </summary>
	[Serializable]
	public class SvodDataSourcesMap
	{
		/// <summary>
		/// Key 0 holds the main database and the other keys are data_sources.link values, so a
		/// data_sources row with link 0 would replace the main entry.
		/// </summary>
		public Dictionary<int, DataSource> AllDataSources { get; } = new Dictionary<int, DataSource>();

		/// <summary>
		/// state is not used. With withMain false, key 0 is left unset, but data_sources is still
		/// read from the given or main source. Calling Fill again overwrites entries by key and
		/// never removes any.
		/// </summary>
		public void Fill(Allabex.Core.Tasks.TaskState state = null, DataSource dataSource = null, bool withMain = true)
		{
			var main = dataSource ?? ApplicationContext.Current.MainDataSource;
			if (withMain)
			{
				AllDataSources[0] = main;
			}
			foreach (DataRow row in DbHelper.Table(main, "select link, server, database_name from data_sources").Rows)
			{
				// Each extra source is a clone of the main one, so it keeps the main login and
				// only its server and database change.
				var source = (DataSource)main.Clone();
				source.Id = (int)row[0];
				source.Connection.Server = (string)row[1];
				source.Connection.DataBase = (string)row[2];
				AllDataSources[source.Id] = source;
			}
		}
	}
	/// <summary>
	/// Вход пользователя в комплекс: сведения о пользователе из таблицы users по логину соединения
	/// </summary>
	public class SvodAuthenticationModel : SimpleModelBase
	{
		/// <summary>
		/// Восстанавливает пользователя сессии с его настройками
		/// </summary>
		public static void SetUserOptions()
		{
			SimpleModelProvider.ResolveModel<SvodAuthenticationModel>().Login();
		}

		/// <summary>
		/// Распределенная БД: подставляет БД пользователя (users.database_name)
		/// </summary>
		public static void TrySubstituteDatabase(AuthorizeEventArgs e)
		{
			var database = DbHelper.Scalar(null, "select database_name from users where login = @p0", e.UserName) as string;
			// A null or empty users.database_name leaves the database chosen at login unchanged.
			if (!string.IsNullOrEmpty(database))
			{
				e.DataBase = database;
			}
		}

		/// <summary>
		/// Пользователь сессии и его настройки
		/// </summary>
		public void Login()
		{
			// If the current user has no users row, the link is 0, the user is not an
			// administrator and the type is Central.
			var user = DbHelper.Table(DataSource, "select link, is_admin, database_type from users where login = current_user");
			SvodApplication.CurrentUser = new SvodUserInfo
			{
				Login = DataSource.Connection.UserName,
				UserLink = user.Rows.Count == 0 ? 0 : (int)user.Rows[0]["link"],
				IsAdministrator = user.Rows.Count > 0 && (bool)user.Rows[0]["is_admin"],
				DatabaseType = user.Rows.Count > 0 && (short)user.Rows[0]["database_type"] == (short)DatabaseType.Distrib ? DatabaseType.Distrib : DatabaseType.Central,
				AutoCheckNewDocuments = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, DataSource, "AUTO_CHECK_NEW_DOCUMENTS"), "AUTO_CHECK_NEW_DOCUMENTS", false)
			};
		}

		public void Logout()
		{
			SvodApplication.CurrentUser = null;
		}
	}
}
