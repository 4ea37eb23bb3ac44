using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class SaveDataModel
    {
        public static void SaveReportNote(TaskState state, DataSource dataSource, int savedFormLink, int noteType, string note)
        {
            throw new NotImplementedException("G3");
        }
    }
}
