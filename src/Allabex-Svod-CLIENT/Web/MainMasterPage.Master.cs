/*
 * Builds the shared page shell for the client. During initialization it writes theme stylesheet
 * links, the window title and favicon links into the page header. It then registers scripts from
 * the httpmodule and CryptoModule folders with the page's script manager. Stylesheet links come
 * from scanning the theme folder on disk, and only on Unix hosts. The debug placeholder is shown
 * only to authorized, non-anonymous users.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Allabex.Core.Configuration;
using Allabex.Core.Web.Scripts;
using Allabex.Core.Utils;
using Allabex.Core;
using System.Collections.Generic;
using System.IO;
using Allabex.Core.WebViews.Sencha5;
using Allabex.Core.Native.Cross;
using Allabex.Core.Web.Utils;

namespace Allabex.Svod.Web
{
    public class MainMasterPage : MasterPage
    {
        protected HtmlForm form;
        protected PlatformScriptManager m_psm;
        /// <summary>
        /// Made visible only when the application is not non-authorized and the current user is not
        /// anonymous, as set at the end of OnInit.
        /// </summary>
        protected ContentPlaceHolder debugContent;
        protected ContentPlaceHolder content;

        private string Title
        {
            // Joins the configured application name and the context version, e.g. "App" and "2.1"
            // give "App 2.1"; with no current context the version is empty and the result is "App
            // " with a trailing space.
            get
            {
                ApplicationContext currentContext = ApplicationContext.Current;

                string apVersion = currentContext != null
                    ? currentContext.ApplicationVersion
                    : string.Empty;

                string title = string.Format("{0} {1}"
                    , SystemSettings.Config.UserApplicationName
                    , apVersion);
                return title;
            }
        }

        private string FavIcon
        {
            // Reading this adds the shortcut-icon link to the header itself and returns a second
            // rel="icon" link, so the one read in OnInit leaves both links in the header.
            get
            {
                string favIcon = string.Format("<link rel=\"shortcut icon\" href=\"{0}\" type=\"image/x-icon\"/>", UriHelper.GetRelativeToHost("~/favicon.ico"));

                this.Page.Header.Controls.Add(new LiteralControl(favIcon));

                favIcon = string.Format("<link rel=\"icon\" href=\"{0}\" type=\"image/x-icon\"/>", UriHelper.GetRelativeToHost("~/favicon.ico"));

                return favIcon;
            }
        }

        private static IEnumerable<string> StyleLinks
        {
            // Empty on non-Unix hosts and for any theme but Classic or Crisp; otherwise one link
            // per .css file in that theme's folder, or none if the folder is missing.
            get
            {
                if (!Platform.IsUnix)
                {
                    return new List<string>();
                }

                string theme = WebThemesHelper.GetCurrentTheme().Name;

                if (theme == "Classic" || theme == "Crisp")
                {
                    // Replace strips every "/bin", e.g. "/srv/site/bin" becomes "/srv/site", the
                    // folder under which App_Themes is looked up.
                    string serverPath = WebPathHelper.ApplicationPhysicalPath.Replace("/bin", string.Empty);

                    var dirInfo = new DirectoryInfo(string.Format("{0}/App_Themes/{1}", serverPath, theme));
                    var links = new List<string>();
                    if (dirInfo.Exists)
                    {
                        foreach (FileInfo file in dirInfo.GetFiles("*.css"))
                        {
                            links.Add(string.Format("<link href=\"App_Themes/{0}/{1}\" type=\"text/css\" rel=\"stylesheet\" />"
                                , theme, file.Name));
                        }
                    }

                    return links;
                }

                return new List<string>();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            foreach (string link in StyleLinks)
            {
                this.Page.Header.Controls.Add(new LiteralControl(link));
            }

            this.Page.Title = Title;
            this.Page.Header.Controls.Add(new LiteralControl(FavIcon));

            this.RegisterCryptoModule();

            // Reads ApplicationContext.Current with no null check, so a current context must exist
            // here.
            debugContent.Visible = !ApplicationContext.Current.NonAuthorizedApplication && !ApplicationContext.Current.IsAnonymousUser;
        }


        private void RegisterCryptoModule()
        {
            // All includes share priority 100; the first argument is the registration key and the
            // second the relative path, so Initor.js and DataForSignView.js load the
            // CryptoModule.-prefixed files.
            PlatformScriptManager manager = PlatformScriptManager.GetCurrent(this.Page);
            const int priority = 100;
            const string httpModulePath = "JavaScript/httpmodule/";
            manager.RegisterScriptInclude("lavanda_crypto.js", httpModulePath + "lavanda_crypto.js", priority);
            manager.RegisterScriptInclude("lavanda_mod.js", httpModulePath + "lavanda_mod.js", priority);
            manager.RegisterScriptInclude("lavanda_npx.js", httpModulePath + "lavanda_npx.js", priority);
            manager.RegisterScriptInclude("lavanda.js", httpModulePath + "lavanda.js", priority);
            manager.RegisterScriptInclude("signer_gui.js", httpModulePath + "signer_gui.js", priority);
            manager.RegisterScriptInclude("signer.js", httpModulePath + "signer.js", priority);

            const string cryptoModulePath = "JavaScript/CryptoModule/";
            manager.RegisterScriptInclude("formSigner.js", cryptoModulePath + "formSigner.js", priority);
            manager.RegisterScriptInclude("requestServer.js", cryptoModulePath + "requestServer.js", priority);
            manager.RegisterScriptInclude("Initor.js", cryptoModulePath + "CryptoModule.Initor.js", priority);
            manager.RegisterScriptInclude("DataForSignView.js", cryptoModulePath + "CryptoModule.DataForSignView.js", priority);
        }
    }
}
