using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainControllers.Presenters.Debugging
{
    public class ModelStorageMonitorPresenter : Allabex.Core.DomainControllers.Abstract.SimplePresenters.PresenterBase { }
}
