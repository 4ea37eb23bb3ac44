// Заглушка платформы Allabex.Core.Utils: строки, пути и адреса приложения.
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace Allabex.Core.Utils
{
	public static class StringHelper
	{
		/// <summary>
		/// true/1/yes/да - истина, остальное - ложь
		/// </summary>
		public static bool ParseBoolean(string value)
		{
			switch ((value ?? string.Empty).Trim().ToLowerInvariant())
			{
				case "true":
				case "1":
				case "yes":
				case "да":
					return true;
				default:
					return false;
			}
		}

		public static string ConvertToBase64String(string text, Encoding encoding)
		{
			return Convert.ToBase64String(encoding.GetBytes(text));
		}
	}

	public static class Utils
	{
		public static bool ConvertToBool(object value)
		{
			return value != null && value != DBNull.Value && (value is bool ? (bool)value : StringHelper.ParseBoolean(value.ToString()));
		}
	}

	public static class ObjectExtensions
	{
		public static bool IsNullOrDBNullOrEmpty(this object value)
		{
			return value == null || value == DBNull.Value || value.ToString().Length == 0;
		}
	}

	public static class PathHelper
	{
		/// <summary>
		/// Корень приложения (вне сайта - каталог сборок; System.Web здесь не трогается: он переключил бы настройки)
		/// </summary>
		public static string ApplicationPath
		{
			get { return (string)AppDomain.CurrentDomain.GetData(".appPath") ?? AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>
		/// Каталог данных приложения: настройка ApplicationDataPath или App_Data сайта
		/// </summary>
		public static string ApplicationDataPath
		{
			get
			{
				var path = ConfigurationManager.AppSettings["ApplicationDataPath"];
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(ApplicationPath, "App_Data");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class UriHelper
	{
		public static Uri GetApplicationVirtualPath()
		{
			var request = HttpContext.Current.Request;
			return new Uri(request.Url, VirtualPathUtility.AppendTrailingSlash(request.ApplicationPath));
		}

		public static string GetRelativeToHost(string virtualPath)
		{
			return VirtualPathUtility.ToAbsolute(virtualPath, HostingEnvironment.ApplicationVirtualPath ?? "/");
		}
	}
}
