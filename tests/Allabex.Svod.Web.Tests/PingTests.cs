/*
 * Seeds a new user's rows from a SQL template, signs that user in and runs one session ping, then
 * checks the messages the ping queued. User formats the template with {0} as a subquery for the
 * user's link and {1} as the login. Ping joins each message name and its arguments, separated by
 * "|", for substring matching.
 */
using System.Linq;
using Allabex.Core.Web.Ajax;
using Allabex.Svod.DomainModels;
using Allabex.Svod.Utils;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class PingTests
	{
		/// <summary>
		/// Inserts a form coded with the login and an organization. The templates append further
		/// CTEs that read f and o.
		/// </summary>
		const string F = "with f as(insert into forms values(default,'{1}','f') returning link),o as(insert into organizations(name) values('o') returning link)";
		// до первого пинга: новости читаются раз в минуту
		static readonly string N = User("insert into news values(default,{0},'n',true)");

		static string User(string s)
		{
			var u = InProcess.CreateUser(false);
			InProcess.Execute(string.Format(s, $"(select link from users where login='{u}')", u));
			return u;
		}

		static string Ping(string s, string u = null)
		{
			// A new user is seeded from s only when no user is passed in.
			InProcess.SignIn(u = u ?? User(s));
			InProcess.Global.OnPingSession();
			// Session resets the Ajax result, so only this ping's messages are counted.
			return string.Join("|", AjaxMethodResult.Current.Messages.Select(m => m.Name + string.Concat(m.Args)));
		}

		[Fact]
		public void ContactForm() => Assert.Equal("CustomPlanningTaskButton0|UserContactFormButton", Ping("insert into options values('MAIL_EMAIL_SUPPORT',{0},'a')"));

		[Theory]
		[InlineData("insert into user_schedules values({0},localtime+'1h',localtime+'2h')", "Warn")]
		[InlineData("insert into forced_logouts values('{1}','zq')", "zq")]
		[InlineData("insert into ws_planning_tasks values(default,'z',{0},now()-'1d'::interval)", "Button2")]
		[InlineData(F + ",s as(insert into saved_forms select nextval('saved_forms_link_seq'),f.link,o.link,null,3,1,2026,2 from f,o returning link)insert into ws_report_checks select link,{0} from s;insert into options values('AUTO_CHECK_NEW_DOCUMENTS',{0},'true')", ": 1)")]
		[InlineData(null, "(1)")]
		[InlineData(null, "NewsView")]
		public void Check(string s, string m) => Assert.Contains(m, Ping(s, s == null ? N : null));

		[Fact]
		public void TimingReport()
		{
			// Creates a timing for the form, organization and budget, plus an autofill rule for
			// the form. The ping is expected to create the report and fill a cell with 5, which
			// the query below verifies.
			var u = User(F + ",b as(insert into budgets(name) values('b') returning link),r as(insert into autofill_rules select 7,link,1,1,5 from f)"
				+ "insert into timings select nextval('timings_link_seq'),'t',{0},f.link,o.link,b.link,3,1,2026,7 from f,o,b");
			// The user already exists, so the empty template is never used.
			Assert.Contains(": 1", Ping("", u));
			// деление на 0, если отчет не создан или не заполнен группой
			InProcess.Execute($"select 1/count(*) from saved_forms s join forms f on f.link=link_form join saved_form_cells on link_saved_form=s.link where code='{u}' and value='5'");
		}
	}
}
