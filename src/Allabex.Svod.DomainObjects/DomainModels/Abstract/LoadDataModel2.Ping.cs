using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;
using Allabex.Svod.Utils.Utils;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        private const string Me = "(select link from users where login = current_user)";

        /// <summary>
        /// Логин текущего пользователя, если время его работы по расписанию закончилось; иначе null
        /// </summary>
        public static string UserScheduleCheck()
        {
            return DbHelper.Scalar(null, $@"select current_user where exists (select 1 from user_schedules where link_user = {Me})
and not exists (select 1 from user_schedules where link_user = {Me} and localtime between time_begin and time_end)") as string;
        }

        /// <summary>
        /// Причина принудительного выхода пользователя, назначенного оператором; иначе null
        /// </summary>
        public static string ForcedLogoutCheck(TaskState state, DataSource dataSource, string login)
        {
            return DbHelper.Scalar(dataSource, "select reason from forced_logouts where login = @p0", login) as string;
        }

        /// <summary>
        /// Отчеты таймингов пользователя, срок создания которых наступил (таблица 0), и атрибуты этих отчетов (таблица 1)
        /// </summary>
        public static DataSet CheckReportsOnStart(TaskState state, DataSource dataSource)
        {
            var result = DbHelper.Query(dataSource, $@"
select t.link as ""LINK_TIMING"", t.name as timing_name, tf.link as link_timing_form, t.create_saved_forms::int as ""CREATE_SAVED_FORMS"",
  t.link_group as ""LINK_GROUP"", tf.link_form as ""LINK_FORM"", f.code as ""FORM_CODE"", tf.link_organization as ""LINK_ORGANIZATION"",
  o.name as ""ORGANIZATION_NAME"", tf.link_budget as ""LINK_BUDGET"", b.name as ""BUDGET_NAME"", tf.period_type::int as ""PERIOD_TYPE"",
  tf.period_number as ""PERIOD_NUMBER"", tf.year as ""YEAR"", s.link as ""LINK_SAVED_FORM"", (s.link is not null)::int as ""STATUS"",
  (not exists (select 1 from saved_form_cells where link_saved_form = s.link))::int as ""IS_EMPTY"",
  exists (select 1 from timing_form_attributes where link_timing_form = tf.link) as has_attributes
from timings t join timing_forms tf on tf.link_timing = t.link join forms f on f.link = tf.link_form
join organizations o on o.link = tf.link_organization join budgets b on b.link = tf.link_budget
left join lateral (select link from saved_forms where link_form = tf.link_form and link_organization = tf.link_organization
  and link_budget = tf.link_budget and period_type = tf.period_type and period_number = tf.period_number and year = tf.year
  order by version desc limit 1) s on true
where t.link_user = {Me} and tf.date_begin <= current_date");
            var attributes = DbHelper.Table(dataSource, $@"
select tf.link_timing as ""LINK_TIMING"", tf.link_form as ""LINK_FORM"", tf.link as link_timing_form, a.link_attribute as ""LINK_ATTRIBUTE"", a.value as ""VALUE""
from timing_form_attributes a join timing_forms tf on tf.link = a.link_timing_form join timings t on t.link = tf.link_timing where t.link_user = {Me}");
            attributes.TableName = "attributes";
            result.SafetyAddTable(attributes);
            return result;
        }

        /// <summary>
        /// Справочник атрибутов отчетов (LINK, CODE, NAME, DEFAULT_VALUE)
        /// </summary>
        public static DataSet GetDictAttributes(TaskState state, DataSource dataSource)
        {
            return DbHelper.Query(dataSource, @"select link as ""LINK"", code as ""CODE"", name as ""NAME"", default_value as ""DEFAULT_VALUE"" from attributes");
        }

        /// <summary>
        /// Справочник статусов отчетов (LINK, NAME)
        /// </summary>
        public static DataSet GetDictSavedFormStatuses(TaskState state, DataSource dataSource)
        {
            return DbHelper.Query(dataSource, @"select link as ""LINK"", name as ""NAME"" from saved_form_statuses order by link");
        }

        /// <summary>
        /// Состояние календаря бухгалтера: 0 - нет срочных задач, 1 - срок задачи наступает в течение суток, 2 - срок задачи прошел
        /// </summary>
        public static int GetPlanningStatus(TaskState state, DataSource dataSource)
        {
            return Convert.ToInt32(DbHelper.Scalar(dataSource, $@"select coalesce(max(case when date < current_date then 2 when date <= current_date + 1 then 1 else 0 end), 0)
from planning_tasks where status = 0 and (link_user is null or link_user = {Me})"));
        }

        /// <summary>
        /// Число отчетов, направленных текущему пользователю на проверку и еще не принятых
        /// </summary>
        public static int GetDocumentsForCheckCount()
        {
            return Convert.ToInt32(DbHelper.Scalar(null, $@"select count(*) from reports_for_check c join saved_forms s on s.link = c.link_saved_form
where s.status = 2 and c.link_user = {Me}"));
        }
    }
}
