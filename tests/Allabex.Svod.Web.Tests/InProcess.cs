using System;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Web;
using Allabex.Core.Web.Ajax;
using Npgsql;

namespace Allabex.Svod.Web.Tests
{
	/// <summary>
	/// Приложение в процессе теста (настройки - web.config сайта): запуск, пользователи, сессия
	/// </summary>
	public static class InProcess
	{
		/// <summary>
		/// Lazy: the application starts once per test process and all tests share it.
		/// </summary>
		private static readonly Lazy<Global> m_global = new Lazy<Global>(() =>
		{
			// без конструктора HttpApplication: он переключает настройки на веб-конфигурацию, которой вне сайта нет
			var global = (Global)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Global));
			global.OnApplicationStart();
			return global;
		});

		public static Global Global
		{
			get { return m_global.Value; }
		}

		/// <summary>
		/// Новый пользователь комплекса (логин БД и строка users); возвращает логин, пароль - "pw"
		/// </summary>
		public static string CreateUser(bool admin, bool registered = true)
		{
			// "t" plus 12 hex digits gives a lowercase role name that needs no quoting.
			var login = "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
			Execute(string.Format("create role {0} login password 'pw' in role svod_users", login));
			if (registered)
			{
				// The bool formats as True or False, which PostgreSQL reads as boolean keywords.
				Execute(string.Format("insert into users (login, name, is_admin) values ('{0}', 'Тест {0}', {1})", login, admin));
			}
			return login;
		}

		public static void Execute(string sql)
		{
			var settings = ConnectionSettings.FromConfig(null, null);
			// Server must be "host:port"; without a port, server[1] throws.
			var server = settings.Server.Split(':');
			using (var connection = new NpgsqlConnection(string.Format("Host={0};Port={1};Database={2};Username={3};Password={4}", server[0], server[1], settings.DataBase, settings.UserName, settings.Password)))
			{
				connection.Open();
				new NpgsqlCommand(sql, connection).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Новая сессия под логином (как после входа), сообщения сервера очищены
		/// </summary>
		public static void Session(string login)
		{
			// Reading Global first makes sure the application has started before the session is
			// set.
			var global = Global;
			WebApplication.Current.UserSessionID = Guid.NewGuid().ToString("N");
			ApplicationContext.Current.ConnectionSettings = ConnectionSettings.FromConfig(login, "pw");
			ApplicationContext.Current.UserName = login;
			// Clears earlier messages so assertions see only this session's output.
			AjaxMethodResult.Reset();
		}

		/// <summary>
		/// Вход за проверкой лицензии (режим тестирования): сессия и OnLoggedIn приложения
		/// </summary>
		public static void SignIn(string login)
		{
			Session(login);
			// The flag is static and stays set for later tests in the process.
			Allabex.Svod.Utils.SvodApplication.IsTestMode = true;
			Global.OnLoggedIn(new Allabex.Core.Security.AuthorizeEventArgs(login, "pw"), false);
		}
	}
}
