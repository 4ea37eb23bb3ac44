// Заглушка платформы Allabex.Core.Web.Views: страницы (рабочее место с Ajax-маршрутом и пингом, вход, умные ссылки).
// Вход - простая заглушка: логин и пароль проверяются открытием соединения с основной БД.
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.UI;
using Allabex.Core.Collections;
using Allabex.Core.Configuration;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Exceptions;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.Security;
using Allabex.Core.Serialization.Json.JavaScriptObjects;
using Allabex.Core.Tracker;
using Allabex.Core.Tree;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.Attributes;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using Allabex.Core.Web.Containers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Allabex.Core.Web.Views
{
	/// <summary>
	/// Страница платформы: POST с ?method=Имя вызывает [AjaxMethod] страницы с аргументами из JSON тела
	/// и отвечает JSON {result, messages}; GET рисует страницу с сообщениями сервера
	/// </summary>
	public class WebViewBase : Page
	{
		/// <summary>
		/// A POST with a method query value is answered in OnPreInit as JSON with the result, the
		/// error and the server messages, and Complete stops further rendering. PingSession goes to
		/// the application; other names must be public AjaxMethod methods, with arguments matched
		/// by name ignoring case. If the response is not completed, OnPreRender adds the KS.Globals
		/// script, the RenderBody output and the Renderer's output, inside the form if there is
		/// one. Workspace redirects anonymous users without a method query to Outcast.aspx.
		/// OutcastView signs in by opening a database connection with the given login and then
		/// issues a new session cookie; ThrowOutView turns query values into an OpenView message.
		/// </summary>
		private WebViewConfig m_config;

		public virtual WebViewConfig Config
		{
			get { return m_config ?? (m_config = new WebViewConfig()); }
		}

		public System.Collections.Generic.List<AjaxServerMessage> Messages
		{
			get { return AjaxMethodResult.Current.Messages; }
		}

		protected virtual void OnGlobalObjectCreated(JavaScriptObject globalObject)
		{
		}

		protected override void OnPreInit(EventArgs e)
		{
			base.OnPreInit(e);
			var method = Request.QueryString["method"];
			if (Request.HttpMethod == "POST" && !string.IsNullOrEmpty(method))
			{
				Response.ContentType = "application/json";
				Response.Write(InvokeAjaxMethod(method, new StreamReader(Request.InputStream).ReadToEnd()));
				Complete();
			}
		}

		private bool m_completed;

		/// <summary>
		/// Ответ готов: страница дальше не рисуется
		/// </summary>
		protected void Complete()
		{
			Context.ApplicationInstance.CompleteRequest();
			m_completed = true;
		}

		/// <summary>
		/// Вызывает Ajax-метод страницы; ошибка описывается приложением (OnDescribeException)
		/// </summary>
		public string InvokeAjaxMethod(string name, string json)
		{
			object result = null;
			string error = null;
			try
			{
				result = name == "PingSession" ? PingSession() : CallAjaxMethod(name, string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json));
			}
			catch (Exception ex)
			{
				var inner = ex is TargetInvocationException ? ex.InnerException : ex;
				error = inner.Message;
				if (PlatformGlobal.Current != null)
				{
					PlatformGlobal.Current.OnDescribeException(inner);
				}
			}
			return JsonConvert.SerializeObject(new { result, error, messages = Messages });
		}

		private object PingSession()
		{
			PlatformGlobal.Current.OnPingSession();
			return null;
		}

		private object CallAjaxMethod(string name, JObject args)
		{
			var method = GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.IsDefined(typeof(AjaxMethodAttribute), true));
			if (method == null)
			{
				throw new MissingMethodException(GetType().Name, name);
			}
			var values = method.GetParameters().Select(p =>
			{
				JToken token;
				return args.TryGetValue(p.Name, StringComparison.OrdinalIgnoreCase, out token) ? token.ToObject(p.ParameterType)
					: p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
			}).ToArray();
			return method.Invoke(method.IsStatic ? null : this, values);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (m_completed)
			{
				return;
			}
			var globals = new JavaScriptObject();
			OnGlobalObjectCreated(globals);
			var html = new StringWriter();
			using (var writer = new HtmlTextWriter(html))
			{
				writer.Write("<script type=\"text/javascript\">window.KS = window.KS || {{}}; KS.Globals = {0};</script>", globals);
				RenderBody(writer);
				if (ViewContainerMixin.Renderer != null)
				{
					ViewContainerMixin.Renderer.Render(writer, this);
				}
			}
			(Form != null ? Form.Controls : Controls).Add(new LiteralControl(html.ToString()));
		}

		/// <summary>
		/// Тело страницы до сообщений сервера
		/// </summary>
		protected virtual void RenderBody(HtmlTextWriter writer)
		{
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!m_completed)
			{
				base.Render(writer);
			}
		}
	}

	public class WebViewConfig
	{
		public bool PreventLoadRenderer { get; set; }
	}

	public class OutcomeInfo
	{
		public DataSource DataSource { get; set; }
	}

	/// <summary>
	/// Рабочее место: без входа - на страницу входа; панель инструментов приложения и представления по умолчанию
	/// </summary>
	public class Workspace : WebViewBase
	{
		/// <summary>
		/// Выход пользователя с сообщением
		/// </summary>
		public static void Logout(string message)
		{
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.Logout, null, null, message);
			OutcastView.SignOut();
		}

		public OutcomeInfo OutcomeInfo
		{
			get { return new OutcomeInfo { DataSource = ApplicationContext.Current.MainDataSource }; }
		}

		protected virtual object OnDebugEvent(string eventId)
		{
			return null;
		}

		[AjaxMethod]
		public void About()
		{
			ChooseBox.Show(SystemSettings.Config.UserApplicationName + " " + ApplicationContext.Current.ApplicationVersion, "О программе", ChooseBoxButtons.OK, ChooseIcons.Info);
		}

		/// <summary>
		/// Справка: открывает раздел (help, setupClient, setupServer)
		/// </summary>
		[AjaxMethod]
		public void Help(string topic)
		{
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, "HelpView", topic);
		}

		[AjaxMethod]
		public void SetTheme(string name)
		{
			ApplicationContext.Current.UserSession["WebTheme"] = name;
			ApplicationContext.Current.UserSession["MainToolbar"] = null;
		}

		/// <summary>
		/// Смена пароля логина пользователя (PostgreSQL)
		/// </summary>
		[AjaxMethod]
		public void ChangePassword(string password)
		{
			var settings = ApplicationContext.Current.ConnectionSettings;
			using (var connection = DataProvider.GetOpenConnection(new CommandArguments(new DataSource { Connection = settings })))
			using (var command = connection.CreateCommand())
			{
				command.CommandText = string.Format("alter role current_user password '{0}'", password.Replace("'", "''"));
				command.ExecuteNonQuery();
			}
			settings.Password = password;
			ChooseBox.Show("Пароль изменен");
		}

		/// <summary>
		/// Сообщение об ошибке в трекер ошибок платформы
		/// </summary>
		public virtual string ReportIssue(BundledIssue issue)
		{
			return IssueTracker.Current.ReportIssue(issue);
		}

		protected override void OnInit(EventArgs e)
		{
			if (ApplicationContext.Current.IsAnonymousUser && Request.QueryString["method"] == null)
			{
				Response.Redirect("Outcast.aspx", false);
				Complete();
			}
			base.OnInit(e);
		}

		protected override void RenderBody(HtmlTextWriter writer)
		{
			var toolbar = PlatformGlobal.Current as IHaveToolbar;
			if (toolbar != null)
			{
				writer.Write("<div id=\"toolbar\">");
				RenderNodes(writer, toolbar.Toolbar.Tree);
				writer.Write("</div>");
			}
			var views = new ContainerViewInfoList();
			PlatformGlobal.Current.OnPopulateDefaultViews(FrameType.Main, DefaultViewType.Initial, views);
			PlatformGlobal.Current.OnPopulateDefaultViews(FrameType.Web, DefaultViewType.Initial, views);
			PlatformGlobal.Current.OnPopulateDefaultViews(FrameType.Frameset, DefaultViewType.Additional, views);
			foreach (var view in views.Where(v => v != null))
			{
				Type.GetType("Allabex.Core.DomainControllers.Abstract.SimplePresenters.DomainProvider, Allabex.Core.DomainControllers", true)
					.GetMethod("OpenDefaultView").Invoke(null, new object[] { view });
			}
		}

		private static void RenderNodes(HtmlTextWriter writer, NodeTree<INavigationItem> tree)
		{
			writer.Write("<ul>");
			foreach (var child in tree.Children)
			{
				var node = (ToolbarNode)child.Value;
				writer.Write(node.NodeStyle == UINodeStyle.Splitter ? "<li>—</li>"
					: string.Format("<li id=\"{0}\"><a href=\"{1}\">{2}</a>", node.Code, HttpUtility.HtmlAttributeEncode(node.PluginNameWeb ?? "#"), HttpUtility.HtmlEncode(node.Name)));
				if (child.Children.Count > 0)
				{
					RenderNodes(writer, child);
				}
			}
			writer.Write("</ul>");
		}
	}

	/// <summary>
	/// Страница входа: POST login/password; ?logout=1 - выход
	/// </summary>
	public class OutcastView : WebViewBase
	{
		private string m_error;

		/// <summary>
		/// Вход: соединение с основной БД под логином; затем события приложения OnBeforeLogIn и OnLoggedIn
		/// </summary>
		public static void SignIn(HttpContext context, string login, string password)
		{
			var args = new AuthorizeEventArgs(login, password);
			var global = PlatformGlobal.Current;
			if (global != null && !global.OnBeforeLogIn(args))
			{
				throw new AuthorizationException("Вход запрещен");
			}
			var settings = ConnectionSettings.FromConfig(args.UserName, args.Password);
			settings.DataBase = args.DataBase ?? settings.DataBase;
			try
			{
				DataProvider.GetOpenConnection(new CommandArguments(new DataSource { Connection = settings })).Dispose();
			}
			catch (Exception)
			{
				throw new AuthorizationException("Не удалось распознать указанную комбинацию имени пользователя и пароля");
			}
			WebApplication.Current.UserSessionID = Guid.NewGuid().ToString("N");
			context.Response.Cookies.Add(new HttpCookie(WebApplication.SessionCookie, WebApplication.Current.UserSessionID) { HttpOnly = true });
			ApplicationContext.Current.ConnectionSettings = settings;
			ApplicationContext.Current.UserName = login;
			try
			{
				if (global != null)
				{
					global.OnLoggedIn(args, false);
				}
			}
			catch (Exception)
			{
				SignOut();
				throw;
			}
		}

		/// <summary>
		/// Выход: событие OnLoggedOut и конец сессии
		/// </summary>
		public static void SignOut()
		{
			var userName = ApplicationContext.Current.UserName;
			if (userName != null && PlatformGlobal.Current != null)
			{
				PlatformGlobal.Current.OnLoggedOut(userName);
			}
			SessionStore.Remove(WebApplication.Current.UserSessionID ?? "anonymous");
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Request.QueryString["logout"] != null)
			{
				SignOut();
			}
			else if (Request.HttpMethod == "POST" && Request.Form["login"] != null)
			{
				try
				{
					SignIn(Context, Request.Form["login"], Request.Form["password"]);
					Response.Redirect("Workspace.aspx", false);
				}
				catch (Exception ex)
				{
					m_error = ex is TargetInvocationException ? ex.InnerException.Message : ex.Message;
				}
			}
		}

		protected override void RenderBody(HtmlTextWriter writer)
		{
			writer.Write("<div id=\"signin\"><div class=\"error\">{0}</div>"
				+ "<input name=\"login\" placeholder=\"Пользователь\"/><input name=\"password\" type=\"password\" placeholder=\"Пароль\"/>"
				+ "<button type=\"submit\">Войти</button></div>", HttpUtility.HtmlEncode(m_error));
		}
	}

	/// <summary>
	/// Умная ссылка: атрибуты из строки запроса, ProcessSmartLink дает представление и его параметры
	/// </summary>
	public class ThrowOutView : WebViewBase
	{
		protected virtual StringDictionary ProcessSmartLink(ObjectAttributeDictionary srcDict)
		{
			return new StringDictionary();
		}

		protected override void RenderBody(HtmlTextWriter writer)
		{
			var attributes = new ObjectAttributeDictionary();
			foreach (string key in Request.QueryString.AllKeys.Where(k => k != null))
			{
				attributes[key] = Request.QueryString[key];
			}
			var result = ProcessSmartLink(attributes);
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, result["view"],
				result.Keys.Cast<string>().Where(k => k != "view").Select(k => k + "=" + result[k]).Cast<object>().ToArray());
		}
	}
}
