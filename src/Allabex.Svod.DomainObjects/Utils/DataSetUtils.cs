using System;
using System.Data;

namespace Allabex.Svod.Utils.Utils
{
	/// <summary>
	/// Работа с наборами и таблицами данных
	/// </summary>
	public static class DataSetUtils
	{
		/// <summary>
		/// В таблице набора есть строка с этим индексом
		/// </summary>
		public static bool HasRows(this DataSet ds, int tableIndex, int rowIndex)
		{
			return ds != null && ds.Tables.Count > tableIndex && ds.Tables[tableIndex].HasRows(rowIndex);
		}

		public static bool HasRows(this DataTable table, int rowIndex = 0)
		{
			return table != null && table.Rows.Count > rowIndex;
		}

		public static void AddColumn(this DataTable table, string name, Type type)
		{
			if (!table.Columns.Contains(name))
			{
				table.Columns.Add(name, type);
			}
		}

		public static void AddColumn(this DataTable table, string name, Type type, object defaultValue)
		{
			table.AddColumn(name, type);
			table.Columns[name].DefaultValue = defaultValue;
		}

		/// <summary>
		/// Добавляет таблицу в набор, забирая ее из прежнего набора
		/// </summary>
		public static void SafetyAddTable(this DataSet ds, DataTable table)
		{
			if (table.DataSet != null)
			{
				table.DataSet.Tables.Remove(table);
			}
			ds.Tables.Add(table);
		}

		public static T GetValue<T>(this DataRow row, string column)
		{
			return row.GetValue(column, default(T));
		}

		/// <summary>
		/// Значение столбца строки; нет столбца или пусто - значение по умолчанию
		/// </summary>
		public static T GetValue<T>(this DataRow row, string column, T defaultValue)
		{
			if (row == null || !row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
			{
				return defaultValue;
			}
			var value = row[column];
			return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
