// Заглушка платформы Allabex.Core.Logging и Allabex.NLogLogging: журналы через NLog.
using System;
using System.Data.Common;
using System.IO;
using Allabex.Core.Utils;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Allabex.Core.Logging
{
	public interface ILog
	{
		void InfoFormat(string format, params object[] args);
		void Error(string message, Exception ex);
		void Warn(string message, Exception ex);
	}

	public interface ITextLogger
	{
		void Trace(string message);
	}

	internal class NLogLog : ILog, ITextLogger
	{
		private readonly Logger m_logger = LogManager.GetLogger("Main");

		public void InfoFormat(string format, params object[] args) { m_logger.Info(format, args); }
		public void Error(string message, Exception ex) { m_logger.Error(ex, message); }
		public void Warn(string message, Exception ex) { m_logger.Warn(ex, message); }
		public void Trace(string message) { m_logger.Info(message); }
	}

	public static class Loggers
	{
		private static readonly NLogLog m_main = new NLogLog();

		public static ILog Main
		{
			get { return m_main; }
		}

		/// <summary>
		/// Файловый журнал: Logs/log&lt;yyyyMMdd&gt;.txt в каталоге данных приложения
		/// </summary>
		public static void ConfigureFileLogger()
		{
			var config = new LoggingConfiguration();
			var target = new FileTarget("file")
			{
				FileName = Path.Combine(PathHelper.ApplicationDataPath, "Logs", "log${date:format=yyyyMMdd}.txt"),
				Layout = "${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}",
				KeepFileOpen = false
			};
			config.AddRuleForAllLevels(target);
			LogManager.Configuration = config;
		}
	}
}

namespace Allabex.NLogLogging
{
	public static class NLogDbConfigurator
	{
		/// <summary>
		/// Журнал в таблицу LOG базы SQLite Logs/log.db через соединение заданного типа
		/// </summary>
		public static void Configure<TConnection>() where TConnection : DbConnection, new()
		{
			var config = new LoggingConfiguration();
			var target = new DatabaseTarget("db")
			{
				DBProvider = typeof(TConnection).AssemblyQualifiedName,
				ConnectionString = "Data Source=" + Path.Combine(PathHelper.ApplicationDataPath, "Logs", "log.db"),
				CommandText = "insert into LOG (DATE, LEVEL, MESSAGE) values (@date, @level, @message)"
			};
			target.Parameters.Add(new DatabaseParameterInfo("@date", "${longdate}"));
			target.Parameters.Add(new DatabaseParameterInfo("@level", "${level}"));
			target.Parameters.Add(new DatabaseParameterInfo("@message", "${message} ${exception:format=tostring}"));
			target.InstallDdlCommands.Add(new DatabaseCommandInfo { Text = "create table if not exists LOG (DATE text, LEVEL text, MESSAGE text)" });
			config.AddRuleForAllLevels(target);
			LogManager.Configuration = config;
		}
	}
}
