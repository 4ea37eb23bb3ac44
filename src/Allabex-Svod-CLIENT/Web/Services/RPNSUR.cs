/*
 * Handles HTTP GET requests that carry a message_id. It looks up the matching row in a MySQL
 * exchange table, decodes and validates its Base64 XML, and deserializes the business container
 * for one of four supported functions. The parsed RequestInfo is answered at once as XML. The
 * model call itself runs on a new thread, which serializes the result into a settings template and
 * sends it back through the model. Connection values, SurSettings and the SURModel are loaded once
 * into static fields under a lock and shared by every request, so InitConnectionParams has to run
 * before ParseRequest or the worker thread.
 */
namespace Allabex.Svod.Web.Services.RPNSUR {
	using System;
    using System.Web;
    using System.IO;
    using System.Linq;
    using System.Data;
    using System.Xml.Linq;
    using System.Text;
    using System.Threading;
    using System.Web.Configuration;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    using MySql.Data.MySqlClient;

    using Allabex.Core.Data;
    using Allabex.Core.Utils;
    using Allabex.Core.Identifiers;
    using Allabex.Core.Configuration;
    using Allabex.Core.DomainModels;
    using Allabex.Core.DomainModels.Abstract;

    using Allabex.Svod.DomainModels.EOD.SUR;

    /// <summary>
    /// IsReusable returns false, so each request gets its own handler instance, but all loaded
    /// state sits in static fields shared across instances and worker threads.
    /// </summary>
    public class RPNSUR : IHttpHandler {

        #region Поля

        /// <summary>
        /// MySQL connection values come from the SURServer, SURDatabase, SURLogin and SURPassword
        /// app settings; they stay null until the first request loads them.
        /// </summary>
        private static string m_surServer;
        private static string m_surDatabase;
        private static string m_surLogin;
        private static string m_surPassword;
        /// <summary>
        /// A null value here, or an empty server, database or login, makes InitConnectionParams
        /// load everything again.
        /// </summary>
        private static SurSettings m_settings;
        /// <summary>
        /// Resolved once, then used by ParseRequest for validation and by the worker thread for
        /// processing and sending answers.
        /// </summary>
        private static SURModel m_model;
        /// <summary>
        /// Guards the one-time load of the static fields so two first requests do not load them at
        /// the same time.
        /// </summary>
        private static object m_lock = new object();

        #endregion

        #region Свойства

        /// <summary>
        /// Источник данных в БД
        /// </summary>
        private DataSource DataSource {
            // Builds a new MySQL DataSource on every access from the static connection fields, so
            // it reflects whatever InitConnectionParams has stored; before that the fields are
            // null.
            get { return new DataSource {
                Connection = new ConnectionSettings {
                    DataSourceType = DataSourceTypes.MySql,
                    Server = m_surServer,
                    DataBase = m_surDatabase,
                    UserName = m_surLogin,
                    Password = m_surPassword
                }};
            }
        }

        #endregion

        #region Методы
        
        /// <summary>
        /// Основной метод обработки сообщений
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context) {
            // The method is compared case-insensitively; any method other than GET returns without
            // writing a body.
            if (context.Request.HttpMethod.ToLowerInvariant() != "get") {
                return;
            }

            // найди message_id
            var messageIdKey = context.Request.Params.Keys.OfType<object>().FirstOrDefault(k => !k.IsNullOrDBNullOrEmpty() && String.Equals(k.ToString(), "message_id", StringComparison.InvariantCultureIgnoreCase));

            // The key is matched ignoring case, so MESSAGE_ID or Message_Id is accepted; with no
            // such key nothing is written.
            if (messageIdKey == null) {
                return;
            }

            // The value is read with the key's actual spelling, found above; Params merges query
            // string, form, cookie and server-variable values.
            var messageId = context.Request.Params[messageIdKey.ToString()];

            // инициализируем настройки
            this.InitConnectionParams(context);
            
            // анализируем запрос
            var requestInfo = this.ParseRequest(messageId);

            // Built on the request thread from the now-initialized DataSource and captured by the
            // worker thread's lambda.
            var commandArguments = new CommandArguments(this.DataSource);
            
            // если запись доступна - обрабатываем ее в отдельном потоке
            if (string.IsNullOrEmpty(requestInfo.ErrorCode)) {
                // The thread is started and not waited for, so the response below is written no
                // matter how long the model call takes.
                new Thread(() => this.ProcessRequest(commandArguments, requestInfo)).Start();
            }
            
            // сообщаем об успешной транзакции
            context.Response.ContentType = "text/plain";
            // Written in both outcomes: when ParseRequest set an ErrorCode, no thread starts and
            // the XML is built from a RequestInfo that carries that error.
            context.Response.Write(requestInfo.GetXml(m_settings));
        }

