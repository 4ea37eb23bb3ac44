// Заглушка платформы Allabex.Core.Collections: хранилища, словари и разбор JSON (через Newtonsoft.Json).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Allabex.Core.Collections
{
	public interface ICollectionStore
	{
		bool Contains(string key);
		object this[string key] { get; set; }
	}

	/// <summary>
	/// Потокобезопасное хранилище значений сессии
	/// </summary>
	public class CollectionStore : ICollectionStore
	{
		private readonly ConcurrentDictionary<string, object> m_items = new ConcurrentDictionary<string, object>();

		public bool Contains(string key)
		{
			return m_items.ContainsKey(key);
		}

		public object this[string key]
		{
			get { object value; return m_items.TryGetValue(key, out value) ? value : null; }
			set { m_items[key] = value; }
		}
	}

	[Serializable]
	public class SerializableDictionary<TKey> : Dictionary<TKey, object>
	{
		public SerializableDictionary() { }

		protected SerializableDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

		public void AddOrReplace(TKey key, object value)
		{
			this[key] = value;
		}
	}

	/// <summary>
	/// Словарь атрибутов объекта (имя - значение)
	/// </summary>
	public class ObjectAttributeDictionary : Dictionary<string, object>
	{
		public ObjectAttributeDictionary() : base(StringComparer.OrdinalIgnoreCase) { }
	}

	public static class DictionaryHelper
	{
		public static ObjectAttributeDictionary DictionaryFromJson(string json)
		{
			var result = new ObjectAttributeDictionary();
			var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
			if (values != null)
			{
				foreach (var pair in values)
				{
					var text = pair.Value as string;
					result[pair.Key] = text != null ? new Allabex.Core.Serialization.Json.JavaScriptObjects.JavaScriptString(text) : pair.Value;
				}
			}
			return result;
		}

		public static T GetValueOrDefault<T>(ObjectAttributeDictionary dict, string key, T defaultValue)
		{
			object value;
			if (dict == null || !dict.TryGetValue(key, out value) || value == null)
			{
				return defaultValue;
			}
			if (value is T)
			{
				return (T)value;
			}
			return typeof(T) == typeof(string) ? (T)(object)value.ToString() : (T)Convert.ChangeType(value.ToString(), typeof(T));
		}

		public static string GetStringValue(ObjectAttributeDictionary dict, string key)
		{
			return GetValueOrDefault<string>(dict, key, null);
		}
	}
}
