using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.WebViews.Sencha5
{
    public static class WebThemesHelper { public static __WebTheme GetCurrentTheme() { return null; } }
    public class __WebTheme { public string Name { get { return null; } } }
}
