using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Allabex.Core.Data;
using Allabex.Core.Security;
using Allabex.Core.Serialization.Json;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.Utils;

namespace Allabex.Svod.DomainModels.Utils
{
	/// <summary>
	/// Статистика использования комплекса
	/// </summary>
	public static class SvodStatistics
	{
		/// <summary>
		/// Отправка статистики сервера (зашифрованный JSON) сервису Statistics по адресу настройки STATISTICS_URL
		/// </summary>
		public static void SendStatistics()
		{
			var url = LoadDataModel2.GetStringOption(null, null, "STATISTICS_URL");
			if (string.IsNullOrEmpty(url)) return;
			var stat = new Dictionary<string, object>(SvodApplication.AdditionalStatistics);
			object appUri;
			stat.TryGetValue("app_uri", out appUri);
			stat["appUri"] = appUri;
			stat["rootNode"] = DbHelper.Scalar(null, "select name from organizations order by link limit 1");
			using (var client = new WebClient())
			{
				client.UploadValues(url, new NameValueCollection { { "data", CryptoManager.Encrypt(JavaScriptConverter.ToJson(stat, null)) } });
			}
		}

		/// <summary>
		/// Сохранение статистики клиента с логином и временем
		/// </summary>
		public static void SaveStatistics(DataSource data, string statdata)
		{
			DbHelper.Execute(data, "insert into client_statistics (data) values (@p0)", statdata);
		}
	}

	/// <summary>
	/// Прием данных HEAT: процедуры, зарегистрированные в таблице heat_procedures
	/// </summary>
	public static class HeatModel
	{
		public static string ExecuteProcedure(DataSource data, string procedureName, string parameters)
		{
			var function = DbHelper.Scalar(data, "select function_name from heat_procedures where name = @p0", procedureName);
			if (function == null) throw new InvalidOperationException(string.Format("процедура {0} не зарегистрирована", procedureName));
			return Convert.ToString(DbHelper.Scalar(data, string.Format("select {0}(@p0)", function), parameters));
		}
	}

	/// <summary>
	/// Пакет обновления форм пользователя
	/// </summary>
	public static class FormPackageModel
	{
		/// <summary>
		/// Формы с версией новее данной: код, наименование, версия
		/// </summary>
		public static XElement GetUserPackage(DataSource data, string version)
		{
			int v;
			if (!int.TryParse(version, out v)) throw new FormatException(string.Format("Неверный номер версии: {0}", version));
			var forms = DbHelper.Table(data, "select code, name, version from forms where version > @p0 order by code", v);
			return new XElement("package", new XAttribute("version", v), forms.Rows.Cast<DataRow>().Select(r =>
				new XElement("form", new XAttribute("code", r[0]), new XAttribute("name", r[1]), new XAttribute("version", r[2]))));
		}
	}

	/// <summary>
	/// Проверка лицензии комплекса: ключа нет, активация не выполняется
	/// </summary>
	public static class LicenseHelper
	{
		/// <summary>
		/// Активация подписью: ключа лицензии нет, подпись не принимается
		/// </summary>
		public static string ActivateSignature(DataSource dataSource, string signature)
		{
			return "Подпись не принята: ключ лицензии отсутствует";
		}

		/// <summary>
		/// Состояние активации комплекса
		/// </summary>
		public static string CheckActivate(DataSource dataSource)
		{
			return SvodApplication.LicenseInfo == null ? "Комплекс не активирован" : "Комплекс активирован";
		}
	}
}
