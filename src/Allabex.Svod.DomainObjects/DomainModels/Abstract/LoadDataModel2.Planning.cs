using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        public static DataSet PlannigTasks(TaskState state, DataSource dataSource)
        {
            throw new NotImplementedException("W21");
        }
    }
}
