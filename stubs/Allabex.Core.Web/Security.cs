using System;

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
