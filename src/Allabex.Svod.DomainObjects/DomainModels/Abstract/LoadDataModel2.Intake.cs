using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        public static string Get243NState(TaskState state, DataSource dataSource, string data)
        {
            throw new NotImplementedException("S2");
        }
    }
}
