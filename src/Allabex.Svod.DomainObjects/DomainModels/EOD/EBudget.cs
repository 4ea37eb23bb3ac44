using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainModels.EOD.EBudget
{
    public class EbudgetModel : SimpleModelBase
    {
        public const string ID_EBUDGET_MODEL = "ID_EBUDGET_MODEL";
        public Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetReport GetReportData(Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetReportParams reportParams) { return null; }
        public object ProcessUsersCommand(Allabex.Svod.Utils.Structures.EOD.EBudget.EbudgetUsersParams userParams) { return null; }
    }
}
