using System.Collections.Concurrent;
using System.Data;
using Allabex.Core;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class LoadDataModel2
	{
		/// <summary>
		/// Кэш справочников сессии: имя - таблица
		/// </summary>
		public static ConcurrentDictionary<string, DataTable> DictCache
		{
			get
			{
				var session = ApplicationContext.Current.UserSession;
				return (ConcurrentDictionary<string, DataTable>)(session["DictCache"] ?? (session["DictCache"] = new ConcurrentDictionary<string, DataTable>()));
			}
		}

		/// <summary>
		/// Справочник форм (LINK, CODE, NAME) из кэша сессии
		/// </summary>
		public static DataTable GetDictForms()
		{
			return DictCache.GetOrAdd("FORMS", n => DbHelper.Table(null, "select link as \"LINK\", code as \"CODE\", name as \"NAME\" from forms"));
		}
	}
}
