/*
 * Exposes a ЕГРЮЛ lookup as a web-service call and returns the answer as XML text.
 */
using System.Web.Services;

using Allabex.Core.Collections;
using Allabex.Core.Utils;
using Allabex.Core.Web.Services;
using Allabex.Core.Serialization;
using Allabex.Svod.DomainPresenters.Tasks;
using System.Text;

namespace Allabex.Svod.Web.Services
{
    /// <summary>
    /// Вызов сервиса ЕГРЮЛ для получения данных
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class Egrul : Handler
    {
        public string Run(string modeBP, string licenseKey, string searchCode, string serviceUrl)
        {
            // The first argument is passed as null, and the four request values are forwarded
            // unchanged.
            var res = EgrulTasks.GetMacroAnswerFromEGRUL(null, serviceUrl, searchCode, licenseKey, modeBP);
            // Code page 1251 is Windows Cyrillic, so the XML text is encoded for Cyrillic content.
            return Serializer.XmlSerializeToString(res, Encoding.GetEncoding(1251));
        }

    }
}
