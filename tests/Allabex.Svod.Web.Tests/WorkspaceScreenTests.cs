/*
 * Calls WorkspaceView screens in process and counts the rows of the returned DataSet that mention
 * one shared user. The static constructor starts the application and seeds, for U, pairs of
 * reports, news, events and tasks, plus two log files. F holds the last saved report link. Each
 * test instance opens a session for U.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Allabex.Core.Data.Client;
using Allabex.Core.Web.Ajax;
using Allabex.Svod.Web;
using Allabex.Svod.Web.Tests;
using Xunit;

public class WorkspaceScreenTests
{
	/// <summary>
	/// L is a path prefix, and the static constructor writes L1.txt and L2.txt under it.
	/// </summary>
	static readonly string U = InProcess.CreateUser(false), L = Allabex.Core.Utils.PathHelper.ApplicationDataPath + "/Logs/log1900010";
	static readonly int F;
	readonly WorkspaceView V = new WorkspaceView();

	/// <summary>
	/// The last queued message, whose second argument the screens fill with a DataSet.
	/// </summary>
	static AjaxServerMessage M => AjaxMethodResult.Current.Messages.Last();

	static WorkspaceScreenTests()
	{
		// Forces application start before DataProvider opens a connection.
		_ = InProcess.Global;
		var k = DataProvider.GetOpenConnection(null).CreateCommand();
		// currval returns the links just inserted on this connection, so the dependent rows
		// reference the same form and organization.
		k.CommandText = $@"insert into forms(code, name) values('{U}', '{U}'); insert into organizations(name) values('o');
insert into saved_forms(link_form, link_organization, period_type, period_number, year) select currval('forms_link_seq'), currval('organizations_link_seq'), 1, 1, 1 from generate_series(1, 2);
insert into ws_report_checks select s.link, u.link from saved_forms s, users u where link_form = currval('forms_link_seq') and login = '{U}';
insert into news(link_user, title) select link, login from users, generate_series(1, 2) where login = '{U}'; insert into ws_events_log(event) values('{U}'), ('{U}');
insert into ws_planning_tasks(name, link_user, due_date) select login, link, now() from users, generate_series(1, 2) where login = '{U}';
insert into options select 'REPORTS_CALENDAR_AT_END', link, '1' from users where login = '{U}'; select currval('saved_forms_link_seq')::int";
		F = (int)k.ExecuteScalar();
		Directory.CreateDirectory(Path.GetDirectoryName(L));
		File.WriteAllText(L + "1.txt", "a");
		File.WriteAllText(L + "2.txt", "bb");
	}

	public WorkspaceScreenTests() => InProcess.Session(U);

	[Theory]
	[InlineData("OpenSocialNews", 2)]
	[InlineData("EventsLog", 2)]
	[InlineData("DocumentsForCheck", 2)]
	[InlineData("OpenPlanningTasks", 2)]
	[InlineData("UsersList", 1)]
	[InlineData("OpenUserContactForm", 1)]
	[InlineData("ServerDiagnostics", 1)]
	public void Screen(string command, int n)
	{
		typeof(WorkspaceView).GetMethod(command).Invoke(V, null);
		// A row counts if its columns joined by "|" contain U. Seeded pairs give 2, and per-user
		// screens give 1.
		Assert.Equal(n, ((DataSet)M.Args[1]).Tables[0].Select().Count(r => string.Join("|", r.ItemArray).Contains(U)));
	}

	[Fact]
	public void ModelStorage()
	{
		// Opens the report first, so ModelStorage lists a row titled with its link.
		V.ProcessHyperLink(F);
		V.ModelStorage();
		Assert.Contains("Отчет " + F, ((DataSet)M.Args[1]).Tables[0].Select().Select(r => r[1]));
	}

	[Fact]
	public void ProcessHyperLink()
	{
		V.ProcessHyperLink(F);
		// Link 0 has no report, so it yields the jump error message.
		V.ProcessHyperLink(0);
		Assert.Equal(new[] { "SavedFormView", "Ошибка перехода" }, AjaxMethodResult.Current.Messages.Select(m => m.Name));
	}

	[Fact]
	public void CheckNotSubmittedReports() => Assert.True(V.CheckNotSubmittedReports());

	[Fact]
	public void GetSvodLogList() => Assert.Equal(new[] { "log19000102.txt2", "log19000101.txt1" },
		V.GetSvodLogList().Select(d => d["FileName"] + "" + d["Size"]).Where(s => s.StartsWith("log1900")));

	[Fact]
	public void CreateLogZipFile()
	{
		// The zip is named after the second argument without its extension, and a missing source
		// gives "". A full path as the second argument still yields a bare name, and a bare source
		// name is found in the log folder.
		Assert.Equal("x.zip", V.CreateLogZipFile(L + "1.txt", "x.txt"));
		Assert.Equal("", V.CreateLogZipFile(L + "0.txt", "y.txt"));
		Assert.Equal("log19000101.zip", V.CreateLogZipFile(L + "1.txt", L + "1.txt"));
		Assert.Equal("z.zip", V.CreateLogZipFile("log19000101.txt", "z.txt"));
	}

	[Fact]
	public void RestartApplicationPool()
	{
		// A separate domain is used so that the restart unloads it and not the test domain, after
		// which a call into it throws.
		var d = AppDomain.CreateDomain(U, null, AppDomain.CurrentDomain.SetupInformation);
		d.DoCallBack(Restart);
		System.Threading.Thread.Sleep(3000);
		Assert.Throws<AppDomainUnloadedException>(() => d.DoCallBack(Restart));
	}

	static void Restart() => new WorkspaceView().RestartApplicationPool();
}
