/*
 * Stores statistics sent by a client under the caller's login, using a clone of the main data
 * source in user-audit licensing mode.
 */
using System.Web.Services;

using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Collections;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.Utils;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис приема статистики
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Update : Handler
    {
        /// <summary>
        /// метод отправки на сайт статистики
        /// user - пользователь
        /// password - пароль
        /// data - статистика
        /// </summary>
        public string Run( string user, string password, string data)
        {

            InitConnectionSettings(user, password);
            var svoddata = (DataSource)ApplicationContext.Current.MainDataSource.Clone();
            svoddata.LicensingMode = LicensingMode.UserAudit;

            // "ok" is returned only when SaveStatistics does not throw; its exceptions are not
            // caught here.
            SvodStatistics.SaveStatistics(data: svoddata, statdata: data);
            return "ok";
        }


    }
}
