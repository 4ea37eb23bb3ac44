/*
 * Plays the part of an exchange gate. A request row goes into a MariaDB table, the site's RPNSUR
 * handler is called with the message id, and the same row is polled for the response. Get wraps
 * content in a request envelope, stores it as base64 and returns the id followed by the handler's
 * answer, so tests can recover the id from the first 36 characters.
 */
using System;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class SurTests
	{
		// MariaDB из scripts/start: порт сайта + 2, БД и логин sur
		private static readonly string m_db = $"Server=127.0.0.1;Port={new Uri(Site.Url).Port + 2};Database=sur;User Id=sur;Password=sur;CharacterSet=utf8mb4";

		private static string Get(string function, string content)
		{
			var id = Guid.NewGuid().ToString();
			// The function name forms both the root element and, in callers, the content element
			// names.
			var xml = $"<tns:{function}Request xmlns:tns=\"urn:rpnsur\" xmlns:ns2=\"urn:smev\"><ns2:MessageID>{id}</ns2:MessageID>{content}</tns:{function}Request>";
			MySqlHelper.ExecuteNonQuery(m_db, "insert into smev_skk_xchange_gate (req_message_id, req_function, req_base64_xml) values (@p0, @p1, @p2)",
				new MySqlParameter("@p0", id), new MySqlParameter("@p1", function), new MySqlParameter("@p2", Convert.ToBase64String(Encoding.UTF8.GetBytes(xml))));
			return id + Site.Get("Services/RPNSUR.ashx?message_id=" + id);
		}

		[Theory]
		[InlineData("PutFTSVEDInformation", "<tns:TnvedCode>0201</tns:TnvedCode>")]
		[InlineData("PutFTSFactInformation", "<tns:ArrivalDate>2026-03-01</tns:ArrivalDate>")]
		[InlineData("PutRPNSanitaryControl", "<tns:ControlResult>Соответствует</tns:ControlResult>")]
		[InlineData("PutFTSFinalDecision", "<tns:DecisionCode>10</tns:DecisionCode>")]
		public void FunctionAnswers(string function, string fields)
		{
			var answer = Get(function, $"<tns:{function}TKMVContent><tns:RegNumber>Р-1</tns:RegNumber>{fields}</tns:{function}TKMVContent>");
			var id = answer.Substring(0, 36);
			Assert.Contains($"<message_id>{id}</message_id>", answer);
			string gate = null;
			// Polls up to 50 times at 200 ms, about ten seconds. MySQL concat returns null while
			// either response column is null, so the loop ends only when both are filled.
			for (var i = 0; i < 50 && gate == null; i++)
			{
				Thread.Sleep(200);
				gate = MySqlHelper.ExecuteScalar(m_db, $"select concat(resp_type, resp_xml) from smev_skk_xchange_gate where req_message_id = '{id}'") as string;
			}
			// The row must hold type "Response" followed by XML that echoes the function, message
			// id and registration number.
			Assert.StartsWith($"Response<RPNSUR:{function}Response", gate);
			Assert.Contains($"<RPNSUR:MessageID>{id}</RPNSUR:MessageID>", gate);
			Assert.Contains("<RPNSUR:RegNumber>Р-1</RPNSUR:RegNumber>", gate);
		}

		[Fact]
		public void UnknownIdNotFound()
		{
			Assert.Contains("<error_code>ERR_SQL_NOT_FOUND</error_code>", Site.Get("Services/RPNSUR.ashx?message_id=" + Guid.NewGuid()));
		}

		[Fact]
		public void UnhandledFunctionRefused()
		{
			// The refusal names the function in lower case, so "GetStatus" appears as "getstatus".
			Assert.Contains("Не обрабатывается функция getstatus", Get("GetStatus", ""));
		}

		[Fact]
		public void NoBusinessContainerRefused()
		{
			// Empty content leaves no business container to recognize.
			Assert.Contains("Не распознается содержимое бизнес-контейнера", Get("PutFTSFinalDecision", ""));
		}
	}
}
