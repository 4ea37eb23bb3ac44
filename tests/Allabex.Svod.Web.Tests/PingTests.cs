using System;
using System.Linq;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Web;
using Allabex.Core.Web.Ajax;
using Allabex.Svod.DomainObjects;
using Allabex.Svod.Utils;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
    public class PingTests
    {
        const string Report = "with f as (insert into forms(code,name,period_type) values('{1}','ф',1) returning link), o as (insert into organizations(name) values('о') returning link)";
        // Новости должны быть в БД до первого пинга процесса: общий список читается раз в минуту
        static readonly string[] News = Sql("insert into news(title,link_user,is_operative) values('н',{0},true)");

        static void Session()
        {
            ApplicationContext.Current = new WebApplicationContext();
            DataProvider.RegisterDbAccess<SvodPostgreSQLAccess>(true);
            WebApplication.Current.UserSessionID = Guid.NewGuid().ToString();
        }

        static string[] Sql(string setup)
        {
            Session();
            var u = "p" + Guid.NewGuid().ToString("N").Substring(9);
            var link = Scalar($"create role {u} login password '{u}' in role svod_users; insert into users(login) values('{u}') returning link");
            Scalar(string.Format(setup, link, u));
            return new[] { u, link };
        }

        static string Scalar(string sql)
        {
            using (var c = DataProvider.GetOpenConnection(new CommandArguments(null)))
            using (var k = c.CreateCommand())
            {
                k.CommandText = sql;
                return Convert.ToString(k.ExecuteScalar());
            }
        }

        static string Ping(string[] user)
        {
            Session();
            ApplicationContext.Current.ConnectionSettings = ConnectionSettings.FromConfig(user[0], user[0]);
            ApplicationContext.Current.UserName = user[0];
            SvodApplication.CurrentUser = new SvodUserInfo { UserLink = int.Parse(user[1]), AutoCheckNewDocuments = true };
            SvodApplication.IsTestMode = true;
            AjaxMethodResult.Reset();
            new Global().OnPingSession();
            return string.Join("|", AjaxMethodResult.Current.Messages.Select(m => m.Type + ":" + m.Name + ":" + string.Join(",", m.Args)));
        }

        [Fact]
        public void NothingDueGivesOnlyPlanningStatus() => Assert.Equal("SetWidgetProperty:CustomPlanningTaskButton:0", Ping(Sql("")));

        [Fact]
        public void ScheduleEndWarns() => Assert.Contains("ChooseBox:Предупреждение:Ваше время работы", Ping(Sql("insert into user_schedules values({0},localtime+'1h',localtime+'2h')")));

        [Fact]
        public void ForcedLogoutWarnsWithReason()
        {
            var user = Sql("insert into forced_logouts values('{1}','r{1}')");
            Assert.Contains("Внимание:Вам необходимо сохранить все несохраненные данные и выйти из системы. Сеанс будет принудительно завершен через 2 мин. Причина: r" + user[0], Ping(user));
        }

        [Fact]
        public void UnreadNewsAlert() => Assert.Contains("непрочитанные новости (1)", Ping(News));

        [Fact]
        public void OperativeNewsOpen() => Assert.Contains("OpenView:NewsView", Ping(News));

        [Fact]
        public void TimingReportCreatedAndFilled()
        {
            var user = Sql(Report + ", b as (insert into budgets(name) values('б') returning link), g as (insert into autofill_groups(name) values('г') returning link)"
                + ", r as (insert into autofill_rules select g.link,f.link,'010','1','5' from g,f), t as (insert into timings(name,link_user,create_saved_forms,link_group) select 'т',{0},true,link from g returning link)"
                + ", tf as (insert into timing_forms(link_timing,link_form,link_organization,link_budget,period_type,period_number,year) select t.link,f.link,o.link,b.link,1,1,2026 from t,f,o,b returning link)"
                + ", a as (insert into attributes(code,name) values('{1}','а') returning link) insert into timing_form_attributes select tf.link,a.link,'v' from tf,a");
            Assert.Contains("Успешно создано отчетов: 1", Ping(user));
            Assert.Equal("5v", Scalar($"select c.value||a.value from saved_forms s join forms f on f.link=s.link_form join saved_form_cells c on c.link_saved_form=s.link join saved_form_attributes a on a.link_saved_form=s.link where f.code='{user[0]}'"));
        }

        [Fact]
        public void ReportsForCheckAlert() => Assert.Contains("отчеты для проверки (количество: 1)", Ping(Sql(Report
            + ", s as (insert into saved_forms(link_form,link_organization,period_type,period_number,year,status) select f.link,o.link,1,1,2026,2 from f,o returning link) insert into reports_for_check select link,{0} from s")));

        [Fact]
        public void PlanningStatusOverdue() => Assert.Contains("CustomPlanningTaskButton:2", Ping(Sql("insert into planning_tasks(name,link_user,date) values('з',{0},current_date-1)")));

        [Fact]
        public void ContactFormButton() => Assert.Contains("UserContactFormButton", Ping(Sql("insert into options values('MAIL_EMAIL_SUPPORT',{0},'a@b')")));
    }
}
