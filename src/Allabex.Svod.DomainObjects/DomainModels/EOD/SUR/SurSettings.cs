/*
 * Loads the gateway settings and describes one gateway request and the writer used for its XML.
 * SurSettings.Initialize reads the first sur_settings row and fills in any parts missing from the
 * gateway's MySQL connection string from the source's own connection. RequestInfo carries a
 * request's ids, error and parsed containers, and renders the immediate reply. SurXmlWriter puts
 * one prefix on every element and leaves out the XML declaration.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Allabex.Core.Data;
using Allabex.Svod.DomainModels.Abstract;
using MySql.Data.MySqlClient;

namespace Allabex.Svod.DomainModels.EOD.SUR
{
	/// <summary>
	/// Настройки шлюза СУР из таблицы sur_settings
	/// </summary>
	public class SurSettings
	{
		/// <summary>
		/// Строка подключения к БД шлюза (smev_skk_xchange_gate)
		/// </summary>
		public string MySQLConnectionString { get; private set; }
		public string Step1AnswerTemplate { get; private set; }
		public string Step3AnswerTemplate { get; private set; }
		public string Step4AnswerTemplate { get; private set; }
		public string Step6AnswerTemplate { get; private set; }

		/// <summary>
		/// Читает настройки; сервер, БД и учетная запись, не указанные в строке шлюза, берутся из источника СУР
		/// </summary>
		public void Initialize(DataSource dataSource)
		{
			// Only the first row is used; an empty table throws.
			var row = DbHelper.Table(dataSource, "select * from sur_settings").Rows[0];
			var connection = dataSource.Connection;
			// Server may carry a port after a colon; null means localhost.
			var server = (connection.Server ?? "localhost").Split(':');
			var builder = new MySqlConnectionStringBuilder(row["gate_connection_string"].ToString());
			if (string.IsNullOrEmpty(builder.Server))
			{
				builder.Server = server[0];
				// Server and port are taken only when the gateway string names no server. Example:
				// "db1:3307" gives db1 and port 3307, "db1" gives db1 and 3306, and null gives
				// localhost and 3306. A port that is not a number throws.
				builder.Port = server.Length > 1 ? uint.Parse(server[1]) : 3306;
			}
			if (string.IsNullOrEmpty(builder.Database))
			{
				builder.Database = connection.DataBase;
			}
			if (string.IsNullOrEmpty(builder.UserID))
			{
				// User and password are copied together, and only when the gateway string has no
				// user id; a password in the string without a user is replaced.
				builder.UserID = connection.UserName;
				builder.Password = connection.Password;
			}
			MySQLConnectionString = builder.ConnectionString;
			Step1AnswerTemplate = row["step1_answer_template"].ToString();
			Step3AnswerTemplate = row["step3_answer_template"].ToString();
			Step4AnswerTemplate = row["step4_answer_template"].ToString();
			// A NULL template becomes an empty string, as DBNull.ToString returns one.
			Step6AnswerTemplate = row["step6_answer_template"].ToString();
		}
	}

	/// <summary>
	/// Запрос шлюза: строка smev_skk_xchange_gate и разобранный бизнес-контейнер
	/// </summary>
	public class RequestInfo
	{
		public string MessageID { get; set; }
		public string NewID { get; set; }
		public string ErrorCode { get; set; }
		public string ErrorMessage { get; set; }
		public string FunctionName { get; set; }
		public string Base64Xml { get; set; }
		public string DecryptedXml { get; set; }
		public PutFTSVEDInformationInputData Step1 { get; set; }
		public string Step1MessageID { get; set; }
		public PutFTSFactInformationInputData Step3 { get; set; }
		public string Step3MessageID { get; set; }
		public PutRPNSanitaryControlInputData Step4 { get; set; }
		public string Step4MessageID { get; set; }
		public PutFTSFinalDecisionInputData Step6 { get; set; }
		public string Step6MessageID { get; set; }

		/// <summary>
		/// Немедленный ответ шлюзу: message_id, новый идентификатор ответа и ошибка, если есть
		/// </summary>
		public string GetXml(SurSettings settings)
		{
			// XElement skips null content, so the error elements appear only when ErrorCode is
			// set. The output is one line without indentation, for example
			// <response><message_id>a</message_id><new_id>b</new_id></response>.
			return new XElement("response",
				new XElement("message_id", MessageID),
				new XElement("new_id", NewID),
				string.IsNullOrEmpty(ErrorCode) ? null : new[] { new XElement("error_code", ErrorCode), new XElement("error_message", ErrorMessage) })
				.ToString(SaveOptions.DisableFormatting);
		}
	}

	/// <summary>
	/// Пишет все элементы с заданным префиксом, без объявления XML
	/// </summary>
	public class SurXmlWriter : XmlTextWriter
	{
		private readonly string m_prefix;

		public SurXmlWriter(string prefix, TextWriter writer) : base(writer)
		{
			m_prefix = prefix;
			// Namespace handling is off, so names with a colon are written as given and no xmlns
			// declarations are emitted.
			Namespaces = false;
		}

		/// <summary>
		/// Both overloads do nothing, so the output never starts with an XML declaration.
		/// </summary>
		public override void WriteStartDocument() { }

		public override void WriteStartDocument(bool standalone) { }

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			// The given prefix and namespace are dropped: with prefix s, any element body is
			// written as s:body.
			base.WriteStartElement(null, m_prefix + ":" + localName, null);
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			// Attributes keep their own prefix: xsi with type gives xsi:type, and no prefix leaves
			// the local name.
			base.WriteStartAttribute(null, string.IsNullOrEmpty(prefix) ? localName : prefix + ":" + localName, null);
		}
	}
}
