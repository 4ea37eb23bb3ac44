using System;
using System.Reflection;
using System.Web;

namespace Allabex.Core.Web
{
    public class PlatformGlobal : HttpApplication
    {
        protected Unity.IUnityContainer UnityContainer { get { return null; } }
        protected bool DisableSqliteLogger { get { return false; } }
        public virtual void OnApplicationStart() { }
        public virtual void ConfigureLogger() { }
        public virtual void OnPingSession() { }
        public virtual void OnPopulateDefaultViews(Allabex.Core.Views.Abstract.Frame.FrameType containerType, Allabex.Core.Views.Abstract.Frame.DefaultViewType type, Allabex.Core.Views.Abstract.Frame.ContainerViewInfoList defaultViews) { }
        public virtual void OnDescribeException(Exception ex) { }
        public virtual Assembly WebAssembly { get { return null; } }
        public virtual bool OnBeforeLogIn(Allabex.Core.Security.AuthorizeEventArgs e) { return true; }
        public virtual void OnLoggedIn(Allabex.Core.Security.AuthorizeEventArgs e, bool needChangePassword) { }
        public virtual void OnLoggedOut(string userName) { }
    }
    public interface IHaveToolbar { Allabex.Core.DomainObjects.OutcomeIdentifiers.NavigationTreeOutcome Toolbar { get; } }
    public class WebApplicationContext : ApplicationContext { }
    public static class WebSupport
    {
        public static string RendererAssembly { get { return null; } }
        public static Allabex.Core.Web.Containers.__Renderer Renderer { get { return null; } }
        public static void StartApplication(string domainObjectsAssemblyFile, Unity.IUnityContainer container, Assembly[] assemblies) { }
    }
    public static class ApplicationState { public static DateTime StartTime { get; set; } }
    public enum WebAuthorizationPolicy { Normal }
}
