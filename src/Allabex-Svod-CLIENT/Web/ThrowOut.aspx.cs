/*
 * Extends ThrowOutView in the same way as the Outcast view: debug builds stop renderer preloading,
 * Svod values go onto the global object, and OnInit loads the Svod scripts with that flag. It also
 * turns smart-link attributes into view parameters. The node type chooses the target view, and
 * report types also pass on their form code.
 */
using System;
using System.Collections.Specialized;
using Allabex.Core;
using Allabex.Core.Collections;
using Allabex.Core.Identifiers;
using Allabex.Core.Serialization.Json.JavaScriptObjects;
using Allabex.Core.WebViews.Sencha5;
using Allabex.Core.Web.Views;
using Allabex.Svod.Web.Utils;

namespace Allabex.Svod.Web
{
    public class ThrowOut : ThrowOutView
    {
        public override WebViewConfig Config
        {
            get
            {
                WebViewConfig config = base.Config;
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

        protected override StringDictionary ProcessSmartLink(ObjectAttributeDictionary srcDict)
        {
            var result = new StringDictionary();

            var NodeSType = DictionaryHelper.GetStringValue(srcDict, "NodeSType");
            var Code = DictionaryHelper.GetStringValue(srcDict, "Code");

            // "list" gives ReportTaskListView with no form code, and "report" or "list_report"
            // give SavedFormView plus formCode from Code. Any other type, null included, matches
            // no case and returns an empty dictionary.
            switch (NodeSType)
            {
                case "list":
                    result.Add("view", "ReportTaskListView");
                    break;
                case "report":
                case "list_report":
                    result.Add("view", "SavedFormView");
                    result.Add("formCode", Code);
                    break;
            }
            return result;
        }
    }
}
