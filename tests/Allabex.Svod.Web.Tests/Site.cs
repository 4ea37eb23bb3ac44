using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace Allabex.Svod.Web.Tests
{
	/// <summary>
	/// Запущенный сайт (scripts/start): адрес из SVOD_URL или run/url
	/// </summary>
	public static class Site
	{
		/// <summary>
		/// Shared by every call; a request running longer than 120 s fails with a timeout instead
		/// of blocking the test run.
		/// </summary>
		private static readonly HttpClient m_client = new HttpClient { Timeout = TimeSpan.FromSeconds(120) };

		/// <summary>
		/// Каталог run/ запущенного сайта
		/// </summary>
		public static string RunPath
		{
			get
			{
				var dir = AppDomain.CurrentDomain.BaseDirectory;
				// Climbs from the test binaries until a folder holds run/url. TrimEnd matters: for
				// "/a/b/" GetDirectoryName gives "/a/b", but for "/a/b" it gives "/a".
				while (!File.Exists(Path.Combine(dir, "run", "url")))
				{
					dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				}
				return Path.Combine(dir, "run");
			}
		}

		public static string Url
		{
			// Read on every access, so a restarted site's new address is picked up; Trim drops the
			// trailing newline.
			get { return File.ReadAllText(Path.Combine(RunPath, "url")).Trim(); }
		}

		/// <summary>
		/// POST полей формы на путь сайта; ответ как текст
		/// </summary>
		public static string Post(string path, params string[] nameValues)
		{
			var fields = new List<KeyValuePair<string, string>>();
			// Arguments alternate name, value; an odd count throws on the last name.
			for (var i = 0; i < nameValues.Length; i += 2)
			{
				fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
			}
			// Status code is not checked, so error pages come back as text too.
			return Read(m_client.PostAsync(Url + path, new FormUrlEncodedContent(fields)).Result);
		}

		/// <summary>
		/// POST тела (JSON или XML) на путь сайта
		/// </summary>
		public static string PostBody(string path, string body, string contentType = "application/json")
		{
			return Read(m_client.PostAsync(Url + path, new StringContent(body, Encoding.UTF8, contentType)).Result);
		}

		public static string Get(string path)
		{
			return Read(m_client.GetAsync(Url + path).Result);
		}

		private static string Read(HttpResponseMessage response)
		{
			return response.Content.ReadAsStringAsync().Result;
		}
	}
}
