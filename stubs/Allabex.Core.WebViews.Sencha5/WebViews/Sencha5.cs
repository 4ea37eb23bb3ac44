using System;

namespace Allabex.Core.WebViews.Sencha5
{
    public static class WebThemesHelper { public static __WebTheme GetCurrentTheme() { return null; } }
    public class __WebTheme { public string Name { get { return null; } } }
}
