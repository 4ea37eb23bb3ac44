// Заглушка платформы: простой список пользователей вместо справочника сущностей.
using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.UnderwayMessaging;

namespace Allabex.Meta.DomainControllers.Tasks
{
	public static class UsersTasks
	{
		public static void UsersList(string dictionaryName, string mode, DataSource dataSource)
		{
			var data = new DataSet();
			using (var connection = DataProvider.GetOpenConnection(new CommandArguments(dataSource)))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "select login as \"LOGIN\", name as \"NAME\", post as \"POST\", email as \"EMAIL\" from users order by name";
				data.Tables.Add().Load(command.ExecuteReader());
			}
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, dictionaryName, "Пользователи", data);
		}
	}
}
