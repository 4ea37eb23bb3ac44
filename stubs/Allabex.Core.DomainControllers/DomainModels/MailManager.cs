using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainModels.MailManager
{
    public class MailDbInfoModel : Allabex.Core.DomainModels.Abstract.SimpleModelBase { public __MailDbInfo GetData() { return null; } }
    public class __MailDbInfo { public string Name { get { return null; } } public string ID { get { return null; } } }
}
