/*
 * Returns the status name of the newest version of a saved form found by its exchange GUID, after
 * checking the caller's user link.
 */
using System;
using Allabex.Core.Data;
using Allabex.Core.Tasks;
using Allabex.Svod.EOD.Models.Utils;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class LoadDataModel2
	{
		/// <summary>
		/// Статус отчета (последней версии) по GUID обмена
		/// </summary>
		public static string Get243NState(TaskState state, DataSource dataSource, string data)
		{
			if (!EodHelper.CheckUserLink(dataSource, out var error))
			{
				return error;
			}
			// Text that is not a GUID skips the query. That case, a missing report and a NULL
			// status name all end in the same not-found message.
			var status = Guid.TryParse(data, out var guid) ? DbHelper.Scalar(dataSource, @"select s.name from saved_forms f join saved_form_statuses s on s.link = f.status
where f.exchange_guid = @p0 order by f.version desc limit 1", guid) : null;
			return (string)status ?? string.Format("Отчет с GUID {0} не найден", data);
		}
	}
}
