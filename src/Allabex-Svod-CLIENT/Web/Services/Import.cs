/*
 * Accepts a reporting form from ВИП.Свод clients under the caller's credentials. After the user
 * check, each call does exactly one of three things, in this order: activate a signature, check
 * activation, or import the form and return its protocol.
 */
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
    /// Сервис приема данных ВИП.Свода
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Import : Handler
    {
        /// <summary>
        /// Метод загрузки отчета и его обработки
        ///     user - пользователь
        ///     password - пароль
        ///     data - форма отчетности
        ///     signature - ЭЦП от формы
        /// </summary>
        public string Run(string user, string password, string data, string signature, bool checkActivate, SerializableDictionary<string> srcDescription, SerializableDictionary<string> reportActions)
        {

            // Connection settings are built from the credentials before the main data source is
            // cloned.
            InitConnectionSettings(user, password);
            var svoddata = (DataSource)ApplicationContext.Current.MainDataSource.Clone();
            svoddata.LicensingMode = LicensingMode.UserAudit;

            string error;
            // A non-null error from the check is returned as it is; otherwise the generic
            // credentials message is returned.
            if (!EodHelper.CheckUserLink(svoddata, out error)) return error ?? "Не удалось распознать указанную комбинацию имени пользователя и пароля";
            // A non-empty signature means activation only, so no import happens on that call.
            if (!string.IsNullOrEmpty(signature))
                return LicenseHelper.ActivateSignature(svoddata, signature);
            if (checkActivate)
                return LicenseHelper.CheckActivate(svoddata);
            // At this point the signature is null or empty, because a non-empty one has already
            // returned above.
            return ImportHelper.ImportAndGetProtocol(svoddata, data, signature, WebPathHelper.ImportTempPath, srcDescription, reportActions).Protocol.ToString();
        }

    }
}
