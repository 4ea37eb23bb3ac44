/*
 * Signs in a new user in process and checks default views: there are none before the user has
 * data. After news, a planning task, two start options and a timing are inserted, there are four
 * presenters, and opening the third shows that timing.
 */
using System.Linq;
using Allabex.Core.Views.Abstract.Frame;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class DefaultViewsTests
	{
		[Fact]
		public void WorkspaceOpensItsDefaultViewsWhenTheirConditionsHold()
		{
			var login = InProcess.CreateUser(false);
			InProcess.SignIn(login);
			var views = new ContainerViewInfoList();
			InProcess.Global.OnPopulateDefaultViews(FrameType.Web, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Frameset, DefaultViewType.Additional, views);
			Assert.Empty(views);

			InProcess.Execute(string.Format(@"insert into news (link_user, title) select link, 'Важно' from users where login = '{0}';
insert into ws_planning_tasks (name, link_user, due_date) select 'Баланс', link, now() from users where login = '{0}';
insert into options select 'REPORTS_CALENDAR_AT_START', link, '1' from users where login = '{0}';
insert into options select 'PLANNER_SHOW_LIST_ON_START', link, '1' from users where login = '{0}';
insert into timings (name, link_user, link_form, link_organization, link_budget, period_type, period_number, year)
select 'Не создан', u.link, f.link, o.link, b.link, 3, 4, 2026 from users u, forms f, organizations o, budgets b where u.login = '{0}' and f.code = 'F001' and o.code = 'ORG1' and b.code = 'B1'", login));
			// Main, Web and Frameset are asked in the same order as Workspace.RenderBody, and the
			// list keeps that order.
			InProcess.Global.OnPopulateDefaultViews(FrameType.Main, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Web, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Frameset, DefaultViewType.Additional, views);
			// Type names look like Namespace.Class, Assembly; the text before the comma is cut to
			// what follows its last dot, so A.B.NewsPresenter, A gives NewsPresenter.
			Assert.Equal(new[] { "NavigatorPresenter", "NewsPresenter", "NotCreatedReportsShowPresenter", "PlanningTasksPresenter" }, views.Select(v => v.PresenterTypeName.Split(',')[0].Split('.').Last()));
			Allabex.Core.DomainControllers.Abstract.SimplePresenters.DomainProvider.OpenDefaultView(views[2]);
			// The last server message's second argument is a DataSet whose first row carries the
			// timing inserted above.
			Assert.Equal("Не создан", ((System.Data.DataSet)Allabex.Core.Web.Ajax.AjaxMethodResult.Current.Messages.Last().Args[1]).Tables[0].Rows[0]["TIMING_NAME"]);
		}
	}
}
