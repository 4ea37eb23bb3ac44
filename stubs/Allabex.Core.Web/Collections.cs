using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Collections
{
    public interface ICollectionStore { bool Contains(string key); object this[string key] { get; set; } }
    [Serializable]
    public class SerializableDictionary<TKey> : Dictionary<TKey, object>
    {
        public void AddOrReplace(TKey key, object value) { }
    }
    public class ObjectAttributeDictionary { }
    public static class DictionaryHelper
    {
        public static ObjectAttributeDictionary DictionaryFromJson(string json) { return null; }
        public static T GetValueOrDefault<T>(ObjectAttributeDictionary dict, string key, T defaultValue) { return defaultValue; }
        public static string GetStringValue(ObjectAttributeDictionary dict, string key) { return null; }
    }
}
