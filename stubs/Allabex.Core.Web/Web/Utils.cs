// Заглушка платформы Allabex.Core.Web.Utils: пути сайта и служебное страниц.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Allabex.Core.Utils;

namespace Allabex.Core.Web.Utils
{
	/// <summary>
	/// Каталоги приложения: временные файлы выгрузки, загрузки и расчетов - в каталоге данных приложения
	/// </summary>
	public static class WebPathHelper
	{
		/// <summary>
		/// Data folder paths are created on each read. Icons map Images file names, without
		/// extension, to full names, and the map is empty when that folder is missing.
		/// </summary>
		private static string DataFolder(string name)
		{
			var path = Path.Combine(PathHelper.ApplicationDataPath, name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static string ClientCalculationsPath
		{
			get { return DataFolder("ClientCalculations"); }
		}

		public static string ExportTempPath
		{
			get { return DataFolder("Export"); }
		}

		public static string ExportOutputRelativePath
		{
			get { return "Export"; }
		}

		public static string ImportTempPath
		{
			get { return DataFolder("Import"); }
		}

		public static string ApplicationPhysicalPath
		{
			get { return PathHelper.ApplicationPath.TrimEnd('/', '\\'); }
		}
	}

	public static class PlatformPageHelper
	{
		/// <summary>
		/// Значки сайта (файлы папки Images) по имени
		/// </summary>
		public static Dictionary<string, object> GetUsedResourceIcons()
		{
			var folder = new DirectoryInfo(Path.Combine(WebPathHelper.ApplicationPhysicalPath, "Images"));
			return folder.Exists ? folder.GetFiles().ToDictionary(f => Path.GetFileNameWithoutExtension(f.Name), f => (object)f.Name) : new Dictionary<string, object>();
		}

		public static void DeclareNoCache(Page page)
		{
			page.Response.Cache.SetCacheability(HttpCacheability.NoCache);
			page.Response.Cache.SetNoStore();
			page.Response.Cache.SetExpires(DateTime.UtcNow.AddYears(-1));
		}
	}
}
