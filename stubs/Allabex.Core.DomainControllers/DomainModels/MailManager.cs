// Заглушка платформы Allabex.Core.DomainModels.MailManager: почтовый менеджер (его БД - из настроек MailDbName и MailDbID).
using System.Configuration;

namespace Allabex.Core.DomainModels.MailManager
{
	public class MailDbInfoModel : Allabex.Core.DomainModels.Abstract.SimpleModelBase
	{
		public new MailDbInfo GetData()
		{
			return new MailDbInfo { Name = ConfigurationManager.AppSettings["MailDbName"], ID = ConfigurationManager.AppSettings["MailDbID"] };
		}
	}

	public class MailDbInfo
	{
		public string Name { get; set; }
		public string ID { get; set; }
	}
}
