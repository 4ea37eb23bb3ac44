using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class SaveDataModel
	{
		/// <summary>
		/// Сохраняет примечание к отчету от имени текущего пользователя
		/// </summary>
		public static void SaveReportNote(TaskState state, DataSource dataSource, int savedFormLink, int noteType, string note)
		{
			DbHelper.Execute(dataSource, "insert into saved_form_notes select @p0, @p1, @p2, link from users where login = current_user", savedFormLink, noteType, note);
		}
	}
}
