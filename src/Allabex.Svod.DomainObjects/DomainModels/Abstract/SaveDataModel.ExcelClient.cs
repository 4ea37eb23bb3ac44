using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class SaveDataModel
    {
        public static Allabex.Svod.Utils.Structures.__ProcedureResult SaveExcelClientData(TaskState state, DataSource dataSource, string[] rows)
        {
            throw new NotImplementedException("S14");
        }
    }
}
