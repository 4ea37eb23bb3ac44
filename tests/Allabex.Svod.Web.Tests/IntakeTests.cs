/*
 * Sends reports to the import services as a newly created non-admin user, then checks the replies
 * and the stored status. Report seeds a form and an organization whose INN is the login without
 * its first letter. It also seeds a control ratio that the assertions expect to compare row 030
 * with the sum of rows 010 and 020. It returns report XML with the values 100, 50 and the given
 * total.
 */
using System;
using Newtonsoft.Json;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class IntakeTests
	{
		private static string Post(string service, string user, object args)
		{
			// The credentials go in the query string with password "pw", which CreateUser assigns,
			// and args is serialized as the JSON body.
			return Site.PostBody($"Services/{service}?password=pw&user={user}", JsonConvert.SerializeObject(args));
		}

		private static string Report(out string user, int total)
		{
			user = InProcess.CreateUser(false);
			// The login is "t" plus 12 hex characters, and those 12 serve as the code suffix and
			// the INN.
			var id = user.Substring(1);
			InProcess.Execute($@"insert into forms (code, name) values ('F{id}', 'Ф'); insert into organizations (code, name, inn) values ('O{id}', 'О', '{id}');
insert into control_ratios (link_form, name, row_code, column_code, terms) select link, 'И', '030', '1', '{{010:1,020:1}}' from forms where code = 'F{id}'");
			return $"<report form='F{id}' organization='O{id}' periodType='3' periodNumber='1' year='2026'><cell row='010' column='1'>100</cell><cell row='020' column='1'>50</cell><cell row='030' column='1'>{total}</cell></report>";
		}

		[Fact]
		public void ImportAndGetState()
		{
			var data = Report(out var user, 150);
			var text = Post("Import.asmx", user, new { data, reportActions = new { status = 2 } }).Trim();
			Assert.Contains("Отчет создан", text);
			var state = $"Services/P243N/GetState.asmx?password=pw&user={user}&data=";
			// The reply ends with the 36-character report GUID, and status 2 sent on import is
			// expected to read back as the review status text.
			Assert.Equal("На проверке", Site.Get(state + text.Substring(text.Length - 36)));
			Assert.Contains("не найден", Site.Get(state + Guid.NewGuid()));
			Assert.Equal("Комплекс не активирован", Post("Import.asmx", user, new { checkActivate = true }));
			Assert.Contains("Подпись не принята", Post("Import.asmx", user, new { signature = "MIIB" }));
			Assert.Contains("не найдена форма N", Post("Import.asmx", user, new { data = "<report form='N'/>" }));
		}

		[Fact]
		public void ReportsNewVersionBrokenRatio()
		{
			// A total of 140 against 100 + 50 = 150 breaks the ratio.
			var data = Report(out var user, 140);
			Post("Reports.asmx", user, new { data });
			// Posting the same report again with newVersion must create version 2, and the ratio
			// check must report the mismatch.
			var text = Post("Reports.asmx", user, new { data, newVersion = 1, checkks = true, readyStatus = true });
			Assert.Contains("новая версия 2", text);
			Assert.Contains("030:1 = 140, сумма 010:1 + 020:1 = 150", text);
		}

		[Fact]
		public void Reports1CByInnCalculatesTotals()
		{
			var data = Report(out var user, 0);
			// With total 0 and calc set, the service is expected to compute 030 as 150. The report
			// is matched through the INN.
			var text = Post("Reports1C.asmx", user, new { data, inn = user.Substring(1), calc = true, readyStatus = true });
			Assert.Contains("итог 030:1 = 150", text);
			Assert.Contains("Принят", text);
			// A body password "bad" must be refused even though the query string carries the right
			// one.
			Assert.Contains("Не удалось распознать", Post("Reports1C.asmx", user, new { password = "bad", data }));
		}
	}
}
