using System;
using System.Data;

namespace Allabex.Svod.Utils.Structures.EOD.EBudget
{
    public class EbudgetReport
    {
        public EbudgetReport() { }
        public EbudgetReport(Exception ex) { }
        public DataTable DataTable { get { return null; } }
        public DataTable InfoTable { get { return null; } }
        public DataSet Data { get { return null; } }
        public string ExceptionMessage { get; set; }
        public void AddColumn(string name, string caption) { }
    }
    public class EbudgetReportParams
    {
        public EbudgetReportParams(string orgCode) { }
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
