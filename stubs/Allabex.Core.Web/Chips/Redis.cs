// Заглушка платформы Allabex.Core.Chips.Redis: сервера Redis нет, сессии остаются в памяти процесса (SessionStore).
namespace Allabex.Core.Chips.Redis
{
	public static class Redis
	{
		public static void Register() { }
	}
}

namespace Allabex.Core.Chips.Redis.StackExchange
{
	public static class RedisSe
	{
		public static void Register() { }
	}
}
