// Заглушка платформы Allabex.Core.Personalization: профили пользователей в памяти процесса.
using System.Collections.Concurrent;

namespace Allabex.Core.Personalization
{
	public class ProfileProvider
	{
		private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> m_profiles = new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

		public static ProfileProvider Current { get; } = new ProfileProvider();

		/// <summary>
		/// Профиль пользователя (null - текущего)
		/// </summary>
		public ConcurrentDictionary<string, object> Profile(string userName = null)
		{
			return m_profiles.GetOrAdd(userName ?? ApplicationContext.Current.UserName ?? "", n => new ConcurrentDictionary<string, object>());
		}

		public void Clear(string userName, string key)
		{
			if (key == null)
				Profile(userName).Clear();
			else
				Profile(userName).TryRemove(key, out _);
		}
	}
}