        /// <summary>
        /// Loads connection values, the model and the settings once, using double-checked locking:
        /// the outer test skips the lock after loading, and the inner test stops a thread that
        /// waited on the lock from loading again.
        /// </summary>
        private void InitConnectionParams(HttpContext context) {
            if (string.IsNullOrEmpty(m_surServer) || string.IsNullOrEmpty(m_surDatabase) || string.IsNullOrEmpty(m_surLogin) || m_settings == null) {
                lock (m_lock) {
                    // Repeats the outer test inside the lock, because another thread may have
                    // finished loading while this one waited.
                    if (!string.IsNullOrEmpty(m_surServer) && !string.IsNullOrEmpty(m_surDatabase) && !string.IsNullOrEmpty(m_surLogin) && m_settings != null) {
                        return;
                    }
                    // Reads the site-root web.config; if a key is missing, Settings[...] returns
                    // null and the .Value access throws.
                    var configuration = WebConfigurationManager.OpenWebConfiguration("~/web.config");

                    m_surServer = configuration.AppSettings.Settings["SURServer"].Value;
                    m_surDatabase = configuration.AppSettings.Settings["SURDatabase"].Value;
                    m_surLogin = configuration.AppSettings.Settings["SURLogin"].Value;
                    m_surPassword = configuration.AppSettings.Settings["SURPassword"].Value;

                    // HttpContext.Current is set to this request's context only around
                    // ResolveModel and is then put back.
                    var priorContext = HttpContext.Current;
                    HttpContext.Current = context;
                    m_model = SimpleModelProvider.ResolveModel<SURModel>(this.DataSource);
                    HttpContext.Current = priorContext;

                    // m_settings is assigned only after Initialize completes, because a non-null
                    // m_settings is what tells later requests that loading is done.
                    var settings = new SurSettings();
                    settings.Initialize(m_model.DataSource);
                    m_settings = settings;
                }
            }
        }

