/*
 * Runs saved-form exports as a background job driven by three XML commands. SendResponse builds an
 * AsyncExportQueue with one job per saved form found in each data source, stores it in the user
 * session under the caller's task id and starts a worker thread. GetStatus and GetResult later
 * look the queue up by that id. ExportWorker processes the jobs one at a time, updating the
 * progress text and writing the queue back to the session after each job. Replies, including error
 * replies, are exportInfo XML documents.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Xml;

using Allabex.Core.Web.Services;
using Allabex.Core;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Identifiers;
using Allabex.Core.Serialization.Json;
using Allabex.Core.Utils;
using Allabex.Core.Web.Utils;
using Allabex.Svod.DomainModels;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainModels.EOD.SavedForm;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList;
using Allabex.Svod.Utils;
using Allabex.Svod.Utils.Enums;
using Allabex.Svod.Utils.Utils;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Web.Converters;


namespace Allabex.Svod.Web.Services

{
    /// <summary>
    /// Сервис ассинхронного экспорта форм
    /// </summary>
    [WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class ExportAsync : Handler
    {
        /// <summary>
        /// The request body that the base handler exposes as RequestedJSON is treated here as the
        /// incoming XML.
        /// </summary>
        string InXmlString => RequestedJSON; 


        protected override string ContentType
        {
            get
            {
                return "text/xml";
            }
        }

        /// <summary>
        /// Left empty so Run takes no arguments; all input is read through InXmlString instead.
        /// </summary>
        protected override void RetreiveParameters(object[] args, ParameterInfo[] pi)
        {
        }

        /// <summary>
        /// Сериализаторы для пост-сериализации поля типа JavaScriptStringHtml
        /// </summary>
        public override JavaScriptConverter[] ReturnValueSerializers
        {
            get
            {
                // A new converter array is built on each read.
                return new JavaScriptConverter[]
                           {
                               new EbudgetReportConverter()
                           };
            }
        }

        public XmlDocument Run()
        {
            string response;
            try
            {
                string taskId;
                byte typeExport;
                // ParseInXml returns null when the exportInfo root or the procedure element is
                // missing; null matches no case and falls through to the unknown-command reply.
                switch (ParseInXml(out taskId, out typeExport))
                {
	                case "SendResponse":
                        response = StartExport(InXmlString, taskId, typeExport);
                        break;
                    case "GetStatus":
                        response = GetStatus(taskId);
                        break;
                    case "GetResult":
                        response = GetResult(taskId);
                        break;
                    default:
                        response = "<exportInfo><error>Неизвестная команда</error> </exportInfo>";
	                    break;
                }
            }
            catch (Exception ex)
            {
                /// ничего не надо пихать в лог. Ошибку возвращаем клиенту
                response = "<exportInfo><error>" + SecurityElement.Escape(ex.Message) + "</error> </exportInfo>";
            }
            // Exceptions from parsing or from the commands are caught above, and the message is
            // escaped with SecurityElement.Escape so that the error reply still loads as XML here.
            var result = new XmlDocument();
            result.LoadXml(response);

            return result;
        }

        /// <summary>
        /// Reads the exportInfo request. The header id gives the task id, the account user and
        /// password set up the connection, typeExport gives the format and the procedure text names
        /// the command. When a child element is repeated, the last one wins.
        /// </summary>
        private string ParseInXml(out string taskId, out byte typeExport)
        {
            taskId = null;
            typeExport = 0;
            var doc = new XmlDocument();
            // A null resolver stops the loader from fetching external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(InXmlString);

            XmlElement exportInfo = null;
            // Only top-level nodes are checked, so exportInfo must be the root element.
            foreach (var childNode in doc.ChildNodes)
            {
                var xmlElement = childNode as XmlElement;
                if (xmlElement != null && xmlElement.Name == "exportInfo")
                {
                    exportInfo = xmlElement;
                }
            }
            if (exportInfo == null)
            {
                return null;
            }

            XmlElement header = null;
            XmlElement account = null;
            XmlElement procedure = null;
            foreach (var exportInfoNode in exportInfo.ChildNodes)
            {
                var node = exportInfoNode as XmlElement;
                if (node != null)
                {
                    switch (node.Name)
                    {
                        case "header":
                            header = node;
                            break;
                        case "account":
                            account = node;
                            break;
                        case "procedure":
                            procedure = node;
                            break;
                        case "typeExport":
                            // TryParse yields 0 on failure, so text such as "300" or "pdf" gives
                            // export type 0.
                            byte.TryParse(node.InnerText, out typeExport);
                            break;
                    }
                }
            }
            if (header != null)
            {
                taskId = header.GetAttribute("id");
            }
            if (account != null)
            {
                var user = account.GetAttribute("user");
                var password = account.GetAttribute("password");
                // Connection settings are replaced only when a non-empty user is given; otherwise
                // the current settings stay in place.
                if (!string.IsNullOrEmpty(user))
                {

                    this.InitConnectionSettings(user, password);
                }
            }
            if (procedure == null)
            {
                return null;
            }
            return procedure.InnerText;
        }

        /// <summary>
        /// Builds the job queue. It depends on ParseInXml having run first, so that
        /// ApplicationContext holds the connection settings for the request account.
        /// </summary>
        private string StartExport(string xmlIn, string taskId, byte typeExport)
        {
            var countForm = 0;

            AsyncExportQueue queue = new AsyncExportQueue { ID = taskId, DataSourcesMap = new SvodDataSourcesMap(), Jobs = new List<AsyncExportJob>() };
            // The current connection becomes the base data source used to fill the map.
            DataSource dataSource = new DataSource { Connection = ApplicationContext.Current.ConnectionSettings };

            queue.DataSourcesMap.Fill(null, dataSource, false);

            // Key 0 is added by hand when Fill did not produce it, so the current connection is
            // always searched for forms.
            if (!queue.DataSourcesMap.AllDataSources.ContainsKey(0))
            {
                queue.DataSourcesMap.AllDataSources.Add(0, dataSource);
            }

            foreach (var ds in queue.DataSourcesMap.AllDataSources.Values)
            {
                // Each data source receives the full request XML to select its saved forms.
                var dt = LoadDataModel2.GetLsfForExport(null, ds, xmlIn);
                if (dt.HasRows())
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        var linkSavedForm = row.GetValue("LINK_SAVED_FORM", 0);
                        AsyncExportJob job = new AsyncExportJob() {SavedFormLink = linkSavedForm, TypeExport = typeExport, DataSource = ds};
                        queue.Jobs.Add(job);

                    }

                    // Jobs accumulate across data sources, so countForm is a running total: 2
                    // forms in one source and 3 in another give 5.
                    countForm = queue.Jobs.Count;
                }
            }

            // With no forms found, nothing is stored and no thread starts, but the reply still
            // reports countForm 0.
            if (countForm > 0)
            {

                // The status and the session entry are set before the thread starts, because
                // ExportWorker returns at once if it cannot find the queue in the session.
                queue.QueueStatus = QueueStatuses.InProgress;
                ApplicationContext.Current.UserSession[queue.ID] = queue;

                // Отправляем задачу в фоновый поток
                new Thread(id => ExportWorker((string) id)){IsBackground = true}.Start(taskId);
            }

            // This reply only confirms the task id and the form count; the exported files are
            // fetched later with GetResult.
            return "<exportInfo><header id=\"" + taskId + "\" exportDateTime=\"" + DateTime.Now.ToShortTimeString() + "\"/><countForm>" + countForm + "</countForm></exportInfo>";
        }

        private string GetStatus(String taskId)
        {
            // The session id "service" is selected before the lookup, as ExportWorker also does,
            // so this reads the same session the worker updates.
            WebApplication.Current.UserSessionID = "service";
            var queue = ApplicationContext.Current.UserSession[taskId] as AsyncExportQueue;

            // An unknown id yields status n/a and a not-found text rather than an error.
            return "<exportInfo><header id=\"" + taskId + "\" exportDateTime=\"" + DateTime.Now.ToShortTimeString() + "\"/><status> "
                   + (queue != null ? queue.QueueStatus.ToString() : "n/a")
                   + "</status><statusText>"
                   + (queue != null ? SecurityElement.Escape(queue.Status) : "Задача с таким ID не найдена")
                   + "</statusText></exportInfo>";
        }

        /// <summary>
        /// Builds one item per job with the file name, the file content as Base64 and a protocol
        /// text. It can be called before the queue finishes, in which case unfinished jobs are
        /// reported as not found.
        /// </summary>
        private string GetResult(String taskId)
        {
            WebApplication.Current.UserSessionID = "service";
            var queue = ApplicationContext.Current.UserSession[taskId] as AsyncExportQueue;
            if (queue == null)
            {
                return "<exportInfo><header id=\"" + taskId + "\" exportDateTime=\"" + DateTime.Now.ToShortTimeString() + "\"/><statusText>Задача с таким ID не найдена</statusText></exportInfo>";
            }
            var result = "<exportInfo><header id=\"" + taskId + "\" exportDateTime=\"" + DateTime.Now.ToShortTimeString() + "\"/>";
            foreach (var job in queue.Jobs)
            {
                var filename = string.Empty;
                var file = string.Empty;
                var prot = string.Empty;
                try
                {
                    if (job.ExportResult != null && job.ExportResult.ExportedFile != null)
                    {
                        filename = Path.GetFileName(job.ExportResult.ExportedFile);

                        // Windows-1251 is used both to read the exported file and to encode it
                        // again before the Base64 conversion.
                        var encoding = Encoding.GetEncoding("windows-1251");

                        file = StringHelper.ConvertToBase64String(File.ReadAllText(job.ExportResult.ExportedFile, encoding), encoding);

                        if (job.ExportResult.Protocol != null)
                        {
                            prot = StringHelper.ConvertToBase64String(job.ExportResult.Protocol, encoding);
                        }
                    }
                    else
                    {
                        // A job without a result, whether it failed or has not run yet, reports
                        // its saved-form id plus any stored error message.
                        prot = "Экспортированный отчет с ID=" + job.SavedFormLink + " не найден. " + job.Error;
                    }
                }
                catch (Exception ex)
                {
                    // A read failure affects only this item, and the loop continues with the next
                    // job.
                    prot = "Ошибка чтения экспортированных данных " + ex.Message;
                }
                // The file name and the protocol are escaped because they may contain XML
                // characters; Base64 text needs no escaping.
                result = result +
                         " <item><namefile>" + SecurityElement.Escape(filename) +
                         "</namefile><dataBase64>" + file +
                         "</dataBase64><protocol>" + SecurityElement.Escape(prot) +
                         "</protocol></item>";
                         
            }
            result = result + "</exportInfo>";
            return result;
        }

        /// <summary>
        /// Runs on the background thread and repeatedly takes the first unfinished job. A failing
        /// export is recorded in Error and still marked Completed, so the loop moves on instead of
        /// retrying that job.
        /// </summary>
        private static void ExportWorker(string queueId)
        {
            WebApplication.Current.UserSessionID = "service";
            var queue = ApplicationContext.Current.UserSession[queueId] as AsyncExportQueue;
            // Nothing is done if the queue is not in the session or has no unfinished jobs.
            if (queue == null  || queue.AllJobsComplete)
            {
                return;
            }
            try
            {
                while (!queue.AllJobsComplete)
                {
                    var job = queue.GetNextJob();

                    //формирование модели выгрузки
                    var savedFormInfo = new SavedFormOpenInfo() { SavedFormLink = job.SavedFormLink, DataSource = job.DataSource };
                    // The same single saved form goes into both the model identifier and the
                    // export context.
                    var formsIdentifier = new SavedFormsDictionaryIdentifier { SavedForms = new List<ISavedFormInfo> { savedFormInfo } };

                    // Each export covers one form: no archive, no child forms and no combined
                    // file, and output is written under the export temp path.
                    var exportContext = new SavedFormExportModel.SavedFormsExportContext()
                    {
                        SavedForms = new List<ISavedFormInfo> { savedFormInfo },
                        ExportFormat = job.TypeExport,
                        PackToArchive = false,
                        Path = WebPathHelper.ExportTempPath,
                        WithChildren = SaveFormChildExportMode.NotNeeded,
                        OneFile = false,
                        ExportFiles = false
                    };

                    try
                    {
                        var model = SimpleModelProvider.ResolveModel<SavedFormExportModel>(job.DataSource, formsIdentifier);
                        // The queue's map is handed to the model so it works with the same data
                        // sources the jobs were built from.
                        model.DataSourcesMap = queue.DataSourcesMap;
                        model.GetData();
                        var result = model.ExportSavedForms(context: exportContext);
                        job.ExportResult = result;
                        job.Completed = true;
                    }
                    catch (Exception ex)
                    {
                        job.Error = ex.Message;
                        job.Completed = true;
                    }

                    // Example: after the second of three jobs, the text reads "Обработано 2
                    // отчетов из 3".
                    queue.Status = "Обработано " + queue.Jobs.Count(j => j.Completed).ToString() + " отчетов из " + queue.Jobs.Count;
                    // The queue is written back after every job so that GetStatus sees progress
                    // while the loop is still running.
                    ApplicationContext.Current.UserSession[queue.ID] = queue;
                    Thread.Sleep(10);
                }
                // Finished is set only when the loop ends without an exception escaping the inner
                // handler.
                queue.QueueStatus = QueueStatuses.Finished;
            }
            catch (Exception ex)
            {
                // Errors outside a single export, such as building the context, stop the whole
                // queue with status Failed and put the message in Status.
                queue.QueueStatus = QueueStatuses.Failed;
                queue.Status = "Прервано по ошибке:" + ex.Message;
                ApplicationContext.Current.UserSession[queue.ID] = queue;
            }
            // Stores the final state whether the loop finished or failed.
            ApplicationContext.Current.UserSession[queue.ID] = queue;

        }
    }
}
