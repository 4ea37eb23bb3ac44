using System.Web.Services;

using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Collections;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.Utils;
using Allabex.Svod.EOD.Models.Utils;
using Allabex.Core.Web.Utils;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис для 1С
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Reports1C : Handler
    {
        /// <summary>
        /// Метод загрузки отчета и его обработки из 1С
        ///     user - пользователь
        ///     password - пароль
        ///     data - форма отчетности
        ///     checkks - проверять контрольные соотношения
        ///     newVersion - участвует старт новой версии
        ///     readyStatus - принять
        ///     inn - ИНН учреждения
        ///     oktmo - ОКТМО учреждения
        /// </summary>
        public string Run(string user, string password, string data, bool checkks, int newVersion, bool readyStatus, string inn, string oktmo, bool calc,
            string signature, bool checkActivate)
        {

            InitConnectionSettings(user, password);
            // Works on a copy so the user-audit licensing mode stays off the main data source.
            var svoddata = (DataSource)ApplicationContext.Current.MainDataSource.Clone();
            svoddata.LicensingMode = LicensingMode.UserAudit;

            string error;
            // Same order as in Import: credentials, then signature activation, then the activation
            // check, and only then the import.
            if (!EodHelper.CheckUserLink(svoddata, out error)) return error ?? "Не удалось распознать указанную комбинацию имени пользователя и пароля";
            if (!string.IsNullOrEmpty(signature))
                return LicenseHelper.ActivateSignature(svoddata, signature);
            if (checkActivate)
                return LicenseHelper.CheckActivate(svoddata);
            // The signature here is always null or empty, since a non-empty one returned above.
            // Empty strings and null fill the remaining import arguments.
            return ImportHelper.ImportAndGetProtocol(svoddata, data, inn, oktmo, signature, checkks, newVersion, readyStatus, calc, WebPathHelper.ImportTempPath, "", "", "", null).Protocol.ToString();
        }

    }
}
