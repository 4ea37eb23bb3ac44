using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Ajax.UnderwayMessaging
{
    public enum AjaxServerMessageType { SetWidgetProperty, OpenSavedFormByHyperLink }
    public enum ChooseBoxButtons { OK, Ok = OK }
    public enum ChooseIcons { Warn, Warning = Warn, Error }
    public static class ChooseBox
    {
        public static void Show(string message) { }
        public static void Show(string message, string caption, ChooseBoxButtons buttons, ChooseIcons icon) { }
    }
    public static class DesktopAlertManager
    {
        public static void ShowDesktopAlert(string title, string message, bool p3, Allabex.Core.__NullOnly p4, int timeoutMs, string buttonText, string jsHandler, bool p8) { }
    }
}
