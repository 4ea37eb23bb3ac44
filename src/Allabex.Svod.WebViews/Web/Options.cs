using System;
using Allabex.Core.Personalization;

namespace Allabex.Svod.Web.Options
{
    /// <summary>
    /// Особые веб-настройки пользователя в его профиле
    /// </summary>
    public static class SpecificWebOptions
    {
        public static bool IsExist { get { return ProfileProvider.Current.Profile().ContainsKey("SpecificWebOptions"); } }
        public static void Initialize() { ProfileProvider.Current.Profile()["SpecificWebOptions"] = new object[0]; }
    }
    public static class SvodWebOptions { public static T Get<T>(string name) { return default(T); } }
}
