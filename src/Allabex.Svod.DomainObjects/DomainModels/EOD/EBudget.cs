/*
 * Serves two budget-system operations. One reads the saved form versions of one form, organization
 * and period into a report with captioned columns. The other creates or deletes a user through
 * database functions. Reports use the model's DataSource, while user commands run on a separate
 * connection built from configuration.
 */
using System.Text.RegularExpressions;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils.Structures.EOD.EBudget;
using Allabex.Svod.Utils.Utils;

namespace Allabex.Svod.DomainModels.EOD.EBudget
{
	/// <summary>
	/// ВИП.Бюджет: пользователи и отчеты
	/// </summary>
	public class EbudgetModel : SimpleModelBase
	{
		public const string ID_EBUDGET_MODEL = "ID_EBUDGET_MODEL";

		/// <summary>
		/// Отчеты формы (код без "export") организации за период "ГГГГ-N" (N - номер периода формы), новые первыми
		/// </summary>
		public EbudgetReport GetReportData(EbudgetReportParams reportParams)
		{
			// Period is split at '-': the first part is the year, the second the period number. A
			// missing part throws IndexOutOfRangeException and a non-numeric one FormatException;
			// further parts are ignored.
			var period = reportParams.Period.Split('-');
			var report = new EbudgetReport();
			// The regex strips "export" and an underscore before it, ignoring case: "F12_export"
			// and "F12Export" both become "F12". Rows are ordered by version, then link, both
			// descending.
			var data = DbHelper.Table(DataSource, @"select sf.link as ""LINK_SAVED_FORM"", f.name as ""FORM"", o.name as ""ORGANIZATION"", s.name as ""STATUS"", sf.version as ""VERSION""
from saved_forms sf join forms f on f.link = link_form join organizations o on o.link = link_organization join saved_form_statuses s on s.link = status
where f.code = @p0 and o.code = @p1 and year = @p2 and period_number = @p3 order by 5 desc, 1 desc",
				Regex.Replace(reportParams.Code, "_?export", "", RegexOptions.IgnoreCase), reportParams.OrgCode, int.Parse(period[0]), int.Parse(period[1]));
			data.TableName = "Data";
			report.Data.SafetyAddTable(data);
			// Each entry is a column name and its caption, split at the colon.
			foreach (var column in new[] { "LINK_SAVED_FORM:Отчет", "FORM:Форма", "ORGANIZATION:Организация", "STATUS:Статус", "VERSION:Версия" })
			{
				report.AddColumn(column.Split(':')[0], column.Split(':')[1]);
			}
			return report;
		}

		/// <summary>
		/// Команда под служебным логином: add - логин БД (группа svod_users) и строка users, delete - удаление
		/// </summary>
		public object ProcessUsersCommand(EbudgetUsersParams userParams)
		{
			// ConnectionSettings.FromConfig(null, null) builds the connection from configuration,
			// so these commands do not run on the caller's data source.
			var service = new DataSource { Connection = ConnectionSettings.FromConfig(null, null) };
			// The command match is case-sensitive. An unknown command returns a message without
			// touching the database, and a failing database call throws before any message is
			// returned.
			switch (userParams.Cmd)
			{
				case "add":
					DbHelper.Execute(service, "select svod_user_create(@p0, @p1, @p2, @p3, @p4, @p5, @p6)", userParams.Login, userParams.Password,
						userParams.Note, userParams.Fio, userParams.Post, userParams.Email, userParams.Phone);
					return $"Пользователь {userParams.Login} создан";
				case "delete":
					DbHelper.Execute(service, "select svod_user_delete(@p0)", userParams.Login);
					return $"Пользователь {userParams.Login} удален";
				default:
					return $"Неизвестная команда: {userParams.Cmd}";
			}
		}
	}
}
