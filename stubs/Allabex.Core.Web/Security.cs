using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Security
{
    public class AuthorizeEventArgs : EventArgs { public string UserName { get { return null; } } }
    public static class CryptoProvider
    {
        public static void RegisterWinCryptoService<T>() where T : new() { }
        public static void RegisterCryptoModuleService<T>() where T : new() { }
    }
    public static class CryptoManager { public static string Decrypt(string data) { return null; } }
}
