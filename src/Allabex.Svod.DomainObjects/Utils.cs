using System;
using Allabex.Core;
using Allabex.Core.Collections;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils.Enums;
using System.Collections.Generic;
using Allabex.Core.Data;

namespace Allabex.Svod.Utils
{
	/// <summary>
	/// Сведения лицензии комплекса
	/// </summary>
	public class LicenseInfo
	{
		private readonly Dictionary<string, int> m_values = new Dictionary<string, int>();

		public int GetIntValue(string key)
		{
			int value;
			return m_values.TryGetValue(key, out value) ? value : 0;
		}
	}

	/// <summary>
	/// Пользователь комплекса в сессии
	/// </summary>
	[Serializable]
	public class SvodUserInfo
	{
		public int UserLink { get; set; }
		public string Login { get; set; }

		/// <summary>
		/// LINK пользователя в источнике данных (null - основная БД)
		/// </summary>
		public int GetUserLink(DataSource dataSource = null)
		{
			return dataSource == null ? UserLink : LoadDataModel2.GetUserLink(null, dataSource);
		}

		public bool ShowSystemNewsOnStartup { get; set; }
		public int ScheduleWarningCounter { get; set; }
		public int ForcedLogoutWarningCounter { get; set; }
		public bool IsAdministrator { get; set; }
		public DatabaseType DatabaseType { get; set; }
		public string ExportTempPath { get; set; }
		public string ExportOutputRelativePath { get; set; }
		public bool AutoCheckNewDocuments { get; set; }
	}

	/// <summary>
	/// Состояние приложения Свод; пользователь - в сессии
	/// </summary>
	public static class SvodApplication
	{
		public static SvodUserInfo CurrentUser
		{
			get { return ApplicationContext.Current.UserSession["SvodCurrentUser"] as SvodUserInfo; }
			set { ApplicationContext.Current.UserSession["SvodCurrentUser"] = value; }
		}

		public static bool HasNeighbors { get; set; }
		public static List<string> ClassifiedIconNames { get; set; }
		public static string ClientCalculationsPath { get; set; }

		/// <summary>
		/// Интервалы проверок (минуты) и число предупреждений перед выходом
		/// </summary>
		public static int ForcedLogoutCheckInterval { get { return 1; } }
		public static int ForcedLogoutMaxWarnings { get { return 2; } }
		public static int ScheduleCheckInterval { get { return 1; } }
		public static int DocumentsCheckInterval { get { return 5; } }

		/// <summary>
		/// Лицензия комплекса: ключа нет, сведения недоступны
		/// </summary>
		public static LicenseInfo LicenseInfo { get; private set; }

		/// <summary>
		/// Режим тестирования: ставит только код тестов
		/// </summary>
		public static bool IsTestMode { get; set; }

		public static SerializableDictionary<string> AdditionalStatistics { get; set; } = new SerializableDictionary<string>();
	}
}
