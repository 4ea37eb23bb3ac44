/*
 * Carries budget report data: a data set with optional Data and Info tables, column captions and
 * an error text, plus holders for report and user-command parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Svod.Utils.Structures.EOD.EBudget
{
	/// <summary>
	/// Отчет для ВИП.Бюджет: таблицы Data и Info, столбцы (имя - заголовок), ошибка
	/// </summary>
	public class EbudgetReport
	{
		public EbudgetReport() { }
		/// <summary>
		/// Keeps only the exception's message; no tables are created.
		/// </summary>
		public EbudgetReport(Exception ex) { ExceptionMessage = ex.Message; }
		public DataSet Data { get; } = new DataSet();
		/// <summary>
		/// Null until a table named Data is added to the set.
		/// </summary>
		public DataTable DataTable => Data.Tables["Data"];
		public DataTable InfoTable => Data.Tables["Info"];
		public Dictionary<string, string> Columns { get; } = new Dictionary<string, string>();
		public string ExceptionMessage { get; set; }
		/// <summary>
		/// A repeated name overwrites its caption instead of adding a column.
		/// </summary>
		public void AddColumn(string name, string caption) { Columns[name] = caption; }
	}
	public class EbudgetReportParams
	{
		/// <summary>
		/// The organization code is fixed here; other fields are set later.
		/// </summary>
		public EbudgetReportParams(string orgCode) { OrgCode = orgCode; }
		public string OrgCode { get; }
		public string Code { get; set; }
		public string Info { get; set; }
		public string Period { get; set; }
	}
	public class EbudgetUsersParams
	{
		public string Cmd { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string Note { get; set; }
		public string Fio { get; set; }
		public string Post { get; set; }
		public string Email { get; set; }
		public string Phone { get; set; }
	}
}
