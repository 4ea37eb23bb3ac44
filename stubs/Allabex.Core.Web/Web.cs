// Заглушка платформы Allabex.Core.Web: приложение ASP.NET (события запуска, запроса, входа и пинга сессии) и запуск платформы.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.Identifiers;
using Allabex.Core.Views.Storage;
using Allabex.Core.Views.UI;
using Allabex.Core.Logging;
using Allabex.Core.Security;
using Allabex.Core.Tasks;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Containers;
using Unity;

namespace Allabex.Core.Web
{
	/// <summary>
	/// Приложение платформы: Application_Start настраивает журнал и вызывает OnApplicationStart
	/// </summary>
	public class PlatformGlobal : HttpApplication
	{
		private static readonly IUnityContainer m_container = new UnityContainer();

		protected IUnityContainer UnityContainer
		{
			get { return m_container; }
		}

		protected bool DisableSqliteLogger
		{
			get { return Allabex.Core.Utils.Utils.ConvertToBool(ConfigurationManager.AppSettings["DisableSqliteLogger"]); }
		}

		/// <summary>
		/// Приложение текущего запроса
		/// </summary>
		public static PlatformGlobal Current
		{
			get { return HttpContext.Current == null ? null : HttpContext.Current.ApplicationInstance as PlatformGlobal; }
		}

		protected void Application_Start(object sender, EventArgs e)
		{
			ConfigureLogger();
			Loggers.Main.InfoFormat("Application started");
			OnApplicationStart();
		}

		protected void Application_BeginRequest(object sender, EventArgs e)
		{
			WebApplication.BeginRequest(Context);
			AjaxMethodResult.Reset();
		}

		public virtual void OnApplicationStart()
		{
		}

		/// <summary>
		/// Журнал в файлы каталога данных приложения
		/// </summary>
		public virtual void ConfigureLogger()
		{
			Loggers.ConfigureFileLogger();
		}

		public virtual void OnPingSession()
		{
		}

		/// <summary>
		/// Представления рабочего места по умолчанию: навигатор комплекса
		/// </summary>
		public virtual void OnPopulateDefaultViews(FrameType containerType, DefaultViewType type, ContainerViewInfoList defaultViews)
		{
			if (containerType == FrameType.Main && type == DefaultViewType.Initial && !ApplicationContext.Current.IsAnonymousUser)
			{
				var key = new ViewProfileSettingsKey(new EntityIdentifier("NAVIGATION"), new NavigatorIdentifier(ApplicationContext.Current.ConnectionSettings.ComplexMask, string.Empty), typeof(INavigatorView));
				defaultViews.Add(new ContainerViewInfo(key, false, "Allabex.Core.DomainControllers.Presenters.NavigatorPresenter, Allabex.Core.DomainControllers"));
			}
		}

		public virtual void OnDescribeException(Exception ex)
		{
		}

		public virtual Assembly WebAssembly
		{
			get { return GetType().BaseType.Assembly; }
		}

		public virtual bool OnBeforeLogIn(AuthorizeEventArgs e)
		{
			return true;
		}

		public virtual void OnLoggedIn(AuthorizeEventArgs e, bool needChangePassword)
		{
		}

		public virtual void OnLoggedOut(string userName)
		{
		}
	}

	public interface IHaveToolbar
	{
		NavigationTreeOutcome Toolbar { get; }
	}

	public class WebApplicationContext : ApplicationContext { }

	public static class WebSupport
	{
		/// <summary>
		/// Сборка отрисовщика (настройка RendererAssembly)
		/// </summary>
		public static string RendererAssembly
		{
			get { return ConfigurationManager.AppSettings["RendererAssembly"] ?? "Allabex.Core.WebViews.Sencha5"; }
		}

		public static Renderer Renderer { get; private set; }

		/// <summary>
		/// Запуск платформы: сборка объектов предметной области, задачи сборок, отрисовщик
		/// </summary>
		public static void StartApplication(string domainObjectsAssemblyFile, IUnityContainer container, Assembly[] assemblies)
		{
			var domainObjects = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory, domainObjectsAssemblyFile));
			var all = assemblies.Concat(new[] { domainObjects }).ToList();
			TaskProvider.Tasks.Register(all);
			var rendererType = Assembly.Load(RendererAssembly).GetTypes().First(t => typeof(Renderer).IsAssignableFrom(t) && !t.IsAbstract);
			Renderer = (Renderer)Activator.CreateInstance(rendererType);
			container.RegisterInstance(Renderer);
		}
	}

	public static class ApplicationState
	{
		public static DateTime StartTime { get; set; }
	}

	public enum WebAuthorizationPolicy { Normal, Anonymous }
}
