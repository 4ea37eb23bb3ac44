using System;
using System.Web.UI;

namespace Allabex.Core.Web.Scripts
{
    public class PlatformScriptManager : Control
    {
        public static PlatformScriptManager GetCurrent(Page page) { return null; }
        public void RegisterScriptInclude(string key, string url, int priority) { }
    }
}
