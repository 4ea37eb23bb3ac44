using System;

namespace Allabex.Svod.DomainModels.Storage
{
    public class CommonNewsStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static CommonNewsStorageKey Instance { get { return null; } } }
    public class CommonSocialNewsStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static CommonSocialNewsStorageKey Instance { get { return null; } } }
    public class ProtocolStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static ProtocolStorageKey Instance { get { return null; } } }
}
