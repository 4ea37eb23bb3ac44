/*
 * Exercises the export, Smeta, Ebudget and user services of a running site, after seeding rows
 * directly into its database. Forms creates one form and one organization under a unique code,
 * plus two saved reports, and returns the code followed by the report links. Asynchronous export
 * runs as a sequence: SendResponse starts a job, GetStatus is polled until it reports Finished,
 * and GetResult returns the output. The user tests then log in to the database with the new login
 * to confirm that it exists.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class ExportTests
	{
		private static object Sql(string sql, string login = "svod_service")
		{
			// The database listens on the site port plus one, so a site on 8080 means 8081. The
			// login also serves as the password. Each call opens a connection and returns the
			// first column of the first row.
			var c = new NpgsqlConnection($"Host=127.0.0.1;Port={new Uri(Site.Url).Port + 1};Database=svod;Username={login};Password={login}");
			c.Open();
			return new NpgsqlCommand(sql, c).ExecuteScalar();
		}

		private static string[] Forms(string prefix = "E")
		{
			// Ticks make the code unique per call, so repeated runs do not collide on form or
			// organization codes.
			var c = prefix + DateTime.Now.Ticks;
			// The query returns ",l1,l2". Putting the code in front and splitting on commas gives
			// [code, l1, l2]. For example, links 41 and 42 yield "E638…,41,42", so f[0] is the
			// code and f[1] and f[2] are the report links.
			return (c + Sql($@"with f as (insert into forms (code, name) values ('{c}', '') returning link),
o as (insert into organizations (code, name) values ('{c}', '') returning link),
s as (insert into saved_forms (link_form, link_organization, period_type, period_number, year) select f.link, o.link, 3, 1, 2026 from f, o, generate_series(1, 2) returning link)
select string_agg(',' || link, '') from s")).Split(',');
		}

		/// <summary>
		/// The header id names the job. The report form defaults to that id, because tests use the
		/// form code as the id.
		/// </summary>
		private static string Export(string id, string command, string form = null) => Site.PostBody("Services/ExportAsync.asmx", $"<exportInfo><header id='{id}'/><procedure>{command}</procedure><account user='svod_service' password='svod_service'/><typeExport>1</typeExport><report form='{form ?? id}'/></exportInfo>", "text/xml");

		private static void WaitFinished(string id)
		{
			// Polls at most 99 times with 99 ms pauses, about ten seconds in all. It then returns
			// even if the job never finished, and the next assertion reports the failure.
			for (var i = 0; i < 99 && !Export(id, "GetStatus").Contains("Finished"); i++) System.Threading.Thread.Sleep(99);
		}

		[Fact]
		public void ExportAsync()
		{
			var f = Forms();
			Assert.Contains("<countForm>2<", Export(f[0], "SendResponse"));
			WaitFinished(f[0]);
			// Base64 payloads are taken from the text after "64>". Exactly two of them, one per
			// saved report, must decode to XML that names the form code.
			Assert.Equal(2, Regex.Matches(Export(f[0], "GetResult"), "64>([^<]+)").Cast<Match>().Count(m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)).Contains($"form=\"{f[0]}\"")));
		}

		[Fact]
		public void ExportAsyncJobError()
		{
			// файл отчета не создается: в коде формы каталог
			var f = Forms("E/&");
			// The ampersand is escaped because the code goes into the XML request. The job id is a
			// report link, not the code.
			var form = f[0].Replace("&", "&amp;");
			Export(f[1], "SendResponse", form);
			WaitFinished(f[1]);
			// The result is expected to quote the escaped form code followed by an underscore.
			Assert.Contains(form + "_", Export(f[1], "GetResult"));
		}

		[Fact]
		public void ExportAsyncUnknownId()
		{
			Assert.Contains("ID не найдена", Export("x", "GetStatus"));
			// A malformed body comes back as an error element that carries the escaped XML parser
			// message.
			Assert.Contains("<error>Name cannot begin with the '&lt;'", Site.PostBody("Services/ExportAsync.asmx", "<exportInfo><</exportInfo>", "text/xml"));
		}

		[Fact]
		public void Smeta()
		{
			var f = Forms();
			// Both links must appear in request order, followed by "success".
			Assert.Matches($"saved_form_{f[1]}.+saved_form_{f[2]}.+success", Site.Post("Services/Smeta.asmx", "links", f[1] + "," + f[2]));
		}

		[Fact]
		public void EbudgetExport()
		{
			var f = Forms();
			// The expected name joins the organization code, the form code and the second report
			// link. The content row is tab-separated and carries period type 3, number 1 and year
			// 2026, as Forms inserted them.
			Assert.Contains($"{f[0]}_{f[0]}_{f[2]}\",\"CONTENT\":\"{f[0]}\\t{f[0]}\\t3\\t1\\t2026", Site.Post("Services/Ebudget.asmx", "orgCode", f[0], "reportCode", f[0] + "export", "period", "2026-1"));
		}

		[Fact]
		public void Users()
		{
			var u = "u" + DateTime.Now.Ticks;
			Assert.EndsWith("создан", Site.Post("Services/Users.asmx", "ac", "add", "u", u, "p", u));
			// Connecting with the new login and password "u…" proves a database role was created,
			// and current_user must match a users row.
			Assert.Equal(u, Sql("select login from users where login = current_user", u));
			Assert.EndsWith("удален", Site.Post("Services/Users.asmx", "ac", "delete", "u", u));
		}

		[Fact]
		public void Users2()
		{
			var u = "u" + DateTime.Now.Ticks;
			Site.Get($"Services/Users2.asmx?ac=add&u={u}&p=p&user_name=Ли&user_post=P%2BQ&user_email=e&user_phone=1");
			// P%2BQ decodes to "P+Q", which checks that the plus is kept and not read as a space.
			Assert.Equal("Ли|P+Q|e|1", Sql($"select concat_ws('|', name, post, email, phone) from users where login = '{u}'"));
		}

		[Fact]
		public void UsersUnknownCommand()
		{
			Assert.Equal("Неизвестная команда: x", Site.Post("Services/Users.asmx", "ac", "x"));
		}
	}
}
