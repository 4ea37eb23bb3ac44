/*
 * Turns a status data set's first table into link and name pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Allabex.Svod.Utils.Utils
{
	public static class SavedFormStatusUtils
	{
		/// <summary>
		/// Список статусов (LINK, NAME) из справочника
		/// </summary>
		public static List<KeyValuePair<int, string>> GetStatusesList(DataSet statuses)
		{
			// Row order is kept; a NAME that is not a string becomes null.
			return statuses.Tables[0].Rows.Cast<DataRow>().Select(r => new KeyValuePair<int, string>(Convert.ToInt32(r["LINK"]), r["NAME"] as string)).ToList();
		}
	}
}
