using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class SaveDataModel
    {
        public static void SaveException(TaskState state, DataSource dataSource, string subject, string description)
        {
            throw new NotImplementedException("W1");
        }
    }
}
