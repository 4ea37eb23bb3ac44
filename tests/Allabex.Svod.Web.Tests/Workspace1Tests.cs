using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Tasks;
using Allabex.Core.Tracker;
using Allabex.Core.Web.Ajax;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
    public class Workspace1Tests
    {
        private readonly WorkspaceView v;
        private readonly string u = "w1_" + System.DateTime.Now.Ticks;

        public Workspace1Tests()
        {
            DataProvider.RegisterDbAccess<Allabex.Svod.DomainObjects.SvodPostgreSQLAccess>(true);
            ApplicationContext.Current = new Allabex.Core.Web.WebApplicationContext();
            ApplicationContext.Current.UserName = WebApplication.Current.UserSessionID = u;
            Sql($"create role {u} login password 'p' in role svod_users; insert into users (login, name) values ('{u}', 'Иван'), ('{u}b', '')");
            ApplicationContext.Current.ConnectionSettings = ConnectionSettings.FromConfig(u, "p");
            var l = LoadDataModel2.GetUserLink(null, null);
            Sql($"insert into user_templates values (default, {l}, '{u}A'), (default, {l}, '{u}B'); insert into forms (code, name) values ('117{u}', 'Ф');" +
                $"insert into options values ('{u}', null, 'a'), ('{u}', {l}, 'b'), ('MQ_{u}', null, 'QM1'), ('MQ_{u}2', null, 'Q2')");
            LoadDataModel2.GetDictForms();
            SvodApplication.CurrentUser = new SvodUserInfo();
            SvodApplication.IsTestMode = true;
            TaskProvider.Tasks.Register(new[] { GetType().Assembly });
            IssueTracker.Current = new Allabex.Core.Chips.SQLite.SqliteIssueTracker();
            foreach (var s in "AB")
                IssueTracker.Current.ReportIssue(new BundledIssue { UserMessage = u + s });
            AjaxMethodResult.Reset();
            v = new WorkspaceView();
        }

        private static object Sql(string sql)
        {
            using (var c = DataProvider.GetOpenConnection(null))
            {
                var m = c.CreateCommand();
                m.CommandText = sql;
                return m.ExecuteScalar();
            }
        }

        [Task("W1.Task")]
        public static TaskState T() { return null; }

        [Theory]
        [InlineData("ClearProfile", "Профиль удален\"")]
        [InlineData("OpenDictionaryCache", "FORMS\",\"ROWS\":\"\\d")]
        [InlineData("OpenUsersPool", "{0}\".*{0}b\"")]
        [InlineData("EditUserDetails", "{0}\",\"name\":\"Иван\"")]
        [InlineData("OpenOptions", "{0}\",\"value\":\"b\"")]
        [InlineData("OpenSvodMonitor", "LOGIN\":\"{0}\"")]
        [InlineData("OpenServiceMonitor", "W1.Task")]
        [InlineData("OpenUserTemplate", "{0}A.*{0}B")]
        [InlineData("OpenIssuesList", "{0}A.*{0}B")]
        [InlineData("ClusterState", "SERVER")]
        [InlineData("MQ", "{0}\",\"value\":\"QM1.*{0}2")]
        [InlineData("Slowpok", "Complete [1-9]")]
        public void Command(string method, string expected)
        {
            typeof(WorkspaceView).GetMethod(method).Invoke(v, null);
            Assert.Matches(string.Format(expected, u), Newtonsoft.Json.JsonConvert.SerializeObject(AjaxMethodResult.Current.Messages));
        }

        [Fact]
        public void ReportIssue()
        {
            v.ReportIssue(new BundledIssue { UserMessage = u });
            Assert.Equal(1L, Sql($"select count(*) from exceptions where subject = '[WEB] {u}'"));
        }
    }
}
