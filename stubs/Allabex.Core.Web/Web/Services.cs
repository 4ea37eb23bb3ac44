// Заглушка платформы Allabex.Core.Web.Services: обработчик сервисов (вызов Run с параметрами запроса).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Logging;
using Allabex.Core.Serialization.Json;
using Allabex.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Allabex.Core.Web.Services
{
	/// <summary>
	/// Сервис: находит открытый метод Run, заполняет его аргументы по именам из запроса и пишет результат
	/// </summary>
	public class Handler : System.Web.Services.WebService, IHttpHandler
	{
		/// <summary>
		/// Handles a service request by reading the whole body into RequestedJSON, rewinding the
		/// input stream, and calling the public instance Run found by reflection. Arguments are
		/// matched by parameter name, ignoring case in a JSON object body, and otherwise taken from
		/// the form and then the query string; value types with no value get their default.
		/// Failures are logged and answered with status 500 and the plain message. Results go out
		/// as XML, as text (with the charset taken from an XML declaration) or as JSON.
		/// HandlerFactory builds the handler from the Class attribute in the .asmx file.
		/// </summary>
		private string m_requestedJson;

		public bool IsReusable
		{
			get { return false; }
		}

		/// <summary>
		/// Логин и пароль пользователя - в соединение сессии; сервер и БД из web.config
		/// </summary>
		protected void InitConnectionSettings(string user, string password)
		{
			ApplicationContext.Current.ConnectionSettings = ConnectionSettings.FromConfig(user ?? string.Empty, password);
			ApplicationContext.Current.UserName = user;
		}

		public virtual JavaScriptConverter[] ReturnValueSerializers
		{
			get { return null; }
		}

		protected virtual string ContentType
		{
			get { return null; }
		}

		/// <summary>
		/// Тело запроса как есть
		/// </summary>
		protected string RequestedJSON
		{
			get { return m_requestedJson; }
		}

		/// <summary>
		/// Сессия сервиса; пустая - сервис задает ее сам
		/// </summary>
		public virtual string SessionID
		{
			get { return "service"; }
		}

		public void ProcessRequest(HttpContext context)
		{
			WebApplication.BeginRequest(context);
			if (!string.IsNullOrEmpty(SessionID))
			{
				// общая сессия сервисов: логин прежнего запроса не переходит в этот
				WebApplication.Current.UserSessionID = SessionID;
				ApplicationContext.Current.ConnectionSettings = null;
			}
			m_requestedJson = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding).ReadToEnd();
			context.Request.InputStream.Position = 0;

			var run = GetType().GetMethod("Run", BindingFlags.Public | BindingFlags.Instance);
			var pi = run.GetParameters();
			var args = new object[pi.Length];
			object result;
			try
			{
				RetreiveParameters(args, pi);
				result = run.Invoke(this, args);
			}
			catch (Exception ex)
			{
				var error = ex is TargetInvocationException ? ex.InnerException : ex;
				Loggers.Main.Error(string.Format("Ошибка сервиса {0}", GetType().Name), error);
				context.Response.StatusCode = 500;
				context.Response.ContentType = "text/plain";
				context.Response.Write(error.Message);
				return;
			}
			WriteResult(context.Response, result);
		}

		/// <summary>
		/// Аргументы по именам параметров: из JSON тела, полей формы или строки запроса
		/// </summary>
		protected virtual void RetreiveParameters(object[] args, ParameterInfo[] pi)
		{
			JObject json = null;
			if (!string.IsNullOrEmpty(m_requestedJson) && m_requestedJson.TrimStart().StartsWith("{"))
			{
				json = JObject.Parse(m_requestedJson);
			}
			var request = Context.Request;
			for (var i = 0; i < pi.Length; i++)
			{
				var type = pi[i].ParameterType;
				JToken token;
				if (json != null && json.TryGetValue(pi[i].Name, StringComparison.OrdinalIgnoreCase, out token))
				{
					args[i] = token.Type == JTokenType.String && type != typeof(string) ? Convert(token.ToString(), type) : token.ToObject(type);
					continue;
				}
				var value = request.Form[pi[i].Name] ?? request.QueryString[pi[i].Name];
				args[i] = value == null ? (type.IsValueType ? Activator.CreateInstance(type) : null) : Convert(value, type);
			}
		}

		private static object Convert(string value, Type type)
		{
			if (type == typeof(string))
			{
				return value;
			}
			if (type == typeof(bool))
			{
				return StringHelper.ParseBoolean(value);
			}
			if (type.IsPrimitive)
			{
				return System.Convert.ChangeType(value, type);
			}
			if (type == typeof(List<int>) && !value.TrimStart().StartsWith("["))
			{
				return value.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
			}
			return JsonConvert.DeserializeObject(value, type);
		}

		private void WriteResult(HttpResponse response, object result)
		{
			var text = result as string;
			var document = result as XmlDocument;
			string contentType;
			if (document != null)
			{
				text = document.OuterXml;
				contentType = "text/xml";
			}
			else if (text != null)
			{
				contentType = "text/plain";
				var declared = Regex.Match(text, "^<\\?xml[^>]*encoding=\"([^\"]+)\"");
				if (declared.Success)
				{
					response.ContentEncoding = Encoding.GetEncoding(declared.Groups[1].Value);
					contentType = "text/xml; charset=" + declared.Groups[1].Value;
				}
			}
			else
			{
				text = JavaScriptConverter.ToJson(result, ReturnValueSerializers);
				contentType = "application/json";
			}
			response.ContentType = ContentType ?? contentType;
			response.Write(text);
		}
	}

	/// <summary>
	/// Фабрика обработчиков .asmx: класс из директивы WebService файла
	/// </summary>
	public class HandlerFactory : IHttpHandlerFactory
	{
		public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
		{
			var directive = Regex.Match(File.ReadAllText(pathTranslated), "Class=\"([^\"]+)\"");
			return (IHttpHandler)Activator.CreateInstance(System.Web.Compilation.BuildManager.GetType(directive.Groups[1].Value, true));
		}

		public void ReleaseHandler(IHttpHandler handler)
		{
		}
	}
}
