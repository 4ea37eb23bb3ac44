using System;

namespace Allabex.Core.DomainModels.MailManager
{
    public class MailDbInfoModel : Allabex.Core.DomainModels.Abstract.SimpleModelBase { public __MailDbInfo GetData() { return null; } }
    public class __MailDbInfo { public string Name { get { return null; } } public string ID { get { return null; } } }
}
