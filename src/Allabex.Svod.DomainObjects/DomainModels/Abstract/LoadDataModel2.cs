using System;
using System.Data;
using System.Linq;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
	/// <summary>
	/// Чтение данных комплекса
	/// </summary>
	public static partial class LoadDataModel2
	{
		/// <summary>
		/// LINK пользователя, под логином которого открыт источник данных; 0 - логин не зарегистрирован в комплексе.
		/// Неверный логин или пароль - исключение при открытии соединения
		/// </summary>
		public static int GetUserLink(TaskState state, DataSource dataSource)
		{
			var link = DbHelper.Scalar(dataSource, "select link from users where login = current_user");
			return link == null ? 0 : Convert.ToInt32(link);
		}

		/// <summary>
		/// Значения настроек (NAME, VALUE): значение текущего пользователя, иначе общее
		/// </summary>
		public static DataSet GetCalculatedOptionsValues(TaskState state, DataSource dataSource, params string[] optionNames)
		{
			return DbHelper.Query(dataSource, @"
select o.name as ""NAME"", coalesce(u.value, o.value) as ""VALUE""
from options o
left join options u on u.name = o.name and u.link_user = (select link from users where login = current_user)
where o.link_user is null and o.name = any(@p0)
union
select u.name, u.value from options u
where u.link_user = (select link from users where login = current_user) and u.name = any(@p0)
  and not exists (select 1 from options o where o.name = u.name and o.link_user is null)", (object)optionNames);
		}

		/// <summary>
		/// Строковое значение настройки
		/// </summary>
		public static string GetStringOption(TaskState state, DataSource dataSource, string optionName)
		{
			var table = GetCalculatedOptionsValues(state, dataSource, optionName).Tables[0];
			return table.Rows.Count == 0 ? null : table.Rows[0]["VALUE"] as string;
		}
	}
}
