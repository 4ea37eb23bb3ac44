using System;

namespace Allabex.Svod.Web.Options
{
    public static class SpecificWebOptions
    {
        public static bool IsExist { get { return false; } }
        public static void Initialize() { }
    }
    /// <summary>
    /// Настройки веб-клиента из web.config
    /// </summary>
    public static class SvodWebOptions
    {
        public static T Get<T>(string name)
        {
            var value = System.Configuration.ConfigurationManager.AppSettings[name];
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }
            return typeof(T) == typeof(bool) ? (T)(object)Allabex.Core.Utils.StringHelper.ParseBoolean(value) : (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
