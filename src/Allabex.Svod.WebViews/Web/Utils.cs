using Allabex.Svod.Utils;
using System;
using System.Text.RegularExpressions;

namespace Allabex.Svod.Web.Utils
{
	public static class PerformanceUtils
	{
		/// <summary>
		/// Есть проблемы производительности этой важности (настройка PerformanceIssues: перечень важностей)
		/// </summary>
		public static bool HasPerformanceIssues(Allabex.Core.Performance.PerformanceIssueSeverity severity)
		{
			return (System.Configuration.ConfigurationManager.AppSettings["PerformanceIssues"] ?? string.Empty).Contains(severity.ToString());
		}

		/// <summary>
		/// Глобальные значения Свода для скриптов страницы
		/// </summary>
		public static void SetSvodGlobals(Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptObject globalObject)
		{
			var user = SvodApplication.CurrentUser;
			globalObject.Set("svodUserLink", user == null ? 0 : user.UserLink);
			globalObject.Set("svodIsAdministrator", user != null && user.IsAdministrator);
			globalObject.Set("svodHasNeighbors", SvodApplication.HasNeighbors);
			globalObject.Set("svodClientCalculationsPath", SvodApplication.ClientCalculationsPath);
		}
	}
	public static class PrintUtils
	{
		/// <summary>
		/// Текст без кавычек, обратной косой черты и переводов строк - для значения JSON
		/// </summary>
		public static string RemoveRestrictedJsonChars(string text)
		{
			return Regex.Replace(Regex.Replace(text ?? string.Empty, @"[""\\]", string.Empty), @"\s+", " ").Trim();
		}
	}
}
