/*
 * Runs parameterized SQL against a data source. Each call opens its own connection and disposes
 * it, together with the command and reader, before returning. Query, Table, Scalar and Execute all
 * go through Open, which falls back to the application's main data source when given null. They
 * also go through Command, which binds the arguments by position as @p0, @p1 and so on.
 */
using System;
using System.Data;
using System.Data.Common;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;

namespace Allabex.Svod.DomainModels.Abstract
{
	/// <summary>
	/// Запросы к источнику данных; аргументы - параметры @p0, @p1, ...; источник null - основная БД
	/// </summary>
	internal static class DbHelper
	{
		public static DataSet Query(DataSource dataSource, string sql, params object[] args)
		{
			using (var connection = Open(dataSource))
			using (var command = Command(connection, sql, args))
			using (var reader = command.ExecuteReader())
			{
				var result = new DataSet();
				// DataTable.Load moves the reader to the next result set and closes it after the
				// last one. So the loop yields one table per result set, named Table, Table1,
				// Table2 in order.
				while (!reader.IsClosed)
				{
					// Load переходит к следующему набору строк сам
					var table = new DataTable("Table" + (result.Tables.Count == 0 ? string.Empty : result.Tables.Count.ToString()));
					table.Load(reader);
					result.Tables.Add(table);
				}
				return result;
			}
		}

		public static DataTable Table(DataSource dataSource, string sql, params object[] args)
		{
			return Query(dataSource, sql, args).Tables[0];
		}

		public static object Scalar(DataSource dataSource, string sql, params object[] args)
		{
			using (var connection = Open(dataSource))
			using (var command = Command(connection, sql, args))
			{
				var value = command.ExecuteScalar();
				// ExecuteScalar yields null when there are no rows, and a database NULL is turned
				// into null too, so callers cannot tell the two apart.
				return value == DBNull.Value ? null : value;
			}
		}

		public static int Execute(DataSource dataSource, string sql, params object[] args)
		{
			using (var connection = Open(dataSource))
			using (var command = Command(connection, sql, args))
			{
				return command.ExecuteNonQuery();
			}
		}

		private static DbConnection Open(DataSource dataSource)
		{
			return DataProvider.GetOpenConnection(new CommandArguments(dataSource ?? ApplicationContext.Current.MainDataSource));
		}

		private static DbCommand Command(DbConnection connection, string sql, object[] args)
		{
			var command = connection.CreateCommand();
			command.CommandText = sql;
			for (var i = 0; i < args.Length; i++)
			{
				var parameter = command.CreateParameter();
				parameter.ParameterName = "@p" + i;
				// A null argument is bound as DBNull.Value. An array that is not object[] and is
				// passed as the only argument, such as int[] or a string[] cast to object, stays
				// one parameter; the queries read it with any(@p0).
				parameter.Value = args[i] ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
			return command;
		}
	}
}
