using System;

namespace Allabex.Svod.Web.Options
{
    public static class SpecificWebOptions
    {
        public static bool IsExist { get { return false; } }
        public static void Initialize() { }
    }
    public static class SvodWebOptions { public static T Get<T>(string name) { return default(T); } }
}
