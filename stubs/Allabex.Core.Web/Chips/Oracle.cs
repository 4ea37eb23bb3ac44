// Заглушка платформы Allabex.Core.Chips.Oracle: клиента Oracle здесь нет, доступ регистрируется выключенным.
using System;
using System.Data.Common;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;

namespace Allabex.Core.Chips.Oracle
{
	public class OracleAccess : DbAccess
	{
		public override DataSourceTypes DataSourceType { get { return DataSourceTypes.Oracle; } }

		public override DbConnection CreateConnection(ConnectionSettings settings)
		{
			throw new NotSupportedException("Клиент Oracle не установлен");
		}
	}
}
