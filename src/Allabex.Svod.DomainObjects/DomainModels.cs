using System;
using System.Collections.Generic;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels
{
    [Serializable]
    public class SvodDataSourcesMap
    {
        public void Fill(Allabex.Core.Tasks.TaskState state = null, DataSource dataSource = null, bool flag = false)
        {
            AllDataSources[0] = dataSource ?? Allabex.Core.ApplicationContext.Current.MainDataSource;
        }

        public Dictionary<int, DataSource> AllDataSources { get; } = new Dictionary<int, DataSource>();
    }
    public class SvodAuthenticationModel : SimpleModelBase
    {
        public static void SetUserOptions() { }
        public static void TrySubstituteDatabase(Allabex.Core.Security.AuthorizeEventArgs e) { }
        public void Login() { }
        public void Logout() { }
    }
}
