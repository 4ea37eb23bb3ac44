/*
 * Answers the periodic checks a client makes about its current user: schedule expiry, forced
 * logout, due timed reports, dictionaries, planning urgency and reports awaiting check. Per-user
 * queries identify the user by matching the database login (current_user) against users, through
 * the Me subquery placed into the SQL text. UserScheduleCheck and GetDocumentsForCheckCount always
 * use the main data source; the other methods take theirs from the caller.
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
		/// This is subquery text, not a parameter. It yields no row when the login has no users
		/// entry, and then every comparison with it fails.
		/// </summary>
		private const string Me = "(select link from users where login = current_user)";

		/// <summary>
		/// Логин пользователя, время работы которого по расписанию закончилось, иначе null
		/// </summary>
		public static string UserScheduleCheck()
		{
			// Returns the login only when the user has at least one schedule and none covers the
			// current local time. Between includes both ends, and a user without schedules gets
			// null.
			return DbHelper.Scalar(null, $@"select current_user where exists (select 1 from user_schedules where link_user = {Me})
and not exists (select 1 from user_schedules where link_user = {Me} and localtime between time_begin and time_end)") as string;
		}

		/// <summary>
		/// Причина принудительного выхода, назначенного оператором, иначе null
		/// </summary>
		public static string ForcedLogoutCheck(TaskState state, DataSource dataSource, string login)
		{
			return DbHelper.Scalar(dataSource, "select reason from forced_logouts where login = @p0", login) as string;
		}

		/// <summary>
		/// Отчеты таймингов пользователя, срок создания которых наступил, и их атрибуты
		/// </summary>
		public static DataSet CheckReportsOnStart(TaskState state, DataSource dataSource)
		{
			// Returns two result sets. The first holds timings whose start date has come, each
			// with the newest saved form version for the same form, organization, budget and
			// period. The second holds the attributes of all the user's timings, whatever their
			// date. status is 1 when such a saved form exists. is_empty is 1 when it has no cells,
			// which also holds when there is no saved form.
			return DbHelper.Query(dataSource, $@"select t.*, t.link as link_timing, t.link as link_timing_form, t.name as timing_name,
f.code as form_code, o.name as organization_name, b.name as budget_name, s.link as link_saved_form, (s.link is not null)::int as status,
(not exists (select 1 from saved_form_cells where link_saved_form = s.link))::int as is_empty,
exists (select 1 from timing_attributes where link_timing = t.link) as has_attributes
from timings t join forms f on f.link = t.link_form join organizations o on o.link = t.link_organization join budgets b on b.link = t.link_budget
left join lateral (select link from saved_forms where (link_form, link_organization, link_budget, period_type, period_number, year)
 = (t.link_form, t.link_organization, t.link_budget, t.period_type, t.period_number, t.year) order by version desc limit 1) s on true
where t.link_user = {Me} and t.date_begin <= current_date;
select a.*, a.link_timing as link_timing_form, t.link_form
from timing_attributes a join timings t on t.link = a.link_timing where t.link_user = {Me}");
		}

		public static DataSet GetDictAttributes(TaskState state, DataSource dataSource)
		{
			return DbHelper.Query(dataSource, "select * from attributes");
		}

		public static DataSet GetDictSavedFormStatuses(TaskState state, DataSource dataSource)
		{
			return DbHelper.Query(dataSource, "select * from saved_form_statuses order by link");
		}

		/// <summary>
		/// Календарь бухгалтера: 0 - нет срочных задач, 1 - срок наступает в течение суток, 2 - срок прошел
		/// </summary>
		public static int GetPlanningStatus(TaskState state, DataSource dataSource)
		{
			// Each open task scores 2 if overdue, 1 if due within a day, else 0, and the maximum
			// wins; tasks without a user count for everyone. Example: one overdue task and one due
			// in three hours give 2; no open tasks give 0 through coalesce.
			return Convert.ToInt32(DbHelper.Scalar(dataSource, $@"select coalesce(max(case when due_date < now() then 2 when due_date < now() + interval '1 day' then 1 else 0 end), 0)
from ws_planning_tasks where status = 0 and (link_user is null or link_user = {Me})"));
		}

		/// <summary>
		/// Число отчетов на проверке, направленных пользователю
		/// </summary>
		public static int GetDocumentsForCheckCount()
		{
			// Counts only checks whose saved form has status 2.
			return Convert.ToInt32(DbHelper.Scalar(null, $@"select count(*) from ws_report_checks c join saved_forms s on s.link = c.link_saved_form
where s.status = 2 and c.link_user = {Me}"));
		}
	}
}
