// Заглушка платформы Allabex.Core.Chips.SQLite: SQLite через Mono.Data.Sqlite (libsqlite3 системы), трекер ошибок в файле issues.db.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Tracker;
using Allabex.Core.Utils;

namespace Allabex.Core.Chips.SQLite
{
	public static class Sqlite
	{
		private const string ConnectionType = "Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

		internal static Type ConnectionClass { get; private set; }

		public static void Register()
		{
			ConnectionClass = Type.GetType(ConnectionType, true);
		}

		internal static DbConnection OpenFile(string file)
		{
			var connection = (DbConnection)Activator.CreateInstance(ConnectionClass ?? Type.GetType(ConnectionType, true), "Data Source=" + file);
			connection.Open();
			return connection;
		}
	}

	/// <summary>
	/// Трекер ошибок в файле issues.db каталога данных приложения
	/// </summary>
	public class SqliteIssueTracker : IssueTracker
	{
		private static DbConnection Open()
		{
			var connection = Sqlite.OpenFile(Path.Combine(PathHelper.ApplicationDataPath, "issues.db"));
			Execute(connection, "create table if not exists ISSUES (ID integer primary key autoincrement, DATE text, USER_MESSAGE text, TECHNICAL_DETAILS text)");
			return connection;
		}

		private static DbCommand Execute(DbConnection connection, string sql, params object[] args)
		{
			var command = connection.CreateCommand();
			command.CommandText = sql;
			for (var i = 0; i < args.Length; i++)
			{
				var parameter = command.CreateParameter();
				parameter.ParameterName = "@p" + i;
				parameter.Value = args[i] ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
			command.ExecuteNonQuery();
			return command;
		}

		public override string ReportIssue(BundledIssue issue)
		{
			using (var connection = Open())
			{
				Execute(connection, "insert into ISSUES (DATE, USER_MESSAGE, TECHNICAL_DETAILS) values (@p0, @p1, @p2)",
					DateTime.Now.ToString("s"), issue.UserMessage, issue.TechnicalDetails);
			}
			return null;
		}

		public override DataTable GetIssues()
		{
			using (var connection = Open())
			{
				var command = connection.CreateCommand();
				command.CommandText = "select ID, DATE, USER_MESSAGE, TECHNICAL_DETAILS from ISSUES order by ID";
				var table = new DataTable("ISSUES");
				using (var reader = command.ExecuteReader())
				{
					table.Load(reader);
				}
				return table;
			}
		}
	}

	public class SqliteAccess : DbAccess
	{
		public override DataSourceTypes DataSourceType { get { return DataSourceTypes.SQLite; } }

		public override DbConnection CreateConnection(ConnectionSettings settings)
		{
			return (DbConnection)Activator.CreateInstance(Sqlite.ConnectionClass, "Data Source=" + settings.DataBase);
		}
	}
}
