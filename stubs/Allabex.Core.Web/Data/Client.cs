// Заглушка платформы Allabex.Core.Data.Client: поставщик соединений по типу источника данных.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using Allabex.Core.Data;
using MySql.Data.MySqlClient;

namespace Allabex.Core.Data.Client
{
	/// <summary>
	/// Доступ к БД одного типа
	/// </summary>
	public abstract class DbAccess
	{
		public abstract DataSourceTypes DataSourceType { get; }

		public abstract DbConnection CreateConnection(ConnectionSettings settings);

		/// <summary>
		/// Хост и порт из "хост:порт"
		/// </summary>
		protected static string[] SplitServer(string server, string defaultPort)
		{
			var parts = (server ?? "localhost").Split(':');
			return new[] { parts[0], parts.Length > 1 ? parts[1] : defaultPort };
		}
	}

	public static class DataProvider
	{
		private static readonly Dictionary<DataSourceTypes, DbAccess> m_accesses = new Dictionary<DataSourceTypes, DbAccess>
		{
			{ DataSourceTypes.MySql, new MySqlAccess() }
		};

		/// <summary>
		/// Регистрирует доступ к БД; enabled = false - тип известен, но не используется
		/// </summary>
		public static void RegisterDbAccess<T>(bool enabled) where T : DbAccess, new()
		{
			if (!enabled)
			{
				return;
			}
			var access = new T();
			lock (m_accesses)
			{
				m_accesses[access.DataSourceType] = access;
			}
		}

		/// <summary>
		/// Открытое соединение с источником данных аргументов (без источника - основная БД)
		/// </summary>
		public static DbConnection GetOpenConnection(CommandArguments args)
		{
			var dataSource = (args != null ? args.DataSource : null) ?? ApplicationContext.Current.MainDataSource;
			DbAccess access;
			lock (m_accesses)
			{
				if (!m_accesses.TryGetValue(dataSource.Connection.DataSourceType, out access))
				{
					throw new NotSupportedException(string.Format("Тип источника данных {0} не зарегистрирован", dataSource.Connection.DataSourceType));
				}
			}
			var connection = access.CreateConnection(dataSource.Connection);
			connection.Open();
			return connection;
		}
	}

	internal class MySqlAccess : DbAccess
	{
		public override DataSourceTypes DataSourceType { get { return DataSourceTypes.MySql; } }

		public override DbConnection CreateConnection(ConnectionSettings settings)
		{
			var server = SplitServer(settings.Server, "3306");
			return new MySqlConnection(new MySqlConnectionStringBuilder
			{
				Server = server[0], Port = uint.Parse(server[1]), Database = settings.DataBase,
				UserID = settings.UserName, Password = settings.Password, CharacterSet = "utf8mb4"
			}.ConnectionString);
		}
	}
}

namespace Allabex.Core.Data.Client.MSSQL
{
	/// <summary>
	/// Доступ к MS SQL Server (System.Data.SqlClient)
	/// </summary>
	public class SqlAccess : DbAccess
	{
		public override DataSourceTypes DataSourceType { get { return DataSourceTypes.MSSQL; } }

		public override DbConnection CreateConnection(ConnectionSettings settings)
		{
			return new SqlConnection(new SqlConnectionStringBuilder
			{
				DataSource = settings.Server, InitialCatalog = settings.DataBase, UserID = settings.UserName, Password = settings.Password
			}.ConnectionString);
		}
	}
}
