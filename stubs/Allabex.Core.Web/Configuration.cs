// Заглушка платформы Allabex.Core.Configuration: раздел <platform> web.config.
using System.Configuration;

namespace Allabex.Core.Configuration
{
	/// <summary>
	/// Настройки из раздела конфигурации; Create читает раздел с именем "platform"
	/// </summary>
	public class CustomSettings<TSettings, TSection> where TSection : ConfigurationSection, new()
	{
		private static TSection m_config;

		public static void Create()
		{
			m_config = (TSection)ConfigurationManager.GetSection("platform") ?? new TSection();
		}

		public static TSection Config
		{
			get
			{
				if (m_config == null)
				{
					Create();
				}
				return m_config;
			}
		}
	}

	public class SystemSettings : CustomSettings<SystemSettings, PlatformConfigSection> { }

	public enum AuthorizationType { Forms, Windows, Certificate, Mixed, Esia }

	public class PlatformConfigSection : ConfigurationSection
	{
		[ConfigurationProperty("authorizationType", DefaultValue = AuthorizationType.Forms)]
		public AuthorizationType AuthorizationType
		{
			get { return (AuthorizationType)this["authorizationType"]; }
		}

		[ConfigurationProperty("isNavigatorExclusive", DefaultValue = false)]
		public bool IsNavigatorExclusive
		{
			get { return (bool)this["isNavigatorExclusive"]; }
		}

		[ConfigurationProperty("userApplicationName", DefaultValue = "Свод-СМАРТ")]
		public string UserApplicationName
		{
			get { return (string)this["userApplicationName"]; }
		}
	}
}
