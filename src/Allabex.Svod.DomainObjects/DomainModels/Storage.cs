using Allabex.Core.DomainModels.Storage;

namespace Allabex.Svod.DomainModels.Storage
{
    /// <summary>
    /// Непрочитанные новости пользователей (LINK, COUNT)
    /// </summary>
    public class CommonNewsStorageKey : StorageKey { public static CommonNewsStorageKey Instance { get; } = new CommonNewsStorageKey(); }

    /// <summary>
    /// Непрочитанные новости ленты пользователей (LINK, COUNT)
    /// </summary>
    public class CommonSocialNewsStorageKey : StorageKey { public static CommonSocialNewsStorageKey Instance { get; } = new CommonSocialNewsStorageKey(); }

    /// <summary>
    /// Протоколы ошибок пользователей (USER_LINK, PROTOCOL)
    /// </summary>
    public class ProtocolStorageKey : StorageKey { public static ProtocolStorageKey Instance { get; } = new ProtocolStorageKey(); }
}
