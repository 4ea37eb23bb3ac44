using System.Linq;
using Allabex.Core.Views.Abstract.Frame;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class DefaultViewsTests
	{
		[Fact]
		public void WorkspaceOpensTheNavigatorImportantNewsAndCriticalPlanningTasks()
		{
			var login = InProcess.CreateUser(false);
			InProcess.SignIn(login);
			var views = new ContainerViewInfoList();
			InProcess.Global.OnPopulateDefaultViews(FrameType.Web, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Frameset, DefaultViewType.Additional, views);
			Assert.Empty(views);

			InProcess.Execute(string.Format(@"insert into news (link_user, title) select link, 'Важно' from users where login = '{0}';
insert into ws_planning_tasks (name, link_user, due_date) select 'Баланс', link, now() from users where login = '{0}';
insert into options select 'REPORTS_CALENDAR_AT_START', link, '1' from users where login = '{0}'", login));
			InProcess.Global.OnPopulateDefaultViews(FrameType.Main, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Web, DefaultViewType.Initial, views);
			InProcess.Global.OnPopulateDefaultViews(FrameType.Frameset, DefaultViewType.Additional, views);
			Assert.Equal(new[] { "NavigatorPresenter", "NewsPresenter", "PlanningTasksPresenter" }, views.Select(v => v.PresenterTypeName.Split(',')[0].Split('.').Last()));
		}
	}
}
