/*
 * Sends one report as a string message to an IBM MQ queue and records the outcome in the task
 * state's ResultText. An MQ failure becomes result text instead of an exception.
 */
using System;
using System.Collections;
using System.Linq;
using Allabex.Core.Tasks;
using Allabex.Svod.DomainObjects.MetaData.MQ;
using IBM.WMQ;

namespace Allabex.Svod.DomainPresenters.Tasks
{
	/// <summary>
	/// Задачи обмена через IBM MQ
	/// </summary>
	public static class MQTasks
	{
		/// <summary>
		/// Помещает отчет в очередь: данные, тип данных и атрибуты - свойства сообщения
		/// </summary>
		[Task("Svod.SendMessageQuery")]
		public static TaskState SendMessageQuery(MQConnectionSettings settings, MQReport report, TaskState state)
		{
			// A missing state is replaced by a new one, so the caller always gets a state back.
			state = state ?? new TaskState();
			// Hosts are joined as host(port) pairs separated by commas; for example, a on 1414 and
			// b on 1415 give a(1414),b(1415).
			var properties = new Hashtable
			{
				{ MQC.CONNECTION_NAME_PROPERTY, string.Join(",", settings.ConnectionNameList.Select(c => string.Format("{0}({1})", c.HostName, c.Port))) },
				{ MQC.CHANNEL_PROPERTY, settings.ChannelName },
				{ MQC.USER_ID_PROPERTY, settings.UserId },
				{ MQC.PASSWORD_PROPERTY, settings.Password }
			};
			try
			{
				var manager = new MQQueueManager(settings.QueueManagerName, properties);
				var queue = manager.AccessQueue(settings.QueueName, MQC.MQOO_OUTPUT);
				var message = new MQMessage { Format = MQC.MQFMT_STRING };
				message.SetStringProperty("DataType", report.DataType.ToString());
				// Each attribute value is converted to text and sent as a message property
				// alongside DataType, which holds Xml or Json.
				foreach (var attribute in report.Attributes)
				{
					message.SetStringProperty(attribute.Key, Convert.ToString(attribute.Value));
				}
				message.WriteString(report.Data);
				queue.Put(message);
				manager.Disconnect();
				state.ResultText = string.Format("Сообщение помещено в очередь {0} менеджера {1}", settings.QueueName, settings.QueueManagerName);
			}
			catch (MQException ex)
			{
				// Only MQException is caught and its reason code goes into the text; any other
				// exception leaves the method.
				state.ResultText = string.Format("Ошибка передачи в MQ (менеджер {0}): {1}, код причины {2}", settings.QueueManagerName, ex.Message, ex.ReasonCode);
			}
			return state;
		}
	}
}
