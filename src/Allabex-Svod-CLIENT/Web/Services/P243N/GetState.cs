/*
 * Runs a web-service call: it applies the caller's user and password through
 * InitConnectionSettings, clones the application's main data source, switches the clone to DBF
 * licensing, and returns LoadDataModel2's 243N state for the given data string.
 */
namespace Allabex.Svod.Web.Services.P243N {
    using Allabex.Core;
    using Allabex.Core.Data;
    using Allabex.Core.Configuration;

    using Allabex.Svod.DomainModels.Abstract;

    using Allabex.Core.Web.Services;
	using System.Web.Services;	

	[WebService(Namespace = "http://www.allabex.ru/schemas/core")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	
	public class GetState : Handler {
		
		public string Run( string user, string password, string data) {
			
            InitConnectionSettings(user, password);

            var ds = ApplicationContext.Current.MainDataSource.Clone() as DataSource;
            ds.LicensingMode = LicensingMode.Dbf;

            return LoadDataModel2.Get243NState(null, ds, data);
		}
	}
}
