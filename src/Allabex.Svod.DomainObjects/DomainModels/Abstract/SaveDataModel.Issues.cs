/*
 * Writes one row to exceptions, with the subject and description bound as @p0 and @p1, so a null
 * in either is stored as NULL.
 */
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class SaveDataModel
	{
		/// <summary>
		/// Сохраняет исключение в таблицу exceptions
		/// </summary>
		public static void SaveException(TaskState state, DataSource dataSource, string subject, string description)
		{
			DbHelper.Execute(dataSource, "insert into exceptions (subject, description) values (@p0, @p1)", subject, description);
		}
	}
}
