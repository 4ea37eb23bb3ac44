using System;

namespace Allabex.Core.Security
{
    /// <summary>
    /// Данные входа: логин, пароль и БД (OnBeforeLogIn может ее подменить)
    /// </summary>
    public class AuthorizeEventArgs : EventArgs
    {
        public AuthorizeEventArgs(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string DataBase { get; set; }
    }
    /// <summary>
    /// Службы подписи (криптомодуль работает в браузере; здесь хранятся зарегистрированные службы)
    /// </summary>
    public static class CryptoProvider
    {
        public static object WinCryptoService { get; private set; }
        public static object CryptoModuleService { get; private set; }

        public static void RegisterWinCryptoService<T>() where T : new()
        {
            WinCryptoService = new T();
        }

        public static void RegisterCryptoModuleService<T>() where T : new()
        {
            CryptoModuleService = new T();
        }
    }
    public static class CryptoManager { public static string Decrypt(string data) { return null; } }
}
