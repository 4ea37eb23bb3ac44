/*
 * Drives the site's Egrul and MQ web services over HTTP and checks the text they return. Egrul
 * posts form fields, including a lookup service address on a local port derived from
 * SVOD_PORT_BASE. MQ posts a JSON body in which only the queue manager and queue names vary. The
 * successful put test then finds the run directory and reads the single message file written for
 * its queue.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class EgrulMqTests
	{
		private static string Egrul(string code)
		{
			var port = int.Parse(Environment.GetEnvironmentVariable("SVOD_PORT_BASE") ?? "18000") + 4;
			return Site.Post("Services/Egrul.asmx", "searchCode", code, "serviceUrl", "http://127.0.0.1:" + port + "/", "licenseKey", "k", "modeBP", "0");
		}

		private static string MQ(string manager, string queue)
		{
			// The report XML and the Source attribute in this body are fixed, and the put test
			// expects both to appear again in the message file.
			return Site.PostBody("Services/MQ.asmx", "{\"userId\":\"u\",\"password\":\"p\",\"qmName\":\"" + manager + "\",\"qName\":\"" + queue
				+ "\",\"cName\":\"SVRCONN\",\"hName\":\"127.0.0.1\",\"port\":1414,\"data\":\"<report form='F001'/>\",\"dataType\":0,\"attributes\":{\"Source\":\"Svod\"}}");
		}

		[Fact]
		public void EgrulFindsOrganizationByInn()
		{
			var answer = Egrul("7701000001");
			Assert.Contains("windows-1251", answer);
			Assert.Contains("<Ogrn>1027700000001</Ogrn>", answer);
		}

		[Fact]
		public void EgrulUnknownInnAnswersNotFound()
		{
			// The search code must appear between spaces inside an Error element.
			Assert.Matches("<Error>.* 7700000000 .*</Error>", Egrul("7700000000"));
		}

		[Fact]
		public void MQPutsReportAsMessageFile()
		{
			// A GUID-based queue name gives each run its own message directory, so the Single call
			// below sees exactly one file.
			var queue = "Q" + Guid.NewGuid().ToString("N");
			Assert.Contains("Сообщение помещено в очередь " + queue, MQ("QM1", queue));
			// Climbs from the test binaries folder until a folder with run/url is found, the same
			// search that Site.RunPath does.
			var run = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
			while (!File.Exists(Path.Combine(run, "run", "url")))
			{
				run = Path.GetDirectoryName(run);
			}
			var text = File.ReadAllText(Directory.GetFiles(Path.Combine(run, "run", "mq", "QM1", queue)).Single());
			// The file holds header lines, then a blank line, then the report body. The format
			// value is padded with spaces to eight characters.
			Assert.Contains("Format=MQSTR   \nDataType=Xml\nSource=Svod\n\n<report form='F001'/>", text);
		}

		[Fact]
		public void MQUnknownManagerIsRefused()
		{
			// An unknown manager name must be answered with MQ reason code 2058.
			Assert.Contains("MQRC_Q_MGR_NAME_ERROR, код причины 2058", MQ("NOQM", "Q1"));
		}
	}
}
