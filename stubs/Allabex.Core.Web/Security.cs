// Заглушка платформы Allabex.Core.Security: данные входа, службы подписи и шифрование AES (ключ CryptoKey).
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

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

	/// <summary>
	/// Симметричное шифрование (AES) строк ключом из web.config (appSettings CryptoKey); результат - Base64 (вектор + шифр)
	/// </summary>
	public static class CryptoManager
	{
		public static string Encrypt(string data)
		{
			using (var aes = Create())
			{
				var bytes = Encoding.UTF8.GetBytes(data);
				return Convert.ToBase64String(aes.IV.Concat(aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length)).ToArray());
			}
		}

		public static string Decrypt(string data)
		{
			var bytes = Convert.FromBase64String(data);
			using (var aes = Create())
			{
				aes.IV = bytes.Take(16).ToArray();
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(bytes, 16, bytes.Length - 16));
			}
		}

		private static Aes Create()
		{
			var aes = Aes.Create();
			using (var sha = SHA256.Create())
			{
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["CryptoKey"]));
			}
			return aes;
		}
	}
}
