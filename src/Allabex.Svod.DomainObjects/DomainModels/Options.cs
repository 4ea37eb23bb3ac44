using System;
using System.Data;
using System.Linq;

namespace Allabex.Svod.DomainModels.Options
{
	/// <summary>
	/// Настройки комплекса
	/// </summary>
	public static class SvodOptionsModel
	{
		/// <summary>
		/// Значение настройки из набора (NAME, VALUE); нет значения - значение по умолчанию
		/// </summary>
		public static T GetValue<T>(DataSet options, string optionName, T defaultValue)
		{
			var row = options == null || options.Tables.Count == 0 ? null
				: options.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["NAME"] as string, optionName, StringComparison.OrdinalIgnoreCase));
			var value = row == null ? null : row["VALUE"] as string;
			if (string.IsNullOrEmpty(value))
			{
				return defaultValue;
			}
			if (typeof(T) == typeof(bool))
			{
				return (T)(object)Allabex.Core.Utils.Utils.ConvertToBool(value);
			}
			return (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
