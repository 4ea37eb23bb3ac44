/*
 * Imports report data sent with user credentials and returns the import protocol as text, with
 * responses marked as text/html. A cloned main data source with licensing turned off is passed to
 * ImportHelper.
 */
using Allabex.Core.Collections;
using Allabex.Core.Data;
using Allabex.Core.Web.Services;
using Allabex.Svod.EOD.Models.Utils;
using System.Collections.Generic;
using System.Web.Services;

namespace Allabex.Svod.Web.Services
{

    [System.Web.Services.WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public class Reports : Handler
    {
        protected override string ContentType
        {
            get { return "text/html"; }
        }

        public string Run(string user, string password, string data, bool checkks, List<SerializableDictionary<string>> signdata, int newVersion, bool readyStatus)
        {
            InitConnectionSettings(user, password);

            var dataSource = (DataSource)Core.ApplicationContext.Current.MainDataSource.Clone();
            dataSource.LicensingMode = LicensingMode.NoLicense;
            // Exceptions from the import are not caught here. The last two arguments are fixed as
            // false and an empty string, and temporary files go under ImportTempPath.
            return ImportHelper.ImportAndGetProtocol(dataSource, data, checkks, signdata, newVersion, readyStatus, false, Core.Web.Utils.WebPathHelper.ImportTempPath, "").Protocol.ToString();
        }
    }
}
