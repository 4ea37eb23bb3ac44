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
		const string F = "with f as(insert into forms values(default,'{1}','f') returning link),o as(insert into organizations(name) values('o') returning link)";
		// до первого пинга
		static readonly string[] N = User("insert into news values(default,{0},'n',true)");

		static string Sql(string sql)
		{
			WebApplication.Current.UserSessionID = Guid.NewGuid() + "";
			using (var c = DataProvider.GetOpenConnection(null))
			using (var k = c.CreateCommand())
			{
				k.CommandText = sql;
				return k.ExecuteScalar() + "";
			}
		}

		static string[] User(string s)
		{
			ApplicationContext.Current = new WebApplicationContext();
			DataProvider.RegisterDbAccess<SvodPostgreSQLAccess>(true);
			var u = "p" + DateTime.Now.Ticks;
			var link = Sql($"create role {u} login password '{u}' in role svod_users;insert into users(login) values('{u}') returning link");
			Sql(string.Format(s, link, u));
			return new[] { u, link };
		}

		static string Ping(string s, string[] u = null)
		{
			u = u ?? User(s);
			Sql("select 1");
			var a = ApplicationContext.Current;
			a.ConnectionSettings = ConnectionSettings.FromConfig(a.UserName = u[0], u[0]);
			SvodApplication.CurrentUser = new SvodUserInfo { UserLink = int.Parse(u[1]), AutoCheckNewDocuments = true };
			SvodApplication.IsTestMode = true;
			AjaxMethodResult.Reset();
			new Global().OnPingSession();
			return string.Join("|", AjaxMethodResult.Current.Messages.Select(m => m.Name + string.Concat(m.Args)));
		}

		[Fact]
		public void ContactForm() => Assert.Equal("CustomPlanningTaskButton0|UserContactFormButton", Ping("insert into options values('MAIL_EMAIL_SUPPORT',{0},'a')"));

		[Theory]
		[InlineData("insert into user_schedules values({0},localtime+'1h',localtime+'2h')", "Warn")]
		[InlineData("insert into forced_logouts values('{1}','zq')", "zq")]
		[InlineData("insert into planning_tasks values(default,'z',{0},current_date-1)", "Button2")]
		[InlineData(F + ",s as(insert into saved_forms select nextval('saved_forms_link_seq'),f.link,o.link,null,3,1,2026,2 from f,o returning link)insert into reports_for_check select link,{0} from s", ": 1)")]
		[InlineData(null, "(1)")]
		[InlineData(null, "NewsView")]
		public void Check(string s, string m) => Assert.Contains(m, Ping(s, s == null ? N : null));

		[Fact]
		public void TimingReport()
		{
			var u = User(F + ",b as(insert into budgets(name) values('b') returning link),r as(insert into autofill_rules select 7,link,1,1,5 from f)"
				+ "insert into timings select nextval('timings_link_seq'),'t',{0},f.link,o.link,b.link,3,1,2026,7 from f,o,b");
			Assert.Contains(": 1", Ping("", u));
			Assert.Equal("5", Sql("select value from saved_forms join saved_form_cells on link=link_saved_form where link_user=" + u[1]));
		}
	}
}
