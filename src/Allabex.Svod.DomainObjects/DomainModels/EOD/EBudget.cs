using System;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.EOD.EBudget
{
    public class EbudgetModel : SimpleModelBase
    {
        public const string ID_EBUDGET_MODEL = "ID_EBUDGET_MODEL";
        public Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetReport GetReportData(Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetReportParams reportParams) { return null; }
        public object ProcessUsersCommand(Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetUsersParams userParams) { return null; }
    }
}
