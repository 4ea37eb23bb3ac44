/*
 * Calls WorkspaceView commands by name and matches the JSON of the queued Ajax messages against
 * patterns. Each test instance creates two users, opens a session for the first and seeds
 * templates, a form, options and two issues tagged with that login. The expectations are formatted
 * with {0} as u and {1} as b.
 */
using Allabex.Core.Tracker;
using Allabex.Core.Web.Ajax;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class WorkspaceCommandTests
	{
		// без конструктора страницы: он переключает настройки на веб-конфигурацию
		private readonly WorkspaceView v = (WorkspaceView)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(WorkspaceView));
		/// <summary>
		/// b is needed only as a second user in the pool listing.
		/// </summary>
		private readonly string u = InProcess.CreateUser(false), b = InProcess.CreateUser(false);

		public WorkspaceCommandTests()
		{
			InProcess.Session(u);
			// Called after Session switches to u, and the returned link keys u's templates and
			// personal option.
			var l = LoadDataModel2.GetUserLink(null, null);
			InProcess.Execute($"insert into user_templates values (default, {l}, '{u}A'), (default, {l}, '{u}B'); insert into forms (code, name) values ('117{u}', 'Ф');" +
				$"insert into options values ('{u}', null, 'a'), ('{u}', {l}, 'b'), ('MQ_{u}', null, 'QM1'), ('MQ_{u}2', null, 'Q2')");
			// The dictionary is loaded after the form insert, so the dictionary command sees the
			// new form.
			LoadDataModel2.GetDictForms();
			SvodApplication.CurrentUser = new SvodUserInfo();
			SvodApplication.IsTestMode = true;
			foreach (var s in "AB")
				IssueTracker.Current.ReportIssue(new BundledIssue { UserMessage = u + s });
		}

		[Theory]
		[InlineData("ClearProfile", "Профиль удален\"")]
		[InlineData("OpenDictionaryCache", "FORMS\",\"ROWS\":\"\\d")]
		[InlineData("OpenUsersPool", "{0}\".*{1}\"")]
		[InlineData("EditUserDetails", "{0}\",\"name\":\"Тест {0}\"")]
		[InlineData("OpenOptions", "{0}\",\"value\":\"b\"")]
		[InlineData("OpenSvodMonitor", "LOGIN\":\"{0}\"")]
		[InlineData("OpenServiceMonitor", "Svod.SendMessageQuery")]
		[InlineData("OpenUserTemplate", "{0}A.*{0}B")]
		[InlineData("OpenIssuesList", "{0}A.*{0}B")]
		[InlineData("ClusterState", "SERVER")]
		[InlineData("MQ", "{0}\",\"value\":\"QM1.*{0}2")]
		[InlineData("Slowpok", "Complete [1-9]")]
		public void Command(string method, string expected)
		{
			// The commands take no arguments and are reached by name through reflection.
			typeof(WorkspaceView).GetMethod(method).Invoke(v, null);
			Assert.Matches(string.Format(expected, u, b), Newtonsoft.Json.JsonConvert.SerializeObject(AjaxMethodResult.Current.Messages));
		}

		[Fact]
		public void ReportIssue()
		{
			v.ReportIssue(new BundledIssue { UserMessage = u });
			// A PostgreSQL assert raises unless exactly one exception row has this subject, and
			// that makes Execute throw.
			InProcess.Execute($"do $$ begin assert (select count(*) from exceptions where subject = '[WEB] {u}') = 1; end $$");
		}
	}
}
