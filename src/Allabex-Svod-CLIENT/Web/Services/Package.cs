/*
 * Returns the update package for a user who authenticates with a login and password; the data
 * argument carries the version.
 */
using System.Web;
using System.Web.Services;

using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.Collections;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.Utils;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Сервис для скачивания обновлений
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Package : Handler
    {
        public string  Run(string user, string password, string data)
        {
            InitConnectionSettings(user, password);
            // The licensing mode is set on a clone of the main data source, not on the original.
            var pkgdata = (DataSource)ApplicationContext.Current.MainDataSource.Clone();
            pkgdata.LicensingMode = LicensingMode.UserAudit;

            // The package result is converted to a string for the reply.
            return FormPackageModel.GetUserPackage(data: pkgdata, version: data).ToString();
        }

    }
}
