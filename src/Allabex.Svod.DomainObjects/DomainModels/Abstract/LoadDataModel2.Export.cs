using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        public static DataTable GetLsfForExport(TaskState state, DataSource dataSource, string xml)
        {
            throw new NotImplementedException("S18");
        }
    }
}
