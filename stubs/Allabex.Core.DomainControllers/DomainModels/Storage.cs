// Заглушка платформы Allabex.Core.DomainModels.Storage: общее хранилище наборов данных в памяти процесса.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Core.DomainModels.Storage
{
	public abstract class StorageKey { }

	/// <summary>
	/// Общее для всех сессий хранилище наборов данных в памяти процесса
	/// </summary>
	public class DictionaryStorage
	{
		private static readonly ConcurrentDictionary<StorageKey, DataSet> m_data = new ConcurrentDictionary<StorageKey, DataSet>();

		public static DictionaryStorage Current { get; } = new DictionaryStorage();

		public static void Put(StorageKey key, DataSet data)
		{
			m_data[key] = data;
		}

		public DataSet Get(StorageKey key)
		{
			DataSet data;
			return m_data.TryGetValue(key, out data) ? data : null;
		}
	}
}