        /// <summary>
        /// Fills a RequestInfo with a fresh NewID and then either an ErrorCode/ErrorMessage pair or
        /// the function name, the raw and cleaned XML and the deserialized step payload. It returns
        /// at the first failure.
        /// </summary>
        private RequestInfo ParseRequest(string messageId) {
            var info = new RequestInfo {
                MessageID = messageId,
                NewID = Guid.NewGuid().ToString()
            };

            var data = new DataTable();
            // Uses the connection string from SurSettings, not the SUR* fields behind the
            // DataSource property.
            using (var cn = new MySqlConnection(m_settings.MySQLConnectionString)) {
                var cmd = new MySqlCommand(@"
select * from smev_skk_xchange_gate where req_message_id = @messageId;", cn);
                cmd.Parameters.AddWithValue("@messageId", info.MessageID);

                var da = new MySqlDataAdapter(cmd);

                // Only a failed Open becomes ERR_DB_CONNECT; errors from the query or from Fill
                // below propagate out of this method.
                try {
                    cn.Open();
                }
                catch (Exception exc) {
                    info.ErrorCode = "ERR_DB_CONNECT";
                    info.ErrorMessage = exc.Message;
                    return info;
                }

                cmd.ExecuteNonQuery();
                cn.Close();

                // The data adapter opens the closed connection itself and closes it again when
                // Fill is done.
                da.Fill(data);
            }

            // No row with this req_message_id gives ERR_SQL_NOT_FOUND; when there are several
            // rows, only the first is used below.
            if (data.Rows.Count == 0) {
                info.ErrorCode = "ERR_SQL_NOT_FOUND";
                info.ErrorMessage = $"Не найдена запись в БД, соответствующая message_id {info.MessageID}";
                return info;
            }

            // Lower-cased so the list and the switch can use lowercase literals; for example
            // PutFTSFactInformation becomes putftsfactinformation.
            info.FunctionName = data.Rows[0]["req_function"].ToString().ToLowerInvariant();

            // Only these four function names are handled; any other name ends with ERR_SQL_DATA.
            if (!new List<string>() {"putftsvedinformation", "putftsfactinformation", "putrpnsanitarycontrol", "putftsfinaldecision" }.Contains(info.FunctionName)) {
                info.ErrorCode = "ERR_SQL_DATA";
                info.ErrorMessage = $"Не обрабатывается функция {info.FunctionName}";
                return info;
            }

            info.Base64Xml = data.Rows[0]["req_base64_xml"].ToString();

            // Decoded with SURModel.Encoding; invalid Base64 makes Convert throw a
            // FormatException, which this method does not catch.
            var xmlDecoded = SURModel.Encoding.GetString(Convert.FromBase64String(info.Base64Xml));

            // Renames the tns prefix to RPNSUR and drops the ns2 element prefix, so later lookups
            // can use RPNSUR-qualified tag names and a plain MessageID; for example <tns:X>
            // becomes <RPNSUR:X> and <ns2:MessageID> becomes <MessageID>.
            info.DecryptedXml = xmlDecoded
                .Replace("xmlns:tns=", "xmlns:RPNSUR=")
                .Replace("<tns:", "<RPNSUR:")
                .Replace("</tns:", "</RPNSUR:")
                .Replace("<ns2:", "<")
                .Replace("</ns2:","</");

            // Validation failures are read from info.ErrorCode, which is checked right after this
            // call.
            var xdoc = m_model.ValidateXml(m_settings, info, info.DecryptedXml);

            if (!string.IsNullOrEmpty(info.ErrorCode)) {
                return info;
            }

            // Each case clears its step fields and takes the first container element by its
            // RPNSUR-qualified name. It rebuilds that element with the prefix stripped so
            // XmlSerializer sees unprefixed names, and stores the payload only if a MessageID
            // element also exists.
            switch (info.FunctionName) {
                case "putftsvedinformation":
                    info.Step1 = null;
                    info.Step1MessageID = null;
                    var nodes = xdoc.GetElementsByTagName("RPNSUR:PutFTSVEDInformationTKMVContent");
                    if (nodes.Count > 0) {
                        // The rebuilt string reads
                        // <PutFTSVEDInformationTKMVContent>…</PutFTSVEDInformationTKMVContent>,
                        // and Replace also strips RPNSUR: from every inner element.
                        var xstr = $"<RPNSUR:PutFTSVEDInformationTKMVContent>{nodes[0].InnerXml}</RPNSUR:PutFTSVEDInformationTKMVContent>".Replace("RPNSUR:", string.Empty);
                        var serializer = new XmlSerializer(typeof(PutFTSVEDInformationInputData));
                        var xel = XElement.Parse(xstr);

                        var inputData = serializer.Deserialize(xel.CreateReader()) as PutFTSVEDInformationInputData;
                        // Takes the first MessageID anywhere in the document, so it is not limited
                        // to the container.
                        nodes = xdoc.GetElementsByTagName("MessageID");
                        if (nodes.Count > 0) {
                            info.Step1 = inputData;
                            info.Step1MessageID = nodes[0].InnerText;
                        }
                    }

                    // A missing container, a missing MessageID or a failed "as" cast all leave
                    // Step1 null, and the result is ERR_SQL_DATA.
                    if (info.Step1 == null || string.IsNullOrEmpty(info.Step1MessageID)) {
                        info.ErrorCode = "ERR_SQL_DATA";
                        info.ErrorMessage = $"Не распознается содержимое бизнес-контейнера";
                        return info;
                    }
                    break;

                // Same steps as the VED case, storing the fact payload and its MessageID in Step3.
                case "putftsfactinformation":
                    info.Step3 = null;
                    info.Step3MessageID = null;
                    nodes = xdoc.GetElementsByTagName("RPNSUR:PutFTSFactInformationTKMVContent");
                    if (nodes.Count > 0) {
                        var xstr = $"<RPNSUR:PutFTSFactInformationTKMVContent>{nodes[0].InnerXml}</RPNSUR:PutFTSFactInformationTKMVContent>".Replace("RPNSUR:", string.Empty);
                        var serializer = new XmlSerializer(typeof(PutFTSFactInformationInputData));
                        var xel = XElement.Parse(xstr);

                        var inputData = serializer.Deserialize(xel.CreateReader()) as PutFTSFactInformationInputData;
                        nodes = xdoc.GetElementsByTagName("MessageID");
                        if (nodes.Count > 0) {
                            info.Step3 = inputData;
                            info.Step3MessageID = nodes[0].InnerText;
                        }
                    }

                    if (info.Step3 == null || string.IsNullOrEmpty(info.Step3MessageID)) {
                        info.ErrorCode = "ERR_SQL_DATA";
                        info.ErrorMessage = $"Не распознается содержимое бизнес-контейнера";
                        return info;
                    }
                    break;
                // Same steps again, storing the sanitary-control payload in Step4.
                case "putrpnsanitarycontrol":
                    info.Step4 = null;
                    info.Step4MessageID = null;
                    nodes = xdoc.GetElementsByTagName("RPNSUR:PutRPNSanitaryControlTKMVContent");
                    if (nodes.Count > 0) {
                        var xstr = $"<RPNSUR:PutRPNSanitaryControlTKMVContent>{nodes[0].InnerXml}</RPNSUR:PutRPNSanitaryControlTKMVContent>".Replace("RPNSUR:", string.Empty);
                        var serializer = new XmlSerializer(typeof(PutRPNSanitaryControlInputData));
                        var xel = XElement.Parse(xstr);

                        var inputData = serializer.Deserialize(xel.CreateReader()) as PutRPNSanitaryControlInputData;
                        nodes = xdoc.GetElementsByTagName("MessageID");
                        if (nodes.Count > 0) {
                            info.Step4 = inputData;
                            info.Step4MessageID = nodes[0].InnerText;
                        }
                    }

                    if (info.Step4 == null || string.IsNullOrEmpty(info.Step4MessageID)) {
                        info.ErrorCode = "ERR_SQL_DATA";
                        info.ErrorMessage = $"Не распознается содержимое бизнес-контейнера";
                        return info;
                    }
                    break;
                // Same steps again, storing the final-decision payload in Step6.
                case "putftsfinaldecision":
                    info.Step6 = null;
                    info.Step6MessageID = null;
                    nodes = xdoc.GetElementsByTagName("RPNSUR:PutFTSFinalDecisionTKMVContent");
                    if (nodes.Count > 0) {
                        var xstr = $"<RPNSUR:PutFTSFinalDecisionTKMVContent>{nodes[0].InnerXml}</RPNSUR:PutFTSFinalDecisionTKMVContent>".Replace("RPNSUR:", string.Empty);
                        var serializer = new XmlSerializer(typeof(PutFTSFinalDecisionInputData));
                        var xel = XElement.Parse(xstr);

                        var inputData = serializer.Deserialize(xel.CreateReader()) as PutFTSFinalDecisionInputData;
                        nodes = xdoc.GetElementsByTagName("MessageID");
                        if (nodes.Count > 0) {
                            info.Step6 = inputData;
                            info.Step6MessageID = nodes[0].InnerText;
                        }
                    }

                    if (info.Step6 == null || string.IsNullOrEmpty(info.Step6MessageID)) {
                        info.ErrorCode = "ERR_SQL_DATA";
                        info.ErrorMessage = $"Не распознается содержимое бизнес-контейнера";
                        return info;
                    }
                    break;

            }

            // Reached only with no ErrorCode and with the step fields for the chosen function
            // filled.
            return info;
        }

        // вызывает метод обработки запроса в модели
        private void ProcessRequest(CommandArguments commandArguments, RequestInfo info) {
            // Runs on the worker thread. xmlResponse stays null if the function name matches no
            // case, and then nothing is sent.
            string xmlResponse = null;
            var responseLink = -1;
            var responseType = "Response";
            try {
                switch (info.FunctionName.ToLowerInvariant()) {
                    case "putftsvedinformation":
                        // Only this call receives m_settings; this call and the Step3 call also
                        // get the stored message_id, while the Step4 and Step6 calls get neither.
                        var output = m_model.PutFTSVEDInformation(m_settings, commandArguments, info.DecryptedXml, info.MessageID, new PutFTSVEDInformationInputObject() { MessageID = info.Step1MessageID, TKMVContent = info.Step1 });

                        var sbBody = new StringBuilder();
                        TextWriter twBody = new StringWriter(sbBody);
                        var serializer = new XmlSerializer(typeof(PutFTSVEDInformationOutputDataInner));
                        // SurXmlWriter is given the RPNSUR prefix; any xsd/xsi declarations and
                        // the XML declaration still written are stripped next, so the fragment
                        // fits inside the template.
                        serializer.Serialize(new SurXmlWriter("RPNSUR", twBody), output.TKMVContent, new XmlSerializerNamespaces());

                        // The template's [INSERT_MESSAGE_ID] gets the lower-cased output MessageID
                        // (ABC-1 becomes abc-1), and [INSERT_CONTENT] gets the cleaned fragment.
                        xmlResponse = m_settings.Step1AnswerTemplate.Replace("[INSERT_MESSAGE_ID]", output.MessageID.ToLowerInvariant()).Replace("[INSERT_CONTENT]", sbBody.ToString()
                            .Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty)
                            .Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", string.Empty)
                            .Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", string.Empty));
                        // The model's ResponseLink is passed on to ValidateAndSendAnswer with the
                        // answer.
                        responseLink = output.ResponseLink;

                        break;
                    case "putftsfactinformation":
                        // Same serialize-and-fill pattern, using Step3AnswerTemplate and the Step3
                        // payload.
                        var output3 = m_model.PutFTSFactInformation(commandArguments, info.DecryptedXml, info.MessageID, new PutFTSFactInformationInputObject() { MessageID = info.Step3MessageID, TKMVContent = info.Step3 });

                        var sbBody3 = new StringBuilder();
                        TextWriter twBody3 = new StringWriter(sbBody3);
                        var serializer3 = new XmlSerializer(typeof(PutFTSFactInformationOutputDataInner));
                        serializer3.Serialize(new SurXmlWriter("RPNSUR", twBody3), output3.TKMVContent, new XmlSerializerNamespaces());

                        xmlResponse = m_settings.Step3AnswerTemplate.Replace("[INSERT_MESSAGE_ID]", output3.MessageID.ToLowerInvariant()).Replace("[INSERT_CONTENT]", sbBody3.ToString()
                            .Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty)
                            .Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", string.Empty)
                            .Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", string.Empty));
                        responseLink = output3.ResponseLink;
                        break;

                    case "putrpnsanitarycontrol":
                        // Same pattern, using Step4AnswerTemplate.
                        var output4 = m_model.PutRPNSanitaryControl(commandArguments, info.DecryptedXml, new PutRPNSanitaryControlInputObject() { MessageID = info.Step4MessageID, TKMVContent = info.Step4 });

                        var sbBody4 = new StringBuilder();
                        TextWriter twBody4 = new StringWriter(sbBody4);
                        var serializer4 = new XmlSerializer(typeof(PutRPNSanitaryControlOutputDataInner));
                        serializer4.Serialize(new SurXmlWriter("RPNSUR", twBody4), output4.TKMVContent, new XmlSerializerNamespaces());

                        xmlResponse = m_settings.Step4AnswerTemplate.Replace("[INSERT_MESSAGE_ID]", output4.MessageID.ToLowerInvariant()).Replace("[INSERT_CONTENT]", sbBody4.ToString()
                            .Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty)
                            .Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", string.Empty)
                            .Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", string.Empty));
                        responseLink = output4.ResponseLink;
                        break;

                    case "putftsfinaldecision":
                        // Same pattern, using Step6AnswerTemplate.
                        var output6 = m_model.PutFTSFinalDecision(commandArguments, info.DecryptedXml, new PutFTSFinalDecisionInputObject() { MessageID = info.Step6MessageID, TKMVContent = info.Step6 });

                        var sbBody6 = new StringBuilder();
                        TextWriter twBody6 = new StringWriter(sbBody6);
                        var serializer6 = new XmlSerializer(typeof(PutFTSFinalDecisionOutputDataInner));
                        serializer6.Serialize(new SurXmlWriter("RPNSUR", twBody6), output6.TKMVContent, new XmlSerializerNamespaces());

                        xmlResponse = m_settings.Step6AnswerTemplate.Replace("[INSERT_MESSAGE_ID]", output6.MessageID.ToLowerInvariant()).Replace("[INSERT_CONTENT]", sbBody6.ToString()
                            .Replace(" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"", string.Empty)
                            .Replace(" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", string.Empty)
                            .Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", string.Empty));
                        responseLink = output6.ResponseLink;
                        break;
                }
            }
            catch (Exception exc) {
                // Any exception from a model call or from serialization turns the answer into a
                // Reject with a plain-text message in place of XML; responseLink stays -1, because
                // each case sets it last.
                responseType = "Reject";
                xmlResponse = $"Ошибка при обработке запроса message_id = {info.MessageID} : {exc.Message}";
            }

            // Skipped only when no case matched, since both the success path and the Reject path
            // set text; the send call is outside the try block.
            if (!string.IsNullOrEmpty(xmlResponse)) {
                // отсылаем ответ
                m_model.ValidateAndSendAnswer(m_settings, info, xmlResponse, responseLink, responseType, true);
            }
        }
        
        /// <summary>
        /// False makes ASP.NET create a new handler instance for each request instead of reusing
        /// one.
        /// </summary>
        public bool IsReusable {
			get { return false; }
		}

	#endregion
    }
}
