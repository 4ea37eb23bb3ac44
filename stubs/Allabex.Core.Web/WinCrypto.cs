// Заглушка платформы Allabex.Core.WinCrypto: службы подписи (подпись выполняет криптомодуль в браузере).
using System;

namespace Allabex.Core.WinCrypto
{
	public class WinCryptoService { }
	public class CryptoModuleService { }
}
