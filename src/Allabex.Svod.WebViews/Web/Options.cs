/*
 * Checks the user's profile entry for specific web options and reads typed settings from the
 * configuration file.
 */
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
		/// <summary>
		/// Storing an empty array is enough to make IsExist true.
		/// </summary>
		public static void Initialize() { ProfileProvider.Current.Profile()["SpecificWebOptions"] = new object[0]; }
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
			// Booleans use the core string parser, other types Convert.ChangeType, which throws on
			// unparsable text; missing or empty settings gave the default above.
			return typeof(T) == typeof(bool) ? (T)(object)Allabex.Core.Utils.StringHelper.ParseBoolean(value) : (T)System.Convert.ChangeType(value, typeof(T));
		}
	}
}
