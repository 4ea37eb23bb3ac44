/*
 * Singleton keys for DictionaryStorage entries; NewsModel.HasCachedCommonNews reads the common
 * news table through CommonNewsStorageKey.Instance and filters it on column link.
 */
using Allabex.Core.DomainModels.Storage;

namespace Allabex.Svod.DomainModels.Storage
{
	// Новости пользователей (link, count), протоколы ошибок (USER_LINK, PROTOCOL)
	public class CommonNewsStorageKey : StorageKey { public static CommonNewsStorageKey Instance { get; } = new CommonNewsStorageKey(); }
	public class CommonSocialNewsStorageKey : StorageKey { public static CommonSocialNewsStorageKey Instance { get; } = new CommonSocialNewsStorageKey(); }
	public class ProtocolStorageKey : StorageKey { public static ProtocolStorageKey Instance { get; } = new ProtocolStorageKey(); }
}
