// Заглушка платформы Allabex.Core.Performance: счетчики производительности в журнал (настройка PerformanceData).
using System.Configuration;
using Allabex.Core.Logging;

namespace Allabex.Core.Performance
{
	public enum PerformanceIssueSeverity { Warning, Critical }

	public static class PerformanceData
	{
		public static void Initialize()
		{
			Enabled = Utils.Utils.ConvertToBool(ConfigurationManager.AppSettings["PerformanceData"]);
		}

		public static bool Enabled { get; private set; }

		public static void Log(string counter, int value, string category)
		{
			Loggers.Main.InfoFormat("{0}/{1}: {2}", category, counter, value);
		}
	}
}
