using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Meta.HostContainer
{
    public class WebHostContainerStylist : Allabex.Core.Views.Abstract.HostContainer.Style.HostContainerStylist { }
}
