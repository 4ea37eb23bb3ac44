// Заглушка клиента IBM MQ (IBM.WMQ): менеджер очереди - папка в корне MQRoot (web.config), сообщение - файл в папке очереди (свойства имя=значение, пустая строка, данные).
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Text;

namespace IBM.WMQ
{
	/// <summary>
	/// In this stub client, a queue manager is a folder under MQRoot and Put writes a file. The
	/// properties table is ignored and Disconnect does nothing, unlike the IBM client.
	/// </summary>
	public static class MQC
	{
		public const string CONNECTION_NAME_PROPERTY = "connectionName", CHANNEL_PROPERTY = "channel", USER_ID_PROPERTY = "userID", PASSWORD_PROPERTY = "password", MQFMT_STRING = "MQSTR   ";
		public const int MQOO_OUTPUT = 16;
	}

	public class MQException : Exception
	{
		public MQException(int reasonCode, string reason) : base(reason)
		{
			ReasonCode = reasonCode;
		}

		public int ReasonCode { get; private set; }
	}

	public class MQQueueManager
	{
		private readonly string m_path;

		public MQQueueManager(string name, Hashtable properties)
		{
			m_path = Path.Combine(ConfigurationManager.AppSettings["MQRoot"], name ?? "");
			if (string.IsNullOrEmpty(name) || !Directory.Exists(m_path))
			{
				throw new MQException(2058, "MQRC_Q_MGR_NAME_ERROR");
			}
		}

		public MQQueue AccessQueue(string name, int openOptions)
		{
			return new MQQueue { m_path = Directory.CreateDirectory(Path.Combine(m_path, name)).FullName };
		}

		public void Disconnect() { }
	}

	public class MQQueue
	{
		internal string m_path;

		public void Put(MQMessage message)
		{
			File.WriteAllText(Path.Combine(m_path, Guid.NewGuid().ToString("N") + ".msg"), message.m_properties.Append("\n").Append(message.m_data).ToString());
		}
	}

	public class MQMessage
	{
		internal readonly StringBuilder m_properties = new StringBuilder(), m_data = new StringBuilder();

		public string Format
		{
			set { SetStringProperty("Format", value); }
		}

		public void SetStringProperty(string name, string value)
		{
			m_properties.AppendFormat("{0}={1}\n", name, value);
		}

		public void WriteString(string value)
		{
			m_data.Append(value);
		}
	}
}
