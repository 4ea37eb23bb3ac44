/*
 * Writes the received guid and protocol text to the main log and replies with a fixed
 * acknowledgement; nothing is checked or stored.
 */
using Allabex.Core.Logging;
using Allabex.Core.Web.Services;
using System.Web.Services;

namespace Allabex.Svod.Web.Services
{

    [System.Web.Services.WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [System.Web.Services.WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Protocol : Handler
    {
        public string Run(string guid, string protocol)
        {
            Loggers.Main.InfoFormat("guid:{0}  protocol: {1}", guid, protocol);
            return "Протокол успешно принят";
        }
    }
}
