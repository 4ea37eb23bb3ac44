using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        public static string UserScheduleCheck()
        {
            throw new NotImplementedException("G3");
        }

        public static string ForcedLogoutCheck(TaskState state, DataSource dataSource, string login)
        {
            throw new NotImplementedException("G3");
        }

        public static DataSet CheckReportsOnStart(TaskState state, DataSource dataSource)
        {
            throw new NotImplementedException("G3");
        }

        public static DataSet GetDictAttributes(TaskState state, DataSource dataSource)
        {
            throw new NotImplementedException("G3");
        }

        public static DataSet GetDictSavedFormStatuses(TaskState state, DataSource dataSource)
        {
            throw new NotImplementedException("G3");
        }

        public static int GetPlanningStatus(TaskState state, DataSource dataSource)
        {
            throw new NotImplementedException("G3");
        }

        public static int GetDocumentsForCheckCount()
        {
            throw new NotImplementedException("G3");
        }
    }
}
