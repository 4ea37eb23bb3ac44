/*
 * Returns the planning tasks visible to the current login, ordered by due date. These are tasks
 * assigned to it and tasks whose user row is missing, which includes tasks with no user at all.
 */
using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
	public static partial class LoadDataModel2
	{
		/// <summary>
		/// Задачи календаря бухгалтера: DATE - срок, ISTATUS 0 - не выполнена
		/// </summary>
		public static DataSet PlannigTasks(TaskState state, DataSource dataSource)
		{
			return DbHelper.Query(dataSource, @"select t.name as ""NAME"", t.due_date as ""DATE"", t.status as ""ISTATUS"" from ws_planning_tasks t
left join users u on u.link = t.link_user where u.link is null or u.login = current_user order by 2");
		}
	}
}
