// Заглушка платформы Allabex.Core.Serialization: XML и JSON (JSON через Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Allabex.Core.Serialization
{
	public static class Serializer
	{
		public static string XmlSerializeToString(object obj, Encoding encoding)
		{
			using (var stream = new MemoryStream())
			{
				using (var writer = new XmlTextWriter(stream, encoding))
				{
					new XmlSerializer(obj.GetType()).Serialize(writer, obj);
				}
				return encoding.GetString(stream.ToArray());
			}
		}
	}
}

namespace Allabex.Core.Serialization.Json
{
	/// <summary>
	/// Преобразователь объекта в словарь для записи в JSON
	/// </summary>
	public abstract class JavaScriptConverter
	{
		public abstract IEnumerable<Type> SupportedTypes { get; }

		public abstract IDictionary<string, object> Serialize(object obj);

		/// <summary>
		/// JSON значения: объект поддерживаемого типа проходит через преобразователь
		/// </summary>
		public static string ToJson(object value, IEnumerable<JavaScriptConverter> converters)
		{
			var converter = (converters ?? Enumerable.Empty<JavaScriptConverter>()).FirstOrDefault(c => value != null && c.SupportedTypes.Any(t => t.IsInstanceOfType(value)));
			return JsonConvert.SerializeObject(converter != null ? converter.Serialize(value) : value);
		}
	}
}

namespace Allabex.Core.Serialization.Json.JavaScriptObjects
{
	/// <summary>
	/// Объект JavaScript: ToString дает его JSON
	/// </summary>
	public class JavaScriptObject : Dictionary<string, object>
	{
		public void Set(string name, object value)
		{
			this[name] = value;
		}

		public override string ToString()
		{
			return JsonConvert.SerializeObject(this);
		}
	}

	[JsonConverter(typeof(JavaScriptStringJsonConverter))]
	public class JavaScriptString
	{
		private readonly string m_value;

		public JavaScriptString(string value)
		{
			m_value = value;
		}

		public override string ToString()
		{
			return m_value;
		}
	}

	internal class JavaScriptStringJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType) { return objectType == typeof(JavaScriptString); }

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return new JavaScriptString((string)reader.Value);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(value.ToString());
		}
	}
}
