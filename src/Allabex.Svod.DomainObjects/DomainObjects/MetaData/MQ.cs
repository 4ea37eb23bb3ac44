using System;
using System.Collections.Generic;
using Allabex.Core.Data;

namespace Allabex.Svod.DomainObjects.MetaData.MQ
{
    public class MQConnection { public MQConnection(string hostName, int port) { } }
    public class MQConnectionSettings
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public string QueueManagerName { get; set; }
        public string QueueName { get; set; }
        public string ChannelName { get; set; }
        public List<MQConnection> ConnectionNameList { get; set; }
    }
    public enum MQReportDataType { }
    public class MQReport
    {
        public string Data { get; set; }
        public MQReportDataType DataType { get; set; }
        public Allabex.Core.Collections.SerializableDictionary<string> Attributes { get; set; }
    }
}
