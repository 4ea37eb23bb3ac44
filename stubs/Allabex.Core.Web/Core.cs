// Заглушка платформы Allabex.Core (нет в реестрах): контекст приложения, сессии пользователей и активность.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using Allabex.Core.Collections;
using Allabex.Core.Data;

namespace Allabex.Core
{
	/// <summary>
	/// Контекст приложения: сессия текущего пользователя, соединение, основная БД
	/// </summary>
	public class ApplicationContext
	{
		public static ApplicationContext Current { get; set; }

		/// <summary>
		/// Хранилище сессии с идентификатором WebApplication.Current.UserSessionID
		/// </summary>
		public ICollectionStore UserSession
		{
			get { return SessionStore.Get(WebApplication.Current.UserSessionID ?? "anonymous"); }
		}

		public bool NonAuthorizedApplication
		{
			get { return Utils.Utils.ConvertToBool(ConfigurationManager.AppSettings["NonAuthorizedApplication"]); }
		}

		public bool IsAnonymousUser
		{
			get { return string.IsNullOrEmpty(UserName); }
		}

		public ConnectionSettings ConnectionSettings
		{
			get { return UserSession["ConnectionSettings"] as ConnectionSettings; }
			set { UserSession["ConnectionSettings"] = value; }
		}

		/// <summary>
		/// Основная БД: соединение сессии, а без входа - служебный логин из web.config
		/// </summary>
		public DataSource MainDataSource
		{
			get { return new DataSource { Connection = ConnectionSettings ?? ConnectionSettings.FromConfig(null, null) }; }
		}

		public bool IsMonoFramework()
		{
			return Type.GetType("Mono.Runtime") != null;
		}

		public bool IsDebugBuild
		{
			get { return false; }
		}

		public string ApplicationVersion
		{
			get { return (Web.PlatformGlobal.Current != null ? Web.PlatformGlobal.Current.WebAssembly : typeof(ApplicationContext).Assembly).GetName().Version.ToString(); }
		}

		public string UserName
		{
			get { return UserSession["UserName"] as string; }
			set { UserSession["UserName"] = value; }
		}
	}

	/// <summary>
	/// Сессии пользователей в памяти процесса
	/// </summary>
	public static class SessionStore
	{
		private static readonly ConcurrentDictionary<string, CollectionStore> m_sessions = new ConcurrentDictionary<string, CollectionStore>();

		public static ICollectionStore Get(string sessionId)
		{
			return m_sessions.GetOrAdd(sessionId, id => new CollectionStore());
		}

		public static void Remove(string sessionId)
		{
			CollectionStore store;
			m_sessions.TryRemove(sessionId, out store);
		}

		internal static IEnumerable<KeyValuePair<string, CollectionStore>> All
		{
			get { return m_sessions; }
		}
	}

	/// <summary>
	/// Веб-приложение в потоке запроса: идентификатор сессии пользователя
	/// </summary>
	public class WebApplication
	{
		public const string SessionCookie = "SvodSession";

		[ThreadStatic]
		private static WebApplication m_current;

		public static WebApplication Current
		{
			get { return m_current ?? (m_current = new WebApplication()); }
		}

		/// <summary>
		/// Начало запроса: сессия берется из cookie
		/// </summary>
		public static void BeginRequest(HttpContext context)
		{
			var cookie = context.Request.Cookies[SessionCookie];
			m_current = new WebApplication { UserSessionID = cookie != null ? cookie.Value : null };
		}

		public static int LoggedUsersCount
		{
			get { return UsersActivity.Count(e => e.Key1 != "anonymous"); }
		}

		/// <summary>
		/// Активность: по записи на каждую сессию с ее пользователем
		/// </summary>
		public static List<UserActivityEntry> UsersActivity
		{
			get
			{
				return SessionStore.All
					.Select(s => new UserActivityEntry { Key1 = s.Value["UserName"] as string ?? "anonymous", SessionID = s.Key })
					.ToList();
			}
		}

		public bool EsiaAuthentificationEnabled { get; set; }

		public Allabex.Core.Web.WebAuthorizationPolicy WebAuthorizationPolicy
		{
			get { return Allabex.Core.Web.WebAuthorizationPolicy.Normal; }
		}

		public string UserSessionID { get; set; }
	}

	public class UserActivityEntry
	{
		/// <summary>
		/// Имя пользователя сессии
		/// </summary>
		public string Key1 { get; set; }
		public string SessionID { get; set; }
	}
}
