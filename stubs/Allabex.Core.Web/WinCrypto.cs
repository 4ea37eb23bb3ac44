using System;

namespace Allabex.Core.WinCrypto
{
    public class WinCryptoService { }
    public class CryptoModuleService { }
}
