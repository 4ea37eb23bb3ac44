/*
 * Handles gateway requests: parses the request XML, stores each function's business container as a
 * row in its own table, and writes the answer back into the gateway exchange table in MySQL. Put
 * is the shared step behind the four Put methods. It derives columns from the container's
 * properties and returns the new row's id as both the response link and the record number.
 * ValidateXml reports a parse failure through RequestInfo rather than an exception, and
 * ValidateAndSendAnswer logs write failures instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Logging;
using Allabex.Svod.DomainModels.Abstract;
using MySql.Data.MySqlClient;

namespace Allabex.Svod.DomainModels.EOD.SUR
{
	/// <summary>
	/// Модель шлюза СМЭВ СУР: сохраняет запросы функций и отдает ответы шлюзу
	/// </summary>
	public class SURModel : SimpleModelBase
	{
		/// <summary>
		/// Кодировка запросов в base64
		/// </summary>
		public static Encoding Encoding { get { return Encoding.UTF8; } }

		/// <summary>
		/// Разбирает запрос; на некорректном XML заполняет ошибку запроса
		/// </summary>
		public XmlDocument ValidateXml(SurSettings settings, RequestInfo info, string xml)
		{
			var document = new XmlDocument();
			try
			{
				// On a parse failure the empty document is still returned, so callers learn of the
				// error only through info.ErrorCode.
				document.LoadXml(xml);
			}
			catch (XmlException exc)
			{
				info.ErrorCode = "ERR_XML_FORMAT";
				info.ErrorMessage = $"Некорректный XML запроса: {exc.Message}";
			}
			return document;
		}

		public SurOutput<PutFTSVEDInformationOutputDataInner> PutFTSVEDInformation(SurSettings settings, CommandArguments args, string xml, string messageId, PutFTSVEDInformationInputObject input)
		{
			// The VED and fact functions also store the gateway message id; the sanitary control
			// and final decision functions store null in gate_message_id.
			return Put<PutFTSVEDInformationOutputDataInner>(args, "sur_ved_information", xml, messageId, input.MessageID, input.TKMVContent);
		}

		public SurOutput<PutFTSFactInformationOutputDataInner> PutFTSFactInformation(CommandArguments args, string xml, string messageId, PutFTSFactInformationInputObject input)
		{
			return Put<PutFTSFactInformationOutputDataInner>(args, "sur_fact_information", xml, messageId, input.MessageID, input.TKMVContent);
		}

		public SurOutput<PutRPNSanitaryControlOutputDataInner> PutRPNSanitaryControl(CommandArguments args, string xml, PutRPNSanitaryControlInputObject input)
		{
			return Put<PutRPNSanitaryControlOutputDataInner>(args, "sur_sanitary_control", xml, null, input.MessageID, input.TKMVContent);
		}

		public SurOutput<PutFTSFinalDecisionOutputDataInner> PutFTSFinalDecision(CommandArguments args, string xml, PutFTSFinalDecisionInputObject input)
		{
			return Put<PutFTSFinalDecisionOutputDataInner>(args, "sur_final_decision", xml, null, input.MessageID, input.TKMVContent);
		}

		/// <summary>
		/// Проверяет ответ (не XML - отказ с ошибкой) и записывает его в строку шлюза для отправки
		/// </summary>
		public void ValidateAndSendAnswer(SurSettings settings, RequestInfo info, string xmlResponse, int responseLink, string responseType, bool send)
		{
			try
			{
				// Only a Response is parsed; other types pass through unchecked. Invalid XML turns
				// the answer into a Reject whose body is the error text.
				if (responseType == "Response")
				{
					new XmlDocument().LoadXml(xmlResponse);
				}
			}
			catch (XmlException exc)
			{
				responseType = "Reject";
				xmlResponse = $"Ответ на message_id = {info.MessageID} не является корректным XML: {exc.Message}";
			}
			try
			{
				if (send)
				{
					// With send false nothing is written. The gateway row is found by
					// req_message_id; if none matches, nothing is updated and no error is raised.
					MySqlHelper.ExecuteNonQuery(settings.MySQLConnectionString, @"update smev_skk_xchange_gate set resp_message_id = @id,
resp_type = @type, resp_xml = @xml, resp_link = @link, resp_date = now() where req_message_id = @messageId",
						new MySqlParameter("@id", info.NewID), new MySqlParameter("@type", responseType), new MySqlParameter("@xml", xmlResponse),
						new MySqlParameter("@link", responseLink), new MySqlParameter("@messageId", info.MessageID));
				}
			}
			catch (Exception exc)
			{
				// Errors are logged with the message id and swallowed, so the caller goes on as if
				// the answer was sent.
				Loggers.Main.Error($"СУР: не записан ответ на message_id = {info.MessageID}", exc);
			}
		}

		// сохраняет запрос и поля контейнера (столбцы по именам свойств: RegNumber - reg_number)
		private SurOutput<T> Put<T>(CommandArguments args, string table, string xml, string gateMessageId, string messageId, SurInputData content) where T : SurOutputData, new()
		{
			var properties = content.GetType().GetProperties();
			// An underscore goes before each capital letter except the first, then everything is
			// lower-cased. RegNumber becomes reg_number, TnvedCode becomes tnved_code, and a run
			// like ABc becomes a_bc.
			var columns = properties.Select(p => Regex.Replace(p.Name, "(?<=.)([A-Z])", "_$1").ToLowerInvariant());
			// Parameters @p0 to @p2 hold the gateway message id, the message id and the XML, and
			// the properties follow from @p3. Columns and values come from the same property
			// array, so they stay in step. Example: PutFTSFactInformationInputData has three
			// properties counting the inherited RegNumber, giving @p3 to @p5.
			var sql = $"insert into {table} (gate_message_id, message_id, request_xml, {string.Join(", ", columns)}) values (@p0, @p1, @p2"
				+ string.Concat(properties.Select((p, i) => ", @p" + (i + 3))) + "); select last_insert_id();";
			var values = new object[] { gateMessageId, messageId, xml }.Concat(properties.Select(p => p.GetValue(content))).ToArray();
			// The statement ends with select last_insert_id(), so Scalar returns the id of the
			// inserted row.
			var link = Convert.ToInt32(DbHelper.Scalar(args.DataSource, sql, values));
			// The response reuses the request's message id and registration number; the new row id
			// goes into both ResponseLink and RecordNumber.
			return new SurOutput<T> { MessageID = messageId, ResponseLink = link, TKMVContent = new T { RegNumber = content.RegNumber, RecordNumber = link } };
		}
	}
}
