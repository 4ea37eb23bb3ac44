// Заглушка платформы Allabex.Core.Data: источники данных и настройки соединения.
using System;
using System.Configuration;

namespace Allabex.Core.Data
{
	/// <summary>
	/// Источник данных: соединение с БД
	/// </summary>
	[Serializable]
	public class DataSource : ICloneable
	{
		public ConnectionSettings Connection { get; set; }
		public LicensingMode LicensingMode { get; set; }

		/// <summary>
		/// Номер источника в карте источников (0 - основная БД)
		/// </summary>
		public int Id { get; set; }

		public object Clone()
		{
			var clone = (DataSource)MemberwiseClone();
			clone.Connection = Connection == null ? null : (ConnectionSettings)Connection.Clone();
			return clone;
		}
	}

	[Serializable]
	public class ConnectionSettings : ICloneable
	{
		public DataSourceTypes DataSourceType { get; set; }

		/// <summary>
		/// Сервер: "хост" или "хост:порт"
		/// </summary>
		public string Server { get; set; }
		public string DataBase { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }

		/// <summary>
		/// Маска комплекса: сервер и БД
		/// </summary>
		public string ComplexMask
		{
			get { return string.Format("{0}/{1}", Server, DataBase); }
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Основная БД из web.config (MainServer, MainDatabase, MainDataSourceType); без логина - служебный логин
		/// </summary>
		public static ConnectionSettings FromConfig(string user, string password)
		{
			var settings = ConfigurationManager.AppSettings;
			return new ConnectionSettings
			{
				DataSourceType = (DataSourceTypes)Enum.Parse(typeof(DataSourceTypes), settings["MainDataSourceType"] ?? "PostgreSQL"),
				Server = settings["MainServer"],
				DataBase = settings["MainDatabase"],
				UserName = user ?? settings["ServiceLogin"],
				Password = user != null ? password : settings["ServicePassword"]
			};
		}
	}

	/// <summary>
	/// Типы источников данных; по умолчанию - PostgreSQL, тип основной БД комплекса
	/// </summary>
	public enum DataSourceTypes { PostgreSQL, MSSQL, MySql, SQLite, Oracle }

	public enum LicensingMode { Dbf, NoLicense, UserAudit }

	public class CommandArguments
	{
		public CommandArguments(DataSource dataSource)
		{
			DataSource = dataSource;
		}

		public DataSource DataSource { get; private set; }
	}
}
