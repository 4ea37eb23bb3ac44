using System.Collections.Generic;
using Allabex.Core.Collections;

namespace Allabex.Svod.DomainObjects.MetaData.MQ
{
	/// <summary>
	/// Адрес MQ-сервера
	/// </summary>
	public class MQConnection
	{
		public MQConnection(string hostName, int port)
		{
			HostName = hostName;
			Port = port;
		}

		public string HostName { get; private set; }

		public int Port { get; private set; }
	}

	/// <summary>
	/// Параметры соединения с менеджером очереди
	/// </summary>
	public class MQConnectionSettings
	{
		public string UserId { get; set; }

		public string Password { get; set; }

		public string QueueManagerName { get; set; }

		public string QueueName { get; set; }

		public string ChannelName { get; set; }

		public List<MQConnection> ConnectionNameList { get; set; }
	}

	/// <summary>
	/// Тип передаваемых данных
	/// </summary>
	public enum MQReportDataType
	{
		Xml,
		Json
	}

	/// <summary>
	/// Отчет для передачи в MQ: данные, их тип и атрибуты DWH-сообщения
	/// </summary>
	public class MQReport
	{
		public string Data { get; set; }

		public MQReportDataType DataType { get; set; }

		public SerializableDictionary<string> Attributes { get; set; }
	}
}
