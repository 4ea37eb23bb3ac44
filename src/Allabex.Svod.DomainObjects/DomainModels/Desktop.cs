/*
 * Desktop screen models that fill Data with a DataSet read from the model's DataSource. QueryModel
 * runs the fixed SQL each subclass supplies, without parameters. Most of those queries keep only
 * rows linked to the current database login. The diagnostics and planning models build their data
 * themselves.
 */
using System;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.Desktop
{
	/// <summary>
	/// Данные экрана - результат запроса Sql
	/// </summary>
	public abstract class QueryModel : SimpleModelBase
	{
		protected abstract string Sql { get; }

		public override void GetData()
		{
			Data = DbHelper.Query(DataSource, Sql);
		}
	}

	public class SocialNewsModel : QueryModel
	{
		protected override string Sql => @"select n.title as ""TITLE"", n.is_operative as ""OPERATIVE"", n.is_read as ""READ"" from news n
join users u on u.link = n.link_user where u.login = current_user order by n.link desc";
	}

	public class EventsLogModel : QueryModel
	{
		/// <summary>
		/// No user filter: every event row, newest first.
		/// </summary>
		protected override string Sql => @"select event_date as ""DATE"", login as ""LOGIN"", event as ""EVENT"" from ws_events_log order by 1 desc";
	}

	public class ReportTaskListCheckModel : QueryModel
	{
		protected override string Sql => @"select s.link as ""LINK_SAVED_FORM"", f.name as ""FORM"", o.name as ""ORGANIZATION"", c.send_date as ""SEND_DATE""
from ws_report_checks c join saved_forms s on s.link = c.link_saved_form join forms f on f.link = s.link_form join organizations o on o.link = s.link_organization
join users u on u.link = c.link_user where u.login = current_user order by 4 desc";
	}

	public class UserContactFormModel : QueryModel
	{
		protected override string Sql => @"select name as ""NAME"", email as ""EMAIL"" from users where login = current_user";
	}

	public class ServerDiagnosticsModel : SimpleModelBase
	{
		public override void GetData()
		{
			// Machine name and OS version come from the application host and are bound as
			// parameters, while version() and current_user come from the database server.
			// current_user is cast to text so the VALUE column has one type.
			Data = DbHelper.Query(DataSource, @"select * from (values ('Сервер', @p0), ('ОС', @p1), ('БД', version()), ('Пользователь БД', current_user::text)) v(""NAME"", ""VALUE"")",
				Environment.MachineName, Environment.OSVersion.ToString());
		}
	}

	public class PlanningTasksModel : SimpleModelBase
	{
		public override void GetData()
		{
			// Passes no task state.
			Data = LoadDataModel2.PlannigTasks(null, DataSource);
		}
	}
}
