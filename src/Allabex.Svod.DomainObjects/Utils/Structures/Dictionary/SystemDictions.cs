using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Svod.Utils.Structures.Dictionary.SystemDictions
{
	/// <summary>
	/// Атрибуты отчетов: LINK атрибута - значение по умолчанию
	/// </summary>
	public class AttributesDictionary : Dictionary<int, string>
	{
		public AttributesDictionary(DataSet data)
		{
			foreach (DataRow row in data.Tables[0].Rows)
			{
				this[Convert.ToInt32(row["LINK"])] = row["DEFAULT_VALUE"] as string;
			}
		}
	}
}
