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
    /// Источники данных комплекса: основная БД (0) и дополнительные из таблицы data_sources
    /// </summary>
    [Serializable]
    public class SvodDataSourcesMap
    {
        /// <summary>
        /// Источники по номерам
        /// </summary>
        public Dictionary<int, DataSource> AllDataSources { get; } = new Dictionary<int, DataSource>();

        /// <summary>
        /// Заполняет карту: основная БД (dataSource, null - ApplicationContext) под номером 0, если withMain,
        /// и дополнительные БД под тем же логином
        /// </summary>
        public void Fill(Allabex.Core.Tasks.TaskState state = null, DataSource dataSource = null, bool withMain = true)
        {
            var main = dataSource ?? ApplicationContext.Current.MainDataSource;
            if (withMain)
            {
                AllDataSources[0] = main;
            }
            foreach (DataRow row in DbHelper.Table(main, "select link, server, database_name from data_sources order by link").Rows)
            {
                var source = (DataSource)main.Clone();
                source.Id = (int)row["link"];
                source.Connection.Server = (string)row["server"];
                source.Connection.DataBase = (string)row["database_name"];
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
