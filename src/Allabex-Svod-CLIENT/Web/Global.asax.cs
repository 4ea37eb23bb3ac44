/*
 * Hooks the Svod web client into the platform's application lifecycle. Startup registers storage,
 * database, crypto and rendering services, and passes the web layer the list of assemblies it
 * should use. The logging, login, logout and exception events then add Svod-specific steps. Each
 * session ping runs a chain of periodic checks: global news, work schedule, forced logout,
 * operative news, reports, documents for check, planning tasks and the support button. Each check
 * keeps its own timing as a timestamp in the user session store. Default views, the main toolbar
 * and the login-time license and user checks are built from the current user, from AppSettings
 * flags read once into static fields, and from options loaded from the database. Static state is
 * shared by every session in the process, while session-store entries belong to one user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Configuration;
using Allabex.Core;
using Allabex.Core.Configuration;
using Allabex.Core.Identifiers;
using Allabex.Core.Tracker;
using Allabex.Core.Tree;
using Allabex.Core.Reflection;
using Allabex.Core.Views.Abstract.Frame;
using Allabex.Core.Views.Abstract.HostContainer.Style;
using Allabex.Core.Views.Storage;
using Allabex.Core.WebViews.Sencha5;
using Allabex.Core.Exceptions;
using Allabex.Svod.DomainPresenters.Presenters;
using Allabex.Svod.DomainPresenters.Presenters.News;
using Allabex.Svod.DomainPresenters.Presenters.Planner;
using Allabex.Svod.DomainPresenters.Tasks;
using Allabex.Svod.Utils;
using Allabex.Svod.Utils.Enums;
using Allabex.Svod.Utils.Structures.Dictionary.SystemDictions;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Utils.Utils;
using Allabex.Svod.DomainModels;
using Allabex.Svod.DomainModels.News;
using Allabex.Svod.DomainModels.Report.SavedForm;
using Allabex.Svod.DomainModels.Report.ReportCalculations;
using Allabex.Svod.DomainModels.Utils;
using Allabex.Svod.Utils.Html;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.ReportCalculations;
using Allabex.Svod.DomainObjects.ModelIdentifiers.News;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions;
using Allabex.Svod.DomainObjects.MetaData.EOD;
using Allabex.Svod.Views.UI.News;
using Allabex.Svod.Web.Utils;
using Unity;
using Allabex.Svod.Web.Options;
using Allabex.Svod.DomainModels.Options;
using Allabex.Svod.Utils.Constants;
using Allabex.Svod.DomainModels.Storage;
using Allabex.Svod.DomainModels.Abstract;
using SQLite = Allabex.Core.Chips.SQLite;
using Redis = Allabex.Core.Chips.Redis;
using RedisSe = Allabex.Core.Chips.Redis.StackExchange;
using CoreUtils = Allabex.Core.Utils.Utils;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Utils;
using Allabex.Core.Web;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using Allabex.Core.Web.Balancing;
using Allabex.Core.Web.Containers;
using Allabex.Core.Web.Meta.HostContainer;
using Allabex.Core.Web.Utils;
using Allabex.Core.Web.Views;
using Allabex.Core.EOD.Models.DocumentTransformer.TransformTemplate;
using Allabex.Meta.DomainControllers.Models;
using Allabex.Meta.DomainControllers.Presenters.BPMS;
using Allabex.Meta.DomainControllers.Presenters.MailManager;
using Allabex.Meta.Views;
using Allabex.Svod.Views.UI.Planner;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.MailManager;
using Allabex.Core.Data;
using Allabex.Core.Data.Client;
using Allabex.Core.Data.Client.MSSQL;
using Allabex.Core.DomainObjects.Nodes;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.DomainObjects.OutcomeIdentifiers.EOD;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.Performance;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.MailManager;
using Allabex.Core.Logging;
using Allabex.Core.Security;
using Allabex.Core.Collections;
using Allabex.Core.Chips.Oracle;
using Allabex.Core.WinCrypto;
using Allabex.Svod.DomainObjects;
using Allabex.Core.Personalization;
using Allabex.Core.Tasks;

namespace Allabex.Svod.Web
{
	/// <summary>
	/// Acts as the platform global object and supplies the main toolbar through IHaveToolbar. All
	/// of its helpers are static and read the current user from SvodApplication and
	/// ApplicationContext.
	/// </summary>
	public class Global : PlatformGlobal, IHaveToolbar
	{
		/// <summary>
		/// Static, so the 60-second period is shared by all sessions in the process. The global
		/// news refresh is gated on this single tracker, not on a per-user session timestamp.
		/// </summary>
		static readonly PeriodTracker m_trackNewsProcessing = new PeriodTracker(TimeSpan.FromSeconds(60));

		/// <summary>
		/// Reloads the current user's options through the authentication model. A failure is only
		/// logged at info level, the exception itself is discarded, and CurrentUser stays as it
		/// was.
		/// </summary>
		private static void TryRestoreUserOptions()
		{
			try
			{
				SvodAuthenticationModel.SetUserOptions();
			}
			catch (Exception)
			{
				Loggers.Main.InfoFormat("RestoreUserOptions failed");
			}
		}

		/// <summary>
		/// Resolves the current user's link. A positive stored link is returned at once. With no
		/// current user it first tries to restore the options, then returns whatever link the user
		/// now has (possibly zero or negative), or 0 if no user could be restored. Callers treat
		/// any value of 0 or less as not registered.
		/// </summary>
		private static int UserLink
		{
			get
			{
				if (SvodApplication.CurrentUser != null && SvodApplication.CurrentUser.UserLink > 0)
				{
					return SvodApplication.CurrentUser.UserLink;
				}

				if (SvodApplication.CurrentUser == null)
				{
					TryRestoreUserOptions();
				}

				if (SvodApplication.CurrentUser != null)
				{
					return SvodApplication.CurrentUser.UserLink;
				}

				return 0;
			}
		}

		/// <summary>
		/// Throttles a periodic check per session; the last run time is kept in the user session
		/// under sessionId, and interval is in minutes. Example with interval 2: stamp 10:00, a
		/// ping at 10:01 returns false, and a ping at 10:02 returns true and moves the stamp. The
		/// first call in a session, or a stored value that is not a DateTime, returns true. An
		/// interval of 0 or less always returns true.
		/// </summary>
		private static bool IsIntervalElapsed(int interval, string sessionId)
		{
			DateTime now = DateTime.Now;

			ICollectionStore us = ApplicationContext.Current.UserSession;
			if (us.Contains(sessionId) && us[sessionId] is DateTime)
			{
				DateTime lastCheck = (DateTime)us[sessionId];
				if (now.Subtract(lastCheck) < TimeSpan.FromMinutes(interval)) return false;
			}
			// The stamp is written before the caller does its work, so a check that then fails is
			// not retried until the next interval has passed.
			us[sessionId] = now;
			return true;
		}

		/// <summary>
		/// Обработчик события запуска приложения, анализируется файл global.asax
		/// </summary>
		public override void OnApplicationStart()
		{
			// Storage chips are registered first. The UseOldRedisClient AppSettings flag picks
			// either the older Redis client or the StackExchange-based one, and only one of the
			// two is registered.
			SQLite.Sqlite.Register();
			if (UseOldRedisClient)
			{
				Redis.Redis.Register();
			}
			else
			{
				RedisSe.RedisSe.Register();
			}
			// Created before base.OnApplicationStart so that base startup and the code below find
			// ApplicationContext.Current and the platform settings already in place; the settings
			// are read further down for the authorization type.
			ApplicationContext.Current = new WebApplicationContext();
			CustomSettings<SystemSettings, PlatformConfigSection>.Create();
			base.OnApplicationStart();

			// Performance data is initialised after base startup; when it is enabled, the current
			// logged-user count is recorded once under "Users".
			PerformanceData.Initialize();
			if (PerformanceData.Enabled)
			{
				PerformanceData.Log("Users", WebApplication.LoggedUsersCount, "Login");
			}

			// From here on, issues for the whole process are tracked through the SQLite issue
			// tracker.
			IssueTracker.Current = new SQLite.SqliteIssueTracker();

			// Any failure in the registration below is logged and rethrown, so the error reaches
			// the host instead of being swallowed.
			try
			{
				Assembly svodPresenterAssembly = typeof(BaseSvodSimplePresenter<,>).Assembly;
				Assembly svodModelAssembly = typeof(ReportModel).Assembly;
				Assembly controllersAssembly = typeof(BPMSPresenter).Assembly;

				// The assemblies handed to WebSupport.StartApplication, mixing names loaded at run
				// time (one taken from WebSupport.RendererAssembly) with assemblies found through
				// known types. A name that cannot be loaded throws here and ends startup through
				// the catch.
				Assembly[] svodRegisteredAssemblies =
				{
					Assembly.Load("Allabex.Core.Web"),
					Assembly.Load(WebSupport.RendererAssembly),
					Assembly.Load("Allabex.Svod.WebViews"),
					Assembly.Load("Allabex.Core.DomainControllers"),
					svodPresenterAssembly,
					svodModelAssembly,
					controllersAssembly,
					Assembly.GetExecutingAssembly(),
					Assembly.Load("Allabex.Core.Views"), 
					Assembly.Load("Allabex.Core.Resources"),
					Assembly.Load("Allabex.Svod.Views")
				};

				// Registered in the Unity container before StartApplication receives that
				// container.
				UnityContainer.RegisterType<IDocumentEditSchemaModelExtender, DocumentEditSchemaModelExtender>();

				// Four database access classes are registered, the first two with true and the
				// last two with false.
				DataProvider.RegisterDbAccess<SqlAccess>(true);
				DataProvider.RegisterDbAccess<SvodPostgreSQLAccess>(true);
				DataProvider.RegisterDbAccess<SQLite.SqliteAccess>(false);
				DataProvider.RegisterDbAccess<OracleAccess>(false);

				CryptoProvider.RegisterWinCryptoService<WinCryptoService>();
				CryptoProvider.RegisterCryptoModuleService<CryptoModuleService>();
				HostContainerStylist.Initialize<WebHostContainerStylist>();

				// Starts the web layer with the domain objects DLL, the container and the assembly
				// list; the EOD registration, document type and renderer assignment follow only
				// after it.
				WebSupport.StartApplication("Allabex.Svod.DomainObjects.dll", UnityContainer, svodRegisteredAssemblies);

				EodRegistrationAttribute.Register();
				EODDocumentResolver.SetEODDocumentType(typeof(SvodEODDocument));

				ViewContainerMixin.Renderer = WebSupport.Renderer;

				var neighbors = BalancingCluster.Current.Neighbors;
				if (neighbors != null)
				{
					if (neighbors.Any(n => !string.IsNullOrEmpty(n.ServerUri) && n.ServerUri.IndexOf("localhost", StringComparison.InvariantCultureIgnoreCase) < 0))
					{
						SvodApplication.HasNeighbors = true;
					}
				}

				// Icon names, the Core resources assembly and the client calculations path are
				// published to static application state for use by later requests.
				SvodApplication.ClassifiedIconNames = PlatformPageHelper.GetUsedResourceIcons().Keys.ToList();
				ResourceProvider.AddResourceAssembly(new[] { ReflectionHelper.GetAssembly("Allabex.Core.Resources") });
				SvodApplication.ClientCalculationsPath = WebPathHelper.ClientCalculationsPath;

				// The configured authorization type is compared by its numeric value, and any
				// value above 3 turns on EsiaAuthentificationEnabled for the web application.
				if ((int)CustomSettings<SystemSettings, PlatformConfigSection>.Config.AuthorizationType > 3)
				{
					WebApplication.Current.EsiaAuthentificationEnabled = true;
				}

				ApplicationState.StartTime = DateTime.Now;
				// Replaces the process-wide certificate validation for every outgoing HTTPS call
				// made through ServicePointManager: a server certificate is accepted only when the
				// SSL policy check reports no errors.
				System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };
			}
			catch (Exception ex)
			{
				Loggers.Main.Error("Ошибка при инициализации Global", ex);
				throw;
			}
		}
		
		/// <summary>
		/// Настраиваем логгер на использование определенного соединения
		/// </summary>
		public override void ConfigureLogger()
		{
			// With DisableSqliteLogger set, the base logger setup is used; otherwise NLog is
			// configured to write log records through a SQLite connection.
			if (DisableSqliteLogger)
			{
				base.ConfigureLogger();
				return;
			}

			NLogLogging.NLogDbConfigurator.Configure<System.Data.SQLite.SQLiteConnection>();
		}

		/// <summary>
		/// Обработчик PingSession
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		public override void OnPingSession()
		{
			// The base ping always runs first; the Svod checks are skipped for non-authorized
			// applications, anonymous users and sessions without a positive user link.
			base.OnPingSession();

			if (ApplicationContext.Current.NonAuthorizedApplication || ApplicationContext.Current.IsAnonymousUser || UserLink <= 0)
			{
				return;
			}

			// Общий список новостей обновляется с интервалом 1 минута
			UpdateGlobalNewsList();

			// The schedule check comes first because it may log the user out, and a true result
			// ends the ping so no later check runs for a closed session. Forced logout follows the
			// same rule and is skipped when its interval is 0, since IsIntervalElapsed would
			// otherwise treat every ping as due.
			if (CheckSchedule()) return;

			if (SvodApplication.ForcedLogoutCheckInterval != 0 && ForcedLogoutByTimer()) return;

			// The remaining checks each throttle themselves and send alerts or widget updates back
			// with this ping's response.
			CheckOperativeNews();
			CheckReportsAtStart();
			CheckDocumentsForCheck();
			CheckPlanningTasksByTimer();

			CheckCreateUserContactForm();
		}

		/// <summary>
		/// Событие создания дефолтных видов
		/// </summary>
		/// <param name="containerType">Вид контейнера</param>
		/// <param name="type">Тип вида</param>
		/// <param name="defaultViews">Список дефолтных видов</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "SvodAnalyzer03:AvoidLongMethod")]
		public override void OnPopulateDefaultViews(FrameType containerType, DefaultViewType type, ContainerViewInfoList defaultViews)
		{
			// Svod views are added only after the base defaults, and never for non-authorized or
			// anonymous sessions.
			base.OnPopulateDefaultViews(containerType, type, defaultViews);

			if (ApplicationContext.Current.NonAuthorizedApplication || ApplicationContext.Current.IsAnonymousUser) return;

			// Initial views depend on the frame type; for any other view type only the frameset
			// gets the not-created reports and planning task lists.
			if (type == DefaultViewType.Initial)
			{
				switch (containerType)
				{
					case FrameType.Main:
						// Mail and BPMS panes depend on the UseMessageManager and UseBPMSTree
						// flags, each read once per process.
						if (UseMessageManager)
						{
							var mailPane = new ViewStorageKey(new EntityIdentifier("MAIL_GROUP"), null, typeof(IMailGroupView));
							defaultViews.Add(new ContainerViewInfo(mailPane, true, typeof(MailGroupPresenter).AssemblyQualifiedName));
						}

						if (UseBPMSTree)
						{
							var bpmsTreePane = new ViewStorageKey(new EntityIdentifier("BPMS_TREE"), null, typeof(IBPMSTreeView));
							defaultViews.Add(new ContainerViewInfo(bpmsTreePane, true, typeof(BPMSTreePresenter).AssemblyQualifiedName));
						}
						
						// The key must match the navigator view already in the list. It uses the
						// connection's complex mask and, only when the navigator is configured as
						// exclusive, the user name (otherwise an empty string). When the view is
						// found, its identifier is told not to load extra data.
						var navigatorKey = new ViewStorageKey(new EntityIdentifier("NAVIGATION"), new NavigatorIdentifier(ApplicationContext.Current.ConnectionSettings.ComplexMask, CustomSettings<SystemSettings, PlatformConfigSection>.Config.IsNavigatorExclusive ? ApplicationContext.Current.ConnectionSettings.UserName : ""), typeof(INavigatorView));
						var navigatorView = defaultViews.FindNestedView(navigatorKey);
						if (navigatorView != null)
						{
							((NavigatorIdentifier)((ViewProfileSettingsKey)navigatorView.ViewID).OutcomeID).LoadExtData = false;
						}
						break;

					case FrameType.Web:
						// The news view is added only when GetImportantNewsViewOnStart returns
						// one.
						var newsView = GetImportantNewsViewOnStart();
						if (newsView != null)
						{
							defaultViews.Add(newsView);
						}
						break;
				}
			}
			else if (containerType == FrameType.Frameset)
			{
				// Both checks query every configured data source, so opening the frameset costs
				// one round of queries per source for each list.
				if (CheckNotAutoCreateReportsAtStart())
				{
					var notCreatedReportsKey = new ViewStorageKey(new EntityIdentifier("ID_SHOW_NOT_CREATED_REPORTS"), new BaseDictionaryIdentifier(), typeof(INotCreatedReportsShowView));
					defaultViews.Add(new ContainerViewInfo(notCreatedReportsKey, true, typeof(NotCreatedReportsShowPresenter).AssemblyQualifiedName));
				}

				if (CheckPlanningTasksAtStart())
				{
					var planningTaskKey = new ViewStorageKey(new EntityIdentifier("PLANNING_TASKS"), new BaseDictionaryIdentifier { OpenMode = BaseDictionaryOpenMode.OnlyCritical }, typeof(IPlanningTasksView));
					defaultViews.Add(new ContainerViewInfo(planningTaskKey, true, typeof(PlanningTasksPresenter).AssemblyQualifiedName));
				}
			}
		}

		/// <summary>
		/// Parsed from AppSettings on first access and cached in a static field, so later reads in
		/// any session reuse the same value.
		/// </summary>
		static bool SaveExceptions
		{
			get
			{
				if (!m_saveExceptions.HasValue)
				{
					string saveExceptions = ConfigurationManager.AppSettings["SaveExceptions"];
					m_saveExceptions = StringHelper.ParseBoolean(saveExceptions);
				}

				return m_saveExceptions.Value;
			}
		}

		/// <summary>
		/// When SaveExceptions is on, the exception is saved and shown with a "[WEB]" prefix. Any
		/// failure while doing so is dropped, so this handler itself never throws.
		/// </summary>
		public override void OnDescribeException(Exception ex)
		{
			try
			{
				if (SaveExceptions)
				{
					ExceptionUtils.SaveAndShowError(string.Format("[WEB] {0}", ex.Message), ex);
				}
			}
			catch { /* NOTE: намеренно, о логировании задумывались и ужаснулись */ }
		}

		/// <summary>
		/// Получение контейнерной модели заголовка последних новостей для пользователей пользователя, после входа его в систему
		/// </summary>
		/// <returns>Контейнерная модель заголовка последних новостей</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Наследие SvodSmart 1.2. Legacy")]
		private static ContainerViewInfo GetImportantNewsViewOnStart()
		{
			// Returns null, and so no news view, when the user has no positive link, when there
			// are no news and system news need not be shown, or when anything throws.
			try
			{
				if (UserLink <= 0) return null;

				var newsIdentifier = new NewsIdentifier
				{
					UserLink = UserLink,
					ClientType = 2
				};

				// The same identifier serves the presenter checked here and the returned view key,
				// so the view opened later matches this check.
				var newsPresenter = DomainProvider.ResolvePresenter<NewsPresenter>(null, newsIdentifier);

				// System news force the view only when a critical performance issue exists and the
				// user has ShowSystemNewsOnStartup set.
				bool needCheckSystemNews = PerformanceUtils.HasPerformanceIssues(PerformanceIssueSeverity.Critical) && SvodApplication.CurrentUser.ShowSystemNewsOnStartup;
				if (!newsPresenter.SimpleModel.CheckNews() && !needCheckSystemNews)
				{
					return null;
				}

				// Контейнер привязан к презентеру
				return new ContainerViewInfo
				(
					new ViewStorageKey(new EntityIdentifier("NEWS_LIST_MODEL"), newsIdentifier, 0, typeof(INewsView)),
					true,
					typeof(NewsPresenter).AssemblyQualifiedName
				);
			}
			catch (Exception)
			{
				// В случае ошибке просто не показываем новости
			}

			return null;
		}

		/// <summary>
		/// Обновление глобального списка новостей
		/// </summary>
		private static void UpdateGlobalNewsList()
		{
			try
			{
				// Returns at once when the shared tracker reports that its period has not been
				// hit.
				if (!m_trackNewsProcessing.Hit()) return;

				// Two counts are stored in DictionaryStorage under fixed keys shared by all users:
				// the common news counts and the social news counts that CachedSocialNewsCount
				// reads. A failure is logged as a warning and the ping continues.
				DataSet newsCountDs = SimpleModelProvider.ResolveModel<NewsModel>(null, new NewsIdentifier { ClientType = 2, CheckOperative = true }).GetNewsCountForAllUsers();
				DictionaryStorage.Put(CommonNewsStorageKey.Instance, newsCountDs);

				DataSet newsCountForSocialNews = SimpleModelProvider.ResolveModel<NewsModel2>(null, new EmptyIdentifier()).GetAllNewsCount();
				DictionaryStorage.Put(CommonSocialNewsStorageKey.Instance, newsCountForSocialNews);

				((ITextLogger)Loggers.Main).Trace("Считан глобальный список новостей");
			}
			catch (Exception ex)
			{
				Loggers.Main.Warn("Ошибка чтения новостей", ex);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
		private static int NewsCheckInterval
		{
			get
			{
				// Zero is the not-loaded marker, so the option is read from the database once and
				// kept for the whole process. Values are clamped: below 1 becomes 2, above
				// MAX_NEWS_CHECK_INTERVAL becomes 300, and others stay as they are. For example 0
				// gives 2, 500 gives 300 and 15 gives 15, all in minutes as IsIntervalElapsed uses
				// them.
				if (m_newsCheckInterval == 0)
				{
					int val = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, null, "NEWS_CHECK_INTERVAL"), "NEWS_CHECK_INTERVAL", 0);
					if (val < 1)
					{
						m_newsCheckInterval = 2;
					}
					else if (val > MAX_NEWS_CHECK_INTERVAL)
					{
						m_newsCheckInterval = MAX_NEWS_CHECK_INTERVAL;
					}
					else
					{
						m_newsCheckInterval = val;
					}
				}
				return m_newsCheckInterval;
			}
		}

		/// <summary>
		/// Session key for the last news check; MAX_NEWS_CHECK_INTERVAL caps that interval in
		/// minutes.
		/// </summary>
		private const string LAST_USER_NEWS_CHECK_DATETIME = "LAST_USER_NEWS_CHECK_DATETIME";
		private const int MAX_NEWS_CHECK_INTERVAL = 300;
		static int m_newsCheckInterval = 0;

		/// <summary>
		/// Проверяем наличие операивных новостей
		/// </summary>
		private static void CheckOperativeNews()
		{
			// News checks run at most once per NewsCheckInterval minutes in each session.
			if (!IsIntervalElapsed(NewsCheckInterval, LAST_USER_NEWS_CHECK_DATETIME))
			{
				// еще не наступил интервал новых новостей
				return;
			}

			// The unread social news count comes from the cache filled by UpdateGlobalNewsList,
			// not from a query made for this user.
			int newCount = CachedSocialNewsCount;
			if (newCount > 0)
			{
				DesktopAlertManager.ShowDesktopAlert("Свод-смарт", $"Имеются непрочитанные новости ({newCount}) ", true, null, 15 * 1000, "Прочитать", "KS.Svod.openSocialNews", true);
			}

			// The operative news presenter is opened only when common news are cached; it is
			// resolved for the web frame with CheckOperative set.
			if (!NewsModel.HasCachedCommonNews)
			{
				return;
			}
			var presenter = DomainProvider.ResolvePresenter<NewsPresenter>(null, new NewsIdentifier { UserLink = UserLink, ClientType = 2, CheckOperative = true }, FrameType.Web);
			presenter.BeginOpen();
		}

		private static int CachedSocialNewsCount
		{
			get
			{
				// Reads the cached social news table and picks the row whose link equals the
				// current user's link. Returns 0 when the cache has no rows, when no row matches,
				// or when the lookup throws (logged as a warning). Example: a row with link=42 and
				// count=3 gives 3 for user 42.
				DataSet newsCountDs = DictionaryStorage.Current.Get(CommonSocialNewsStorageKey.Instance);

				if (!DataSetUtils.HasRows(newsCountDs, 0, 0))
				{
					return 0;
				}

				try
				{
					// The filter is built by formatting the user link into DataTable.Select syntax
					// as a plain equality on the link column.
					var row = newsCountDs.Tables[0].Select(string.Format("link={0}", SvodApplication.CurrentUser.GetUserLink())).FirstOrDefault();
					if (row != null)
					{
						return row.GetValue<int>("count");
					}
				}
				catch (Exception ex)
				{
					Loggers.Main.Warn(string.Format("Ошибка чтения новостей для link_user {0}", SvodApplication.CurrentUser == null ? 0 : SvodApplication.CurrentUser.GetUserLink()), ex);
				}

				return 0;
			}
		}

		private static int? m_bftMainCheckInterval;
		private static DateTime? m_lastBftSyncTime;
		private static int BFTMainCheckInterval
		{
			get
			{
				if (!m_bftMainCheckInterval.HasValue)
				{
					int val = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, null, "BFT_MAIN_CHECK_INTERVAL"), "BFT_MAIN_CHECK_INTERVAL", 0);
					m_bftMainCheckInterval = val > 0 ? val : 0;
				}

				return m_bftMainCheckInterval.Value;
			}
		}

		/// <summary>
		/// Проверяем, выполнялась ли синхронизация с главным комплексом, в случае долгого отсутствия запускаем
		/// </summary>
		private static void CheckBFTMain()
		{
			if (BFTMainCheckInterval == 0) return;

			DateTime now = DateTime.Now;

			if (m_lastBftSyncTime.HasValue && now.Subtract(m_lastBftSyncTime.Value) < TimeSpan.FromMinutes(BFTMainCheckInterval))
			{
				// синхронизация была недавно
				return;
			}
			m_lastBftSyncTime = now;

			TaskProvider.Tasks["Svod.ImportBFTDictsTaskSync"].Execute();
		}


		/// <summary>
		/// Проверка расписания пользователя
		/// </summary>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Workaround")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Workaround")]
		private static bool CheckSchedule()
		{
			// Runs once per ScheduleCheckInterval minutes. An empty result from UserScheduleCheck
			// means the schedule does not end the session.
			if (!IsIntervalElapsed(SvodApplication.ScheduleCheckInterval, SCHEDULER_CHECK_DATETIME))
			{
				return false;
			}

			string sysUsersWithSchedule = LoadDataModel2.UserScheduleCheck();
			if (string.IsNullOrEmpty(sysUsersWithSchedule))
			{
				return false;
			}
			// Two warnings are given before logout, each stating the minutes left. Example with a
			// 5-minute interval: counter 0 shows 10 min, counter 1 shows 5 min, and counter 2 logs
			// out. The counter lives on the user info object, which is assigned back so the next
			// ping sees it.
			int totalMoreTime = 2;

			var userInfo = SvodApplication.CurrentUser;

			if (userInfo.ScheduleWarningCounter < totalMoreTime)
			{
				var totalMore = (totalMoreTime - userInfo.ScheduleWarningCounter) * SvodApplication.ScheduleCheckInterval;

				ChooseBox.Show(
					"Ваше время работы согласно расписанию завершено! Необходимо сохранить все несохраненные данные и выйти из системы."
					+ $"Сеанс будет принудительно завершен через {totalMore} мин.",
					"Предупреждение", ChooseBoxButtons.OK, ChooseIcons.Warn);

				userInfo.ScheduleWarningCounter++;
				SvodApplication.CurrentUser = userInfo;
				return false;
			}
			else
			{
				// After logout the method returns true, telling OnPingSession that the session was
				// closed.
				Workspace.Logout("Ваш сеанс работы завершен, т.к. закончилось время работы согласно расписанию.");
			}
			return true;
		}

		/// <summary>
		/// Принудительное завершение сеанса пользователя оператором главного комплекса
		/// </summary>
		public bool ForcedLogoutByTimer()
		{
			// Follows the same warn-then-logout pattern as CheckSchedule, with the number of
			// warnings taken from ForcedLogoutMaxWarnings. The database is asked, using the
			// connection's user name, whether a logout reason exists.
			if (!IsIntervalElapsed(SvodApplication.ForcedLogoutCheckInterval, FORCED_LOGOUT_CHECK_DATETIME))
			{
				return false;
			}

			try
			{
				var userInfo = SvodApplication.CurrentUser;
				string login = ApplicationContext.Current.MainDataSource.Connection.UserName;
				string reason = LoadDataModel2.ForcedLogoutCheck(null, null, login);

				if (!string.IsNullOrEmpty(reason))
				{
					if (userInfo.ForcedLogoutWarningCounter < SvodApplication.ForcedLogoutMaxWarnings)
					{
						// Minutes left are the remaining warnings times the interval; for example
						// 3 max warnings, counter 1 and interval 2 give 4 min.
						var totalMore = (SvodApplication.ForcedLogoutMaxWarnings - userInfo.ForcedLogoutWarningCounter) * SvodApplication.ForcedLogoutCheckInterval;

						string message = "Вам необходимо сохранить все несохраненные данные и выйти из системы. "
							+ $"Сеанс будет принудительно завершен через {totalMore} мин. "
							+ $"Причина: {reason}";

						userInfo.ForcedLogoutWarningCounter++;
						ChooseBox.Show(message, "Внимание", ChooseBoxButtons.OK, ChooseIcons.Warn);
					}
					else
					{
						Workspace.Logout("Принудительное завершение сеанса...Причина: " + reason);
						return true;
					}
				}
				else
				{
					// An empty reason resets the counter, so a later logout request starts its
					// warnings from the full count.
					userInfo.ForcedLogoutWarningCounter = 0;
				}
			}
			catch (Exception ex)
			{
				// Errors are saved with a "[WEB]" prefix, and the ping goes on as if no logout
				// were needed.
				ExceptionUtils.SaveError(string.Format("[WEB] {0}", ex.Message), ex);
			}
			return false;
		}

		/// <summary>
		/// Проверка лицензии на количество подключений веб-клиента
		/// </summary>
		/// <param name="authenticationModel"></param>
		private static void CheckLicenseOld(SvodAuthenticationModel authenticationModel)
		{
			// An empty errorMessage at the end means the login is allowed. Any non-empty message
			// logs the user out of both the model and the workspace, then throws
			// AuthorizationException to stop the login.
			string errorMessage = string.Empty;

			if (SvodApplication.LicenseInfo == null)
			{
				errorMessage = "Недоступна информация об активации комплекса";
			}
			else
			{
				try
				{
					var lInfo = SvodApplication.LicenseInfo;
					// MAX_USERS_WEB is the limit when non-zero. Otherwise MAX_USERS and then
					// MAX_USERS_SMART override it when positive, the last one winning. Example:
					// WEB 0, MAX_USERS 10, SMART 5 gives 5. If all three are zero the limit stays
					// 0, and any user count reaches it.
					int max_users = lInfo.GetIntValue("MAX_USERS_WEB");
					int limit = max_users;
					if (limit == 0)
					{
						int max_users_internal = lInfo.GetIntValue("MAX_USERS");
						if (max_users_internal > 0)
						{
							limit = max_users_internal;
						}

						int max_users_smart = lInfo.GetIntValue("MAX_USERS_SMART");
						if (max_users_smart > 0)
						{
							limit = max_users_smart;
						}
					}
					
					// Counts activity entries whose Key1 is not "anonymous" in any case. The
					// comparison is >=, so with a limit of 10 the login is refused once 10 such
					// entries exist.
					var connectedUsers = WebApplication.UsersActivity.Count(entry => !string.Equals(entry.Key1, "anonymous", StringComparison.InvariantCultureIgnoreCase));

					if (connectedUsers >= limit)
					{
						errorMessage = string.Format("Превышено максимальное кол-во подключений веб-клиента ({0}). Попробуйте войти позднее.", limit);
					}
				}
				catch (Exception e)
				{
					// An error while reading the license becomes the message, so it also refuses
					// the login.
					errorMessage = string.Format("Ошибка проверки лицензии ({0})", e.Message);
				}
			}

			if (!string.IsNullOrEmpty(errorMessage))
			{
				authenticationModel.Logout();
				Workspace.Logout(errorMessage);
				throw new AuthorizationException(errorMessage);
			}
		}

		/// <summary>
		/// The assembly that holds this class is reported as the web assembly.
		/// </summary>
		public override Assembly WebAssembly
		{
			get { return Assembly.GetExecutingAssembly(); }
		}

		public override bool OnBeforeLogIn(AuthorizeEventArgs e)
		{
			// With DistributedDB set, the model may swap the target database in the login
			// arguments before the base login logic sees them.
			if (DistributedDB)
			{
				SvodAuthenticationModel.TrySubstituteDatabase(e);
			}
			return base.OnBeforeLogIn(e);
		}

		/// <summary>
		/// Событие - пользователь вошел в систему
		/// </summary>
		/// <param name="e">Информация об авторизации пользователя</param>
		/// <param name="needChangePassword">Признак необходимости смены пароля</param>
		public override void OnLoggedIn(AuthorizeEventArgs e, bool needChangePassword)
		{
			// Base login handling runs first; Svod setup is skipped when the password must be
			// changed or when the user name starts with "withoutdb".
			base.OnLoggedIn(e, needChangePassword);

			if (needChangePassword || e.UserName.StartsWith("withoutdb", StringComparison.InvariantCultureIgnoreCase))
			{
				return;
			}
			SvodAuthenticationModel authenticationModel = SimpleModelProvider.ResolveModel<SvodAuthenticationModel>(null, null, null);

			// The model is logged in before the license check, so that a refusal there can log it
			// out again.
			authenticationModel.Login();

			// The license limit applies only under the Normal web authorization policy and outside
			// test mode.
			if (WebApplication.Current.WebAuthorizationPolicy == WebAuthorizationPolicy.Normal && !SvodApplication.IsTestMode)
			{
				CheckLicenseOld(authenticationModel);
			}

			// A user without a positive link is refused by throwing, after the model login above
			// has already run.
			if (UserLink <= 0)
			{
				throw new AuthorizationException("Вход в комплекс запрещен, т.к. пользователь не зарегистрирован в комплексе.");
			}

			// User info is changed through a local reference and then assigned back to
			// SvodApplication.CurrentUser so the changes are stored.
			var userInfo = SvodApplication.CurrentUser;
			userInfo.ShowSystemNewsOnStartup = SvodWebOptions.Get<bool>("ShowSystemNewsOnStartup");
			userInfo.ExportTempPath = WebPathHelper.ExportTempPath;
			userInfo.ExportOutputRelativePath = WebPathHelper.ExportOutputRelativePath;
			SvodApplication.CurrentUser = userInfo;

			// Specific web options are initialised by the first login that finds them missing.
			if (!SpecificWebOptions.IsExist)
			{
				SpecificWebOptions.Initialize();
			}

			//Статистика использования комплекса
			SendServerStat(e);
		}

		/// <summary>
		/// Событие - пользователь выход из системы
		/// </summary>
		/// <param name="userName">Имя пользователя</param>
		public override void OnLoggedOut(string userName)
		{
			try
			{
				// A failed model logout is ignored, so the base logout always runs.
				SimpleModelProvider.ResolveModel<SvodAuthenticationModel>(null, null, null).Logout();
			}
			catch { /* NOTE: Не страшно в этом контексте */ }
			base.OnLoggedOut(userName);
		}

		public NavigationTreeOutcome Toolbar
		{
			get
			{
				// The toolbar is built once per session and cached under "MainToolbar". Later role
				// or theme changes are not reflected until that session entry is replaced.
				var distr = SvodApplication.CurrentUser.DatabaseType == DatabaseType.Distrib;
				ApplicationContext currentApplicationContext = ApplicationContext.Current;
				NavigationTreeOutcome Toolbar = currentApplicationContext.UserSession["MainToolbar"] as NavigationTreeOutcome;
				if (Toolbar != null) return Toolbar;

				Toolbar = new NavigationTreeOutcome() { Tree = NodeTree<INavigationItem>.Provider.NewTree() };
				// The settings menu is shown only to administrators whose database type is not
				// Distrib.
				if ((UserLink > 0 && SvodApplication.CurrentUser.IsAdministrator) && !distr)
				{
					var adminMenuItem = Toolbar.Tree.AddChild(new ToolbarNode { Code = "MENU_BAR_SETTINGS", Name = "Настройки" });
					adminMenuItem.AddChild(new ToolbarNode { Code = "MENU_SETTINGS_USER_TEMPLATE", ParentCode = "MENU_BAR_SETTINGS", PluginName = "javascript:KS.Svod.openUserTemplate()", PluginNameWeb = "javascript:KS.Svod.openUserTemplate()", Name = "Шаблоны создания пользователей" });
				}

				var serviceMenuItem = Toolbar.Tree.AddChild(new ToolbarNode { Code = "MENU_BAR_SERVICE", Name = "Сервис" });
				serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_CLEAR_PROFILE", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.clearProfile()", PluginNameWeb = "javascript:KS.Svod.clearProfile()", Name = "Очистить профиль" });
				serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SEPARATOR_1", ParentCode = "MENU_BAR_SERVICE", NodeStyle = UINodeStyle.Splitter });
                serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_EDIT_USER_DETAILS", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.editUserDetails()", PluginNameWeb = "javascript:KS.Svod.editUserDetails()", Name = "Реквизиты пользователя" });
                serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SEPARATOR_2", ParentCode = "MENU_BAR_SERVICE", NodeStyle = UINodeStyle.Splitter });
                serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_CHANGE_PASSWORD", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.changePassword()", PluginNameWeb = "javascript:KS.Svod.changePassword()", Name = "Сменить пароль" });
				
				serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SEPARATOR_3", ParentCode = "MENU_BAR_SERVICE", NodeStyle = UINodeStyle.Splitter });
				serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_OPTIONS", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.openOptions()", PluginNameWeb = "javascript:KS.Svod.openOptions()", Name = "Настройки" });
				// The item for returning to the classic theme appears only while another theme is
				// active.
				if (WebThemesHelper.GetCurrentTheme().Name != "Classic")
				{
					serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SEPARATOR_5", ParentCode = "MENU_BAR_SERVICE", NodeStyle = UINodeStyle.Splitter });
					serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_CLASSIC", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.setClassicTheme()", PluginNameWeb = "javascript:KS.Svod.setClassicTheme()", Name = "Вернуться к стандартной теме оформления" });
				}

				// Administrators get the system monitor item whatever their database type.
				if (UserLink > 0 && SvodApplication.CurrentUser.IsAdministrator)
				{
					serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SEPARATOR_6", ParentCode = "MENU_BAR_SERVICE", NodeStyle = UINodeStyle.Splitter });
					serviceMenuItem.AddChild(new ToolbarNode { Code = "MENU_SERVICE_SVOD_MONITOR", ParentCode = "MENU_BAR_SERVICE", PluginName = "javascript:KS.Svod.openSvodMonitor()", PluginNameWeb = "javascript:KS.Svod.openSvodMonitor()", Name = "Системный монитор" });
				}

				// The help menu, including the server setup item for administrators, is left out
				// for Distrib databases.
				if (!distr)
				{
					var helpMenuItem = Toolbar.Tree.AddChild(new ToolbarNode { Code = "MENU_BAR_HELP", Name = "Справка" });
					helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_HELP_MANUAL", ParentCode = "MENU_BAR_HELP", PluginName = "javascript:KS.Svod.help()", PluginNameWeb = "javascript:KS.Svod.help()", Name = "Помощь" });
					helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_HELP_SEPARATOR_1", ParentCode = "MENU_BAR_HELP", NodeStyle = UINodeStyle.Splitter } );
					helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_BAR_NASTROIKA_KLIENTA", ParentCode = "MENU_BAR_HELP", PluginName = "javascript:KS.Svod.setupClient()", PluginNameWeb = "javascript:KS.Svod.setupClient()", Name = "Настройка обозревателя" });
					if (UserLink > 0 && SvodApplication.CurrentUser.IsAdministrator)
					{
						helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_BAR_NASTROIKA_SERVERA", ParentCode = "MENU_BAR_HELP", PluginName = "javascript:KS.Svod.setupServer()", PluginNameWeb = "javascript:KS.Svod.setupServer()", Name = "Настройка сервера" });
					}

					helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_HELP_SEPARATOR_2", ParentCode = "MENU_BAR_HELP", NodeStyle = UINodeStyle.Splitter });
					helpMenuItem.AddChild(new ToolbarNode { Code = "MENU_HELP_ABOUT", ParentCode = "MENU_BAR_HELP", PluginName = "javascript:KS.Svod.about()", PluginNameWeb = "javascript:KS.Svod.about()", Name = "О программе" });
				}
				currentApplicationContext.UserSession["MainToolbar"] = Toolbar;
				return Toolbar;
			}
		}

		/// <summary>
		/// Parsed once from the "DistributedDB" AppSettings entry and cached in a static field for
		/// the process.
		/// </summary>
		static bool DistributedDB
		{
			get
			{
				if (!m_distributedDB.HasValue)
				{
					string distributedDB = ConfigurationManager.AppSettings["DistributedDB"];
					m_distributedDB = StringHelper.ParseBoolean(distributedDB);
				}

				return m_distributedDB.Value;
			}
		}

		/// <summary>
		/// Gathers report checks from every configured data source, tagging each first table with
		/// LINK_DATABASE set to that source's Id before merging. Returns true only when some row
		/// has STATUS 0, CREATE_SAVED_FORMS 0 and no LINK_GROUP, and the PLANNER_SHOW_LIST_ON_START
		/// option is on. Any error, including a merge that produced no tables, is logged and gives
		/// false.
		/// </summary>
		static bool CheckNotAutoCreateReportsAtStart()
		{
			try
			{
				DataSet checkReports = new DataSet();

				SvodDataSourcesMap sourcesMap = new SvodDataSourcesMap();
				sourcesMap.Fill();

				foreach (var dataSource in sourcesMap.AllDataSources.Values)
				{
					DataSet reports = LoadDataModel2.CheckReportsOnStart(null, dataSource);
					DataSetUtils.AddColumn(reports.Tables[0], "LINK_DATABASE", typeof(Int32), dataSource.Id);
					checkReports.Merge(reports);
				}

				var hasAutoCreateReports = checkReports.Tables[0].Select("[STATUS] = 0 AND [CREATE_SAVED_FORMS] = 0 AND [LINK_GROUP] IS NULL").Length > 0;

				var showNotCreateReports = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, null, "PLANNER_SHOW_LIST_ON_START"), "PLANNER_SHOW_LIST_ON_START", false);

				return hasAutoCreateReports && showNotCreateReports;
			}
			catch (Exception e)
			{
				Loggers.Main.Error("CheckReportsAtStart error", e);
				return false;
			}
		}

		/// <summary>
		/// Открытие отчета по таймингу, когда установлен флажок "Проверять отчеты в таймингах при входе в комлекс"
		/// </summary>
		private static void CheckReportsAtStart()
		{
			// 24 × 60 = 1440 minutes, so this check runs at most once a day per session.
			if (!IsIntervalElapsed(24 * 60, "CHECK_REPORTS_AT_START"))
			{
				return;
			}

			// Called with a null data source, unlike the per-source queries in
			// CheckNotAutoCreateReportsAtStart.
			DataSet checkReports = LoadDataModel2.CheckReportsOnStart(null, null);

			DataColumnCollection cols = checkReports.Tables[0].Columns;

			// The result is ignored unless all four columns used by the filter are present.
			if (cols.Contains("STATUS")
				&& cols.Contains("CREATE_SAVED_FORMS")
				&& cols.Contains("LINK_GROUP")
				&& cols.Contains("IS_EMPTY")
				)
			{
				// AND binds tighter than OR, so a row is taken when STATUS is 0 with
				// CREATE_SAVED_FORMS 1, or when LINK_GROUP is set with IS_EMPTY 1. Matching rows
				// become the "reports" table, and the second result table is copied as
				// "attributes"; CreateSavedFormsFromTiming reads these two by index 0 and 1.
				DataRow[] rows = checkReports.Tables[0].Select("[STATUS] = 0 AND [CREATE_SAVED_FORMS] = 1 OR [LINK_GROUP] IS NOT NULL AND [IS_EMPTY] = 1");
				if (rows.Length > 0)
				{
					DataSet savedFormsForAutoCreation = new DataSet();
					DataTable dataTable = rows.CopyToDataTable();
					dataTable.TableName = "reports";
					savedFormsForAutoCreation.Tables.Add(dataTable);
					DataTable dt = checkReports.Tables[1].Copy();
					dt.TableName = "attributes";
					savedFormsForAutoCreation.Tables.Add(dt);
					CreateSavedFormsFromTiming(null, savedFormsForAutoCreation);
				}
			}
		}

		/// <summary>
		/// Создание отчетов и последующее заполнение их данными
		/// </summary>
		/// <param name="dataSource">Контекст работы с БД</param>
		/// <param name="savedFormsForAutoCreation">Описание создаваемого отчета</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Legacy")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Legacy")]
		private static void CreateSavedFormsFromTiming(DataSource dataSource, DataSet savedFormsForAutoCreation)
		{
			// Collects one FORM/MSG row per failure; at the end this table becomes an HTML
			// protocol, or a success alert is shown when it stays empty.
			DataTable table = new DataTable();
			DataSetUtils.AddColumn(table, "FORM", typeof(string));
			DataSetUtils.AddColumn(table, "MSG", typeof(string));

			var rowCount = savedFormsForAutoCreation.Tables[0].Rows.Count;

			// The attribute and status dictionaries are loaded once and shared by every row.
			var dictAttributesData = LoadDataModel2.GetDictAttributes(null, dataSource);
			var dictSavedFormStatusesData = LoadDataModel2.GetDictSavedFormStatuses(null, dataSource);

			for (int i = 0; i < rowCount; i++)
			{
				DataRow row = savedFormsForAutoCreation.Tables[0].Rows[i];

				/* Создаем черновик отчета (если еще нет) */
				var preformId = row["LINK_SAVED_FORM"];
				var groupId = row["LINK_GROUP"];
				// A row without LINK_SAVED_FORM gets a new report built from its budget,
				// organization, form and period columns, with the task and saved form links filled
				// by SvodConstants.GetFakeLink().
				if (preformId.IsNullOrDBNullOrEmpty())
				{
					var reportDescription = new ReportModel.NewReportDescription
					{
						AttributeEditTable = null,
						AttributesDictionary = new AttributesDictionary(dictAttributesData),
						AttributesManager = null,
						BudgetLink = Convert.ToInt32(row[SvodConstants.LINK_BUDGET]),
						OrganizationLink = Convert.ToInt32(row[SvodConstants.LINK_ORGANIZATION]),
						FormLink = Convert.ToInt32(row[SvodConstants.LINK_FORM]),
						Period = new Period(Convert.ToByte(row[SvodConstants.PERIOD_TYPE]), Convert.ToInt32(row[SvodConstants.PERIOD_NUMBER]), Convert.ToInt32(row[SvodConstants.YEAR])),
                        Statuses = SavedFormStatusUtils.GetStatusesList(dictSavedFormStatusesData),
						TaskLink = SvodConstants.GetFakeLink(),
						SavedFormLink = SvodConstants.GetFakeLink()
					};

					// Формируем аттрибуты, для отчета
					if (Convert.ToBoolean(row["has_attributes"]))
					{
						// Attribute rows are matched on LINK_TIMING, LINK_FORM and
						// link_timing_form; when nothing matches, null is passed instead of a
						// table.
						var atrs = savedFormsForAutoCreation.Tables[1].Select(
							$"[LINK_TIMING] = {row["LINK_TIMING"]} AND [{SvodConstants.LINK_FORM}] = {row[SvodConstants.LINK_FORM]} AND [link_timing_form] = {row["link_timing_form"]}");

						PlannerTasks.FillSavedFormAttributesFromPlanner(null, dataSource, reportDescription, atrs.Length > 0 ? atrs.CopyToDataTable() : null, dictAttributesData);
					}

					// On success the new link replaces preformId, so the fill step below can run
					// for the same row. A failure adds an error row and leaves preformId empty,
					// and a null result records nothing.
					SavedFormCreationResult result = ReportModel.CreateNewReport(null, dataSource, reportDescription);
					if (result != null)
					{
						if (result.ErrorID == 0 && result.SavedFormLink.HasValue)
						{
							// Устанавливаем идентификатор отчета
							preformId = result.SavedFormLink.Value;

							SaveDataModel.SaveReportNote(null, dataSource, result.SavedFormLink.Value, (int)ReportNoteTypes.NewReport, $"Отчет создан по задаче '{row["timing_name"]}'");
						}
						else
						{
							table.Rows.Add(string.Format("Форма: {0} Период: {1} Организация: {2} Бюджет: {3}",
								row["FORM_CODE"],
								reportDescription.Period.PeriodFullName,
								row["ORGANIZATION_NAME"],
								row["BUDGET_NAME"]
							),
							result.OutputMessage);
						}
					}
				}
				/* Пытаемся заполнить */
				if (!groupId.IsNullOrDBNullOrEmpty() && !preformId.IsNullOrDBNullOrEmpty())
				{
					// The option is read from the database again for each row that is filled.
					bool calcTotal = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, dataSource, "CALCULATE_RESULTS_AFTER_AUTOFILL"), "CALCULATE_RESULTS_AFTER_AUTOFILL", false);
					var ctx = new SavedFormAutoFillContext
					{
						SavedForms = new List<ISavedFormInfo> { new SavedFormOpenInfo { SavedFormLink = Convert.ToInt32(preformId), DataSource = dataSource } },
						GroupLink = Convert.ToInt32(groupId),
						CalcTotal = calcTotal
					};

					var saveRes = ReportCalculationsModel.AutoFill(null, ctx);
					if (saveRes.ErrorID != 0)
					{
						table.Rows.Add(string.Format("Форма: {0} Период: {1} Организация: {2} Бюджет: {3}",
										row["FORM_CODE"],
										new Period(Convert.ToByte(row["PERIOD_TYPE"]), Convert.ToInt32(row["PERIOD_NUMBER"]), Convert.ToInt32(row["YEAR"])).PeriodFullName,
										row["ORGANIZATION_NAME"],
										row["BUDGET_NAME"]
										),
										saveRes.OutputMessage);
					}
				}
			}

			// Failures are stored for this user as an HTML protocol, and the alert offers to show
			// it.
			if (table.Rows.Count > 0)
			{
				string title = "Ошибки при автоматическом создании отчетов";
				AddProtocolToDictionaryStorage(SvodHtmlProtocol.GetHtmlProtocol(table, new Dictionary<string, string> { { "FORM", "Форма" }, { "MSG", "Сообщение" } }, title).ToString());

				DesktopAlertManager.ShowDesktopAlert("Свод-смарт", "Ошибки при автоматическом создании отчетов", true, null, 15 * 1000, "Показать протокол", "KS.Svod.showHtmlProtocol", true);
			}
			else
			{
				// rowCount is the number of rows handed in, so it includes rows whose report
				// already existed, not only newly created ones.
				DesktopAlertManager.ShowDesktopAlert("Свод-смарт", string.Format("Успешно создано отчетов: {0}", rowCount), true, null, 15 * 1000, null, null, true);
			}
		}

		/// <summary>
		/// Keeps one protocol per user in a shared DictionaryStorage table. With no stored rows, a
		/// new USER_LINK/PROTOCOL table is started; otherwise the user's row is replaced or a new
		/// one appended. The whole set is then put back under the same key.
		/// </summary>
		private static void AddProtocolToDictionaryStorage(string protocol)
		{
			DataSet dataSet = DictionaryStorage.Current.Get(ProtocolStorageKey.Instance);

			if (!DataSetUtils.HasRows(dataSet, 0, 0))
			{
				dataSet = new DataSet();
				DataTable table = new DataTable();
				DataSetUtils.AddColumn(table, "USER_LINK", typeof(Int32));
				DataSetUtils.AddColumn(table, "PROTOCOL", typeof(String));
				table.Rows.Add(UserLink, protocol);
				DataSetUtils.SafetyAddTable(dataSet, table);
			}
			else
			{
				var row = dataSet.Tables[0].Select($"USER_LINK={UserLink}").FirstOrDefault();
				if (row != null)
				{
					row["PROTOCOL"] = protocol;
				}
				else
				{
					dataSet.Tables[0].Rows.Add(UserLink, protocol);
				}
			}

			DictionaryStorage.Put(ProtocolStorageKey.Instance, dataSet);
		}

		/// <summary>
		/// Проверка наличия критических задач в календаре бухгалтера за сутки до наступления сроков, при входе
		/// </summary>
		/// <returns></returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Legacy")]
		private static bool CheckPlanningTasksAtStart()
		{
			try
			{
				// Returns false without querying any data source when REPORTS_CALENDAR_AT_START is
				// off.
				bool showCriticalTaskAtStart = SvodOptionsModel.GetValue(LoadDataModel2.GetCalculatedOptionsValues(null, null, "REPORTS_CALENDAR_AT_START"), "REPORTS_CALENDAR_AT_START", false);

				if (!showCriticalTaskAtStart)
				{
					return false;
				}

				DataSet planningTasks = new DataSet();

				SvodDataSourcesMap   sourcesMap = new SvodDataSourcesMap();
				sourcesMap.Fill();

				// Timings from each data source are tagged with LINK_DATABASE and merged into one
				// table.
				foreach (var dataSource in sourcesMap.AllDataSources.Values)
				{
					DataSet timings = LoadDataModel2.PlannigTasks(null, dataSource);
					DataSetUtils.AddColumn(timings.Tables[0], "LINK_DATABASE", typeof(Int32), dataSource.Id);
					planningTasks.Merge(timings);
				}

				// True when any merged row has ISTATUS 0. The cast needs an Int32 value; a failure
				// there or anywhere above is logged and gives false.
				return planningTasks.Tables[0].AsEnumerable().Any(r => (int)r["ISTATUS"] == 0);

			}
			catch (Exception e)
			{
				Loggers.Main.Error("Ошибка при проверке наличия критичных задач в календаре бухгалтера", e);
				return false;
			}
		}

		/// <summary>
		/// Проверка наличия критических задач в календаре бухгалтера за сутки до наступления сроков по таймеру
		/// </summary>
		/// <returns></returns>
		private static void CheckPlanningTasksByTimer()
		{
			try
			{
				// Runs at most once every 10 minutes per session.
				if (!IsIntervalElapsed(10, "LAST_CHECK_PLANNING_TASKS_DATETIME"))
				{
					return;
				}

				SvodDataSourcesMap sourcesMap = new SvodDataSourcesMap();
				sourcesMap.Fill();

				// Keeps the highest planning status over all data sources, starting from 0, and
				// stops querying once it reaches 2. For example, statuses 1, 2, 0 give 2 after two
				// queries. The value is sent to the client as a property of the
				// CustomPlanningTaskButton widget.
				int planningStatus = 0;
				foreach (var dataSource in sourcesMap.AllDataSources.Values)
				{
					planningStatus = Math.Max(planningStatus, LoadDataModel2.GetPlanningStatus(null, dataSource));
					if (planningStatus == 2)
					{
						break;
					}
				}

				AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.SetWidgetProperty, null, null, "CustomPlanningTaskButton", planningStatus);
			}
			catch (Exception e)
			{
				Loggers.Main.Error("Ошибка при проверке наличия критичных задач в календаре бухгалтера",e);
			}
		}

		/// <summary>
		/// Проверка необходимости создания кнопки 'Отправить обращение в СТП'
		/// </summary>
		/// <returns></returns>
		private static void CheckCreateUserContactForm()
		{
			try
			{
				// Whether the support e-mail option is non-empty is decided once per session and
				// stored under HAS_EMAIL_SUPPORT_BTN. After that, every ping that finds it true
				// sends the UserContactFormButton widget message again.
				ICollectionStore us = ApplicationContext.Current.UserSession;
				const string HAS_EMAIL_SUPPORT_BTN = "HAS_EMAIL_SUPPORT_BTN";
				if (!us.Contains(HAS_EMAIL_SUPPORT_BTN))
				{
					var emailSupport = LoadDataModel2.GetStringOption(null, null, "MAIL_EMAIL_SUPPORT");
					us[HAS_EMAIL_SUPPORT_BTN] = !string.IsNullOrEmpty(emailSupport);
				}

				if (CoreUtils.ConvertToBool(us[HAS_EMAIL_SUPPORT_BTN]))
				{
					AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.SetWidgetProperty, null, null, "UserContactFormButton", string.Empty);
				}
			}
			catch (Exception e)
			{
				Loggers.Main.Error("Ошибка при проверке необходимости создания кнопки \"Отправить обращение в СТП\"", e);
			}
		}

		/// <summary>
		/// Статистика использования комплекса
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Legacy")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Legacy")]
		private static void SendServerStat(AuthorizeEventArgs e)
		{
			try
			{
				// Statistics are sent only for administrators, and not under Mono or in a debug
				// build.
				if (!SvodApplication.CurrentUser.IsAdministrator || ApplicationContext.Current.IsMonoFramework() || ApplicationContext.Current.IsDebugBuild) return;

				// Each call replaces the statistics dictionary on SvodApplication before filling
				// it and calling SendStatistics; any error is only logged.
				SvodApplication.AdditionalStatistics = new SerializableDictionary<string>();

				string appAddr = UriHelper.GetApplicationVirtualPath().AbsoluteUri;
				SvodApplication.AdditionalStatistics.AddOrReplace("app_uri", appAddr);
				// is_ssl is true when "https" appears anywhere in the application URI, in any
				// letter case.
				SvodApplication.AdditionalStatistics.AddOrReplace("is_ssl", appAddr.IndexOf("https", StringComparison.InvariantCultureIgnoreCase) >= 0);
				SvodApplication.AdditionalStatistics.AddOrReplace("web_server_name", Environment.MachineName);
				SvodApplication.AdditionalStatistics.AddOrReplace("online_users", WebApplication.UsersActivity.Count);

				SvodStatistics.SendStatistics();
			}
			catch (Exception ex)
			{
				Loggers.Main.Error("SendServerStat error", ex);
			}
		}

		private static bool UseMessageManager
		{
			get
			{
				// The AppSettings flag is read once and then forced off when the mail database
				// info is missing or lacks Name or ID. The result is cached for the process, so
				// the model is queried only on first access.
				if (!m_useMessageManager.HasValue)
				{
					string useMessageManager = ConfigurationManager.AppSettings["UseMessageManager"];
					m_useMessageManager = StringHelper.ParseBoolean(useMessageManager);

					// Если почтового менеджера нет или он выключен, то не показывать его
					var mailDbInfo = SimpleModelProvider.ResolveModel<MailDbInfoModel>().GetData();
					if (mailDbInfo == null || string.IsNullOrEmpty(mailDbInfo.Name) || string.IsNullOrEmpty(mailDbInfo.ID))
					{
						m_useMessageManager = false;
					}
				}

				return m_useMessageManager.Value;
			}
		}

		/// <summary>
		/// Session keys for IsIntervalElapsed; each check needs its own key so that their
		/// timestamps do not overwrite one another.
		/// </summary>
		private const string SCHEDULER_CHECK_DATETIME = "SCHEDULER_CHECK_DATETIME";
		private const string FORCED_LOGOUT_CHECK_DATETIME = "FORCED_LOGOUT_CHECK_DATETIME";
		/// <summary>
		/// Null means the flag has not yet been read from AppSettings.
		/// </summary>
		private static bool? m_saveExceptions;
		private static bool? m_distributedDB;
		private static bool? m_useMessageManager;

		/// <summary>
		/// Проверка наличия отчетов, поступивших пользователю на проверку
		/// </summary>
		private static void CheckDocumentsForCheck()
		{
			// Runs once per DocumentsCheckInterval minutes per session, and queries the count only
			// when the user has AutoCheckNewDocuments on.
			if (!IsIntervalElapsed(SvodApplication.DocumentsCheckInterval, DOCS_FOR_CHECK_CHECK_DATETIME))
			{
				return;
			}

			if (SvodApplication.CurrentUser.AutoCheckNewDocuments)
			{
				var docsForCheckCount = LoadDataModel2.GetDocumentsForCheckCount();
				if (docsForCheckCount > 0)
				{
					DesktopAlertManager.ShowDesktopAlert("Свод-смарт", $"Вам поступили отчеты для проверки (количество: {docsForCheckCount}). Перейти к проверке отчетов?", true, null, 15 * 1000, "Перейти", "KS.Svod.openDocsForCheck", true);
				}
			}
		}

		private const string DOCS_FOR_CHECK_CHECK_DATETIME = "DOCS_FOR_CHECK_CHECK_DATETIME";
		static bool? m_useOldRedisClient;

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
			Justification = "False positive")]
		private static bool UseOldRedisClient
		{
			get
			{
				// Read once from AppSettings; OnApplicationStart uses it to choose which Redis
				// client to register.
				if (!m_useOldRedisClient.HasValue)
				{
					string useOldRedisClientOption = ConfigurationManager.AppSettings["UseOldRedisClient"];
					m_useOldRedisClient = StringHelper.ParseBoolean(useOldRedisClientOption);
				}

				return m_useOldRedisClient.Value;
			}
		}

		static bool? m_useBPMSTree;
		private static bool UseBPMSTree
		{
			get
			{
				// Uses the same lazy read as the other flags, written with an early return; it
				// decides whether the BPMS tree pane is added to the main frame.
				if (m_useBPMSTree.HasValue)
				{
					return m_useBPMSTree.Value;
				}

				string useBpmsTreeOption = ConfigurationManager.AppSettings["UseBPMSTree"];
				m_useBPMSTree = StringHelper.ParseBoolean(useBpmsTreeOption);

				return m_useBPMSTree.Value;
			}
		}
	}
}
