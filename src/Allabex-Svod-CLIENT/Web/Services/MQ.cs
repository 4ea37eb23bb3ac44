using System.Collections.Generic;
using System.Web;
using System.Web.Services;

using Allabex.Core.Collections;
using Allabex.Core.Serialization;
using Allabex.Core.Tasks;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainObjects.MetaData.MQ;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Публикация отчётных данных в очередь поставщика для DWH через MQ
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class MQ : Handler
    {
        /// <summary>
        /// Передача отчетных данных через MQ
        /// userId: Код пользователя для установки связи с MQ-сервером
        /// password: Пароль пользователя для установки связи с MQ-сервером
        /// qmName: Имя менеджера очереди
        /// qName: Имя очереди
        /// cName: Имя канала
        /// hName: Имя хоста
        /// port: Порт MQ-сервера
        /// dataType: Тип передаваемых данных
        /// data: XML с отчетом
        /// attributes: Атрибуты DWH-сообщения
        /// </summary>
        public string Run(string userId, 
                          string password, 
                          string qmName, 
                          string qName, 
                          string cName, 
                          string hName, 
                          int port, 
                          string data,
                          int dataType, 
                          SerializableDictionary<string> attributes)
        {
            var connectionSettings = new MQConnectionSettings();
            connectionSettings.UserId = userId;
            connectionSettings.Password = password;
            connectionSettings.QueueManagerName = qmName;
            connectionSettings.QueueName = qName;
            connectionSettings.ChannelName = cName;
            // Only one host and port pair goes into the connection list.
            connectionSettings.ConnectionNameList = new List<MQConnection>(new[] { new MQConnection(hName, port) });

            var report = new MQReport();
            report.Data = data;
            // The int is cast without a range check. A value outside the enum's defined members
            // still casts and is passed on.
            report.DataType = (MQReportDataType)dataType;
            report.Attributes = attributes;

            // Runs the task registered as "Svod.SendMessageQuery" with no third argument. The
            // caller gets its result text, not a status code.
            var task = (TaskState)TaskProvider.Tasks["Svod.SendMessageQuery"].Execute(connectionSettings, report, null);

            return task.ResultText;
        }
    }
}
