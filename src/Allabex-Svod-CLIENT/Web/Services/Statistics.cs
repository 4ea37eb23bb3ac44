/*
 * Receives encrypted usage statistics as JSON. Run decrypts and parses the payload, reads its
 * appUri and rootNode values, then makes sure the WEB_SERVERS_STAT table exists in the main
 * database, and returns null.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.Services;
using Allabex.Core.Web.Services;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Collections;
using Allabex.Core.Data.Client;
using Allabex.Core.Identifiers;
using Allabex.Core.Security;
using Allabex.Core.Serialization.Json.JavaScriptObjects;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Прием статистики об ошибках и использовании системы
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Statistics : Handler
    {
        #region Const
        /// <summary>
        /// Creates WEB_SERVERS_STAT only when no user table of that name exists, so the first call
        /// creates it and later calls leave it unchanged.
        /// </summary>
        private const string CREATE_SCRIPT = @"
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[WEB_SERVERS_STAT]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
    create table WEB_SERVERS_STAT (
        app_uri varchar(250) not null,
        stamp varchar(20) not null,
        is_ssl bit,
        head_org nvarchar(250) not null,
        full_stat varchar(8000) not null
)";
        /// <summary>
        /// Drops WEB_SERVERS_STAT when it exists and does nothing otherwise.
        /// </summary>
        private const string DROP_SCRIPT = @"
IF  EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[dbo].[WEB_SERVERS_STAT]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
	DROP TABLE [dbo].[WEB_SERVERS_STAT]";


        #endregion

        public string Run(string data)
        {
            // The data is decrypted first, and the plain text is then parsed as JSON into an
            // attribute dictionary.
            ObjectAttributeDictionary attributes = DictionaryHelper.DictionaryFromJson(CryptoManager.Decrypt(data));

            var appUri = DictionaryHelper.GetValueOrDefault<JavaScriptString>(attributes, "appUri", null).ToString();
            var rootNode = DictionaryHelper.GetValueOrDefault<JavaScriptString>(attributes, "rootNode", null).ToString();

            // The using blocks dispose of the connection and the command even when the script
            // throws.
            using (DbConnection cn = DataProvider.GetOpenConnection(new CommandArguments(ApplicationContext.Current.MainDataSource)))
            {
                using (DbCommand cm = cn.CreateCommand())
                {
                    cm.CommandType = CommandType.Text;
                    cm.CommandText = CREATE_SCRIPT;
                    cm.ExecuteNonQuery();
                }
            }

            return null;
        }

    }
}
