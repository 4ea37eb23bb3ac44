/*
 * Accepts a snapshot of a client Excel sheet as one string, turns its CHR(n) placeholders back
 * into characters, splits it into rows and hands them to SaveDataModel under the caller's
 * credentials. The first column of the first result table becomes the reply, one value per line.
 * Failures come back as reply text instead of being thrown.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Services;

using Allabex.Core;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Core.Data;
using System.Data;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис, принимающий сведения с клаиентского листа Excel
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ExcelClient2 : Handler
    {
        /// <summary>
        /// Метод загрузки данных из клиентского листа Excel
        /// </summary>
        /// <param name="receivedData">Снимок клиентского листа, разбитый по строкам. В некоторых строках - вместо символов табуляции. </param>
        /// <param name="user">пользователь</param>
        /// <param name="password">пароль</param>
        /// <param name="dbServer">имя сервера</param>
        /// <param name="dbName">имя источника данных</param>
        /// <returns></returns>
        public string Run(string receivedData, string user, string password, string dbServer, string dbName)
        {
            string responce = string.Empty;
            if (string.IsNullOrEmpty(receivedData))
            {
                // Null or empty input skips the database entirely and yields this fixed message.
                responce = "Нет данных";
            }
            else
            {
                try
                {
                    // The order of steps matters: placeholders are expanded first, then each
                    // "\r\n" pair collapses to "\r", leftover "\n" characters are dropped and the
                    // text is split on "\r". Example: "aCHR(10)CHR(13)b" becomes "a\r\nb", then
                    // "a\rb", giving rows "a" and "b"; a lone CHR(13) is removed altogether.
                    string[] recDataArray = receivedData.Replace("CHR(10)", "\r")
                                                        .Replace("CHR(13)", "\n")
                                                        .Replace("CHR(34)", "\"")
                                                        .Replace("CHR(39)", "'")
                                                        .Replace("CHR(92)", "\\")
                                                        .Replace("\r\n", "\r")
                                                        .Replace("\n", string.Empty)
                                                        .Split('\r');

                    // The user name and connection settings are written to the shared
                    // ApplicationContext so they are already in place when SaveExcelClientData
                    // runs.
                    ApplicationContext.Current.UserName = user;
                    if (!string.IsNullOrEmpty(dbServer))
                    {
                        // Server names arrive with backslashes encoded as CHR(92), as in an
                        // instance name, and are decoded the same way as the data.
                        dbServer = dbServer.Replace("CHR(92)", "\\");
                    }
                    var connectionSettings = new ConnectionSettings
                                                          {
                                                              UserName = user,
                                                              Password = password,
                                                              DataBase = dbName,
                                                              Server = dbServer
                                                          };

                    ApplicationContext.Current.ConnectionSettings = connectionSettings;
                    var data = SaveDataModel.SaveExcelClientData(null, null, recDataArray);
                    // When no table comes back, the reply stays an empty string.
                    if (data.OutputDataSet != null && data.OutputDataSet.Tables.Count > 0)
                    {
                        DataTable dataTable = data.OutputDataSet.Tables[0];
                        StringBuilder strB = new StringBuilder();
                        foreach (DataRow row in dataTable.Rows)
                        {
                            strB.AppendLine(string.Format("{0}", row[0]));
                        }
                        responce = strB.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // Only the exception message is returned, prefixed with the service name.
                    responce = string.Format("ExcelClient2 error: {0}", ex.Message);
                }
            }
            return responce;
        }
    }
}
