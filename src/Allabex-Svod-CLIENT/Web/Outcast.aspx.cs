/*
 * Extends OutcastView to stop renderer preloading in debug builds, set the Svod values on the
 * global object and load the Svod scripts. OnInit reads Config again and passes its flag on to
 * script loading.
 */
using Allabex.Core.WebViews.Sencha5;
using Allabex.Core.Web.Views;
using Allabex.Core.Serialization.Json.JavaScriptObjects;
using Allabex.Svod.Web.Utils;

namespace Allabex.Svod.Web
{
    public class Outcast : OutcastView
    {
        public override WebViewConfig Config
        {
            get
            {
                WebViewConfig config = base.Config;
                // Set on every read, so the flag is true exactly when the build is a debug build.
                config.PreventLoadRenderer = Allabex.Core.ApplicationContext.Current.IsDebugBuild;

                return config;
            }
        }

        protected override void OnGlobalObjectCreated(JavaScriptObject globalObject)
        {
            PerformanceUtils.SetSvodGlobals(globalObject);
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);

            WorkspaceView.LoadSvodScripts(Allabex.Core.Web.Scripts.PlatformScriptManager.GetCurrent(this.Page), this.Config.PreventLoadRenderer);
        }
    }
}
