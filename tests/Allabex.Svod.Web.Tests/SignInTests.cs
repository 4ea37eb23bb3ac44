/*
 * Checks sign-in through the site page and in process, and the toolbar built for admins and
 * ordinary users. It also checks that script calls match server commands, that smart-link
 * redirects open the right views, and how described exceptions are recorded. The in-process tests
 * rely on InProcess, which starts the application once and resets the session before calling the
 * Global handlers directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.Exceptions;
using Allabex.Core.Security;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.Attributes;
using Allabex.Core.Web.Views;
using Allabex.Svod.Utils;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class SignInTests
	{
		[Fact]
		public void OutcastShowsTheSignInFormAndRefusesARealSignInByTheLicence()
		{
			var login = InProcess.CreateUser(true);
			Assert.Contains("name=\"password\"", Site.Get("Outcast.aspx"));
			// The right password passes recognition and fails only at the licence check, because
			// activation info is unavailable. A wrong password fails earlier, at recognition.
			Assert.Contains("Недоступна информация об активации комплекса", Site.Post("Outcast.aspx", "login", login, "password", "pw"));
			Assert.Contains("Не удалось распознать указанную комбинацию имени пользователя и пароля", Site.Post("Outcast.aspx", "login", login, "password", "bad"));
		}

		[Fact]
		public void LoggedInBehindTheLicenceCheckFillsTheUserAndRefusesAnUnregisteredLogin()
		{
			var login = InProcess.CreateUser(true);
			InProcess.SignIn(login);
			// In test mode, OnLoggedIn must load the users row into CurrentUser with its link and
			// admin flag.
			Assert.True(SvodApplication.CurrentUser.UserLink > 0 && SvodApplication.CurrentUser.IsAdministrator);

			// This login has a database role but no users row.
			var stranger = InProcess.CreateUser(false, false);
			InProcess.Session(stranger);
			Assert.Throws<AuthorizationException>(() => InProcess.Global.OnLoggedIn(new AuthorizeEventArgs(stranger, "pw"), false));
			// The refusal must hold with test mode off as well. This also clears the static flag
			// that SignIn set.
			SvodApplication.IsTestMode = false;
			Assert.Throws<AuthorizationException>(() => InProcess.Global.OnLoggedIn(new AuthorizeEventArgs(stranger, "pw"), false));
		}

		[Theory]
		[InlineData(true, "MENU_SERVICE_SVOD_MONITOR")]
		[InlineData(false, "MENU_SERVICE_CLEAR_PROFILE")]
		public void ToolbarHasTheMenusOfTheUser(bool admin, string code)
		{
			var login = InProcess.CreateUser(admin);
			InProcess.SignIn(login);
			// Codes are taken from the second level of the toolbar tree, below the top menus.
			var codes = InProcess.Global.Toolbar.Tree.Children.SelectMany(m => m.Children).Select(n => ((ToolbarNode)n.Value).Code).ToList();
			Assert.Contains(code, codes);
			// At least one of the two admin menus is present exactly when the user is an admin.
			Assert.Equal(admin, codes.Contains("MENU_SETTINGS_USER_TEMPLATE") || codes.Contains("MENU_SERVICE_SVOD_MONITOR"));
		}

		[Fact]
		public void EverySvodScriptFunctionCallsAnExistingCommand()
		{
			// The client source is found next to the run directory's parent.
			var script = File.ReadAllText(Path.Combine(Site.RunPath, "..", "src", "Allabex-Svod-CLIENT", "Web", "JavaScript", "svod.js"));
			// Valid commands are WorkspaceView's public methods marked with AjaxMethod, inherited
			// ones included, plus PingSession.
			var commands = typeof(WorkspaceView).GetMethods().Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).Select(m => m.Name).Concat(new[] { "PingSession" });
			// Every call('Name' in svod.js must name one of these commands.
			foreach (Match call in Regex.Matches(script, "call\\('(\\w+)'"))
			{
				Assert.Contains(call.Groups[1].Value, commands);
			}
			var toolbar = File.ReadAllText(Path.Combine(Site.RunPath, "..", "src", "Allabex-Svod-CLIENT", "Web", "Global.asax.cs"));
			// Each KS.Svod.X referenced in Global.asax.cs must be defined in the script as "X:".
			foreach (Match name in Regex.Matches(toolbar, "KS\\.Svod\\.(\\w+)"))
			{
				Assert.Contains(name.Groups[1].Value + ":", script);
			}
		}

		[Theory]
		[InlineData("NodeSType=list", "ReportTaskListView")]
		[InlineData("NodeSType=report&Code=F7", "SavedFormView</b> <span>formcode=F7")]
		[InlineData("NodeSType=list_report&Code=F8", "SavedFormView</b> <span>formcode=F8")]
		public void ThrowOutOpensTheViewOfTheSmartLink(string query, string view)
		{
			// NodeSType selects the view, and for report links the expected markup also names the
			// form code.
			Assert.Contains(view, Site.Get("ThrowOut.aspx?" + query));
		}

		[Fact]
		public void DescribedExceptionIsSavedAndShown()
		{
			InProcess.Session(InProcess.CreateUser(false));
			var message = Guid.NewGuid().ToString();
			// The message must appear with the prefix "[WEB] " both in the Ajax messages and in
			// the issue tracker rows.
			InProcess.Global.OnDescribeException(new InvalidOperationException(message));
			Assert.Contains(AjaxMethodResult.Current.Messages, m => m.Args.Contains("[WEB] " + message));
			Assert.Contains(Allabex.Core.Tracker.IssueTracker.Current.GetIssues().Rows.Cast<System.Data.DataRow>(), r => (string)r["USER_MESSAGE"] == "[WEB] " + message);
		}
	}
}
