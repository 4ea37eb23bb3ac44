using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels
{
    /// <summary>
    /// Источники данных: основная БД (0) и БД таблицы data_sources под тем же логином
    /// </summary>
    [Serializable]
    public class SvodDataSourcesMap
    {
        public Dictionary<int, DataSource> AllDataSources { get; } = new Dictionary<int, DataSource>();

        public void Fill(Allabex.Core.Tasks.TaskState state = null, DataSource dataSource = null, bool withMain = true)
        {
            var main = dataSource ?? ApplicationContext.Current.MainDataSource;
            if (withMain)
            {
                AllDataSources[0] = main;
            }
            foreach (DataRow row in DbHelper.Table(main, "select link, server, database_name from data_sources").Rows)
            {
                var source = (DataSource)main.Clone();
                source.Id = (int)row[0];
                source.Connection.Server = (string)row[1];
                source.Connection.DataBase = (string)row[2];
                AllDataSources[source.Id] = source;
            }
        }
    }
    public class SvodAuthenticationModel : SimpleModelBase
    {
        public static void SetUserOptions() { }
        public static void TrySubstituteDatabase(Allabex.Core.Security.AuthorizeEventArgs e) { }
        public void Login() { }
        public void Logout() { }
    }
}
