/*
 * Saves rows of data sent by an Excel client and replies with plain text. The CHR(n) tokens in the
 * incoming string are turned into row breaks or quote characters, and the result is split into
 * rows. The rows are saved through SaveExcelClientData, using the caller's credentials and a
 * cloned main data source with licensing turned off. The reply lists the first-column values of
 * the first output table, one per line. Empty input and exceptions are answered with a message
 * string.
 */
using Allabex.Core.Data;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils.Structures;
using System;
using System.Text;
using System.Web.Services;

namespace Allabex.Svod.Web.Services
{
    [System.Web.Services.WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public class ExcelClient : Core.Web.Services.Handler
    {

        /// <summary>
        /// Сохранение данных из клиента эксель
        /// </summary>
        public string Run(string receivedData, string user, string password)
        {
            var retString = string.Empty;
            if (string.IsNullOrEmpty(receivedData))
                retString = "Нет данных";
            else
            {
                try
                {
                    const string rowSeparator = "\r";
                    // CHR(10) becomes a row break and CHR(13) becomes "\n", which is later
                    // removed. For example, "xCHR(13)CHR(10)y" becomes "x\n\ry", then "x\ry", and
                    // splits into "x" and "y".
                    var dataText = receivedData.Replace("CHR(10)", rowSeparator).Replace("CHR(13)", "\n").Replace("CHR(34)", "\"").Replace("CHR(39)", "'").Replace("\r\n", rowSeparator).Replace("\n", string.Empty);

                    var rows = dataText.Split(Convert.ToChar(rowSeparator));

                    InitConnectionSettings(user, password);
                    // LicensingMode is changed on the clone, not on MainDataSource itself.
                    var dataSource = (DataSource)Core.ApplicationContext.Current.MainDataSource.Clone();
                    dataSource.LicensingMode = LicensingMode.NoLicense;
                    var saveResult = SaveDataModel.SaveExcelClientData(null, dataSource, rows);
                    // With no output tables the reply is an empty string.
                    if (saveResult.OutputDataSet != null && saveResult.OutputDataSet.Tables.Count > 0)
                    {
                        var table = saveResult.OutputDataSet.Tables[0];
                        var strBld = new StringBuilder();
                        foreach (System.Data.DataRow row in table.Rows)
                        {
                            strBld.AppendLine(string.Format("{0}", row[0]));
                        }
                        retString = strBld.ToString();
                    }
                }
                catch (Exception ex)
                {
                    retString = string.Format("Ошибка сохранения данных: {0}", ex.Message);
                }
            }
            return retString;
        }
    }
}
