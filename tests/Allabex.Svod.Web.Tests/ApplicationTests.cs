/*
 * Checks the running site: a posted protocol is accepted and logged, and the sign-in page renders
 * without a Global initialization error.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Allabex.Svod.Web.Tests
{
	public class ApplicationTests
	{
		[Fact]
		public void ProtocolIsAcceptedAndLogged()
		{
			var guid = System.Guid.NewGuid().ToString();
			Assert.Equal("Протокол успешно принят", Site.Post("Services/Protocol.asmx", "guid", guid, "protocol", "проверка"));
			var logs = Directory.GetFiles(Path.Combine(Site.RunPath, "data", "Logs"), "log*.txt");
			Assert.Contains(logs, f => File.ReadAllText(f).Contains("guid:" + guid + "  protocol: проверка"));
		}

		[Fact]
		public void ApplicationStartRunsToItsEnd()
		{
			Assert.Contains("<form", Site.Get("Outcast.aspx"));
			var log = File.ReadAllText(Directory.GetFiles(Path.Combine(Site.RunPath, "data", "Logs"), "log*.txt").Max());
			// Only text after the last start marker, in the log file whose name sorts last, is
			// searched, so errors from earlier starts don't count.
			Assert.DoesNotContain("Ошибка при инициализации Global", log.Substring(log.LastIndexOf("Application started")));
		}
	}
}
