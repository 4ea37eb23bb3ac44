/*
 * Builds a budget report from an organisation code, report code, period and info string, and, when
 * the report code asks for an export, replaces that report with the text of exported files. Run
 * fills the report parameters, resolves the budget model with a fresh Guid and asks it for report
 * data. Export requests then pass through ExportAndGetResult, which takes the first row's
 * saved-form link, exports that form and calls AddReportRow to load each created file into a
 * FILE_NAME/CONTENT table. Failures are caught and returned inside an EbudgetReport instead of
 * being thrown.
 */
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.Identifiers;
using Allabex.Core.Serialization.Json;
using Allabex.Core.Web.Services;
using Allabex.Svod.DomainModels.EOD.EBudget;
using Allabex.Svod.DomainModels.EOD.SavedForm;
using Allabex.Svod.DomainObjects.ModelIdentifiers.EOD.EBudget;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.TaskList;
using Allabex.Svod.Utils.Structures.EOD.EBudget;
using Allabex.Svod.Utils.Structures.Report.SavedForm;
using Allabex.Svod.Utils.Utils;
using Allabex.Svod.Web.Converters;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Allabex.Svod.Web.Services
{

    [System.Web.Services.WebService(Namespace = "http://www.allabex.ru/schemas/core")]
    [System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public class Ebudget : Handler
    {
        /// <summary>
        /// Return values are serialized with EbudgetReportConverter; a new converter array is built
        /// on each read.
        /// </summary>
        public override JavaScriptConverter[] ReturnValueSerializers
        {
            get { return new JavaScriptConverter[] {new EbudgetReportConverter()}; }
        }

        /// <summary>
        /// Получить отчет по коду
        /// </summary>
        /// <param name="orgCode">Код организации</param>
        /// <param name="reportCode">Код отчета</param>
        /// <param name="period">Отчетный период в формате YYYY-qm</param>
        /// <param name="reportInfo">Параметры отчета</param>
        public EbudgetReport Run(string orgCode, string reportCode, string period, string reportInfo)
        {
            try
            {
                var reportParams = new EbudgetReportParams(orgCode) { Code = reportCode, Info = reportInfo, Period = period };

                // The identifier gets a new Guid on every call, so each request resolves the model
                // with its own identifier.
                var ebudgetReport = SimpleModelProvider.ResolveModel<EbudgetModel>(null, "ID_EBUDGET_MODEL", new EbudgetIdentifier { Guid = Guid.NewGuid() }).GetReportData(reportParams);

                // The check is a case-insensitive substring match, so "BudgetExport" and
                // "EXPORT_1" take the export path, while "report1" returns the report as is.
                return reportCode.IndexOf("export", StringComparison.InvariantCultureIgnoreCase) >= 0 ? ExportAndGetResult(ebudgetReport) : ebudgetReport;
            }
            catch (Exception ex)
            {
                // Any exception from building or exporting the report is wrapped in a report
                // object, so the caller always receives an EbudgetReport.
                return new EbudgetReport(ex);
            }
        }

        /// <summary>
        /// Выполнить выгрузку
        /// </summary>
        private static EbudgetReport ExportAndGetResult(EbudgetReport ebudgetReport)
        {
            // When HasRows(0) is false for the report's table, nothing is exported and the
            // original report is returned.
            if (!ebudgetReport.DataTable.HasRows(0)) return ebudgetReport;

            // Only the first row's LINK_SAVED_FORM is exported; links in any further rows are
            // ignored.
            var savedFormOpenInfo = new SavedFormOpenInfo { SavedFormLink = ebudgetReport.DataTable.Rows[0].GetValue<int>("LINK_SAVED_FORM") };

            var identifier = new SavedFormsDictionaryIdentifier { SavedForms = new List<ISavedFormInfo> { savedFormOpenInfo } };

            // The same single saved form goes into both the identifier and the context; output is
            // written as separate, unarchived files under ExportTempPath, without child forms or
            // attached files.
            var exportContext = new SavedFormExportModel.SavedFormsExportContext
            {
                SavedForms = new List<ISavedFormInfo> { savedFormOpenInfo },
                ExportFormat = 11,
                PackToArchive = false,
                Path = Core.Web.Utils.WebPathHelper.ExportTempPath,
                RelativePath = Core.Web.Utils.WebPathHelper.ExportOutputRelativePath,
                WithChildren = Svod.Utils.Enums.SaveFormChildExportMode.DoNotExport,
                OneFile = false,
                ExportFiles = false
            };

            // The result is a new report, so the source report's data is dropped except for its
            // InfoTable.
            var result = new EbudgetReport();

            try
            {
                var model = SimpleModelProvider.ResolveModel<SavedFormExportModel>(null, identifier);
                model.GetData();

                var exportsResult = model.ExportSavedForms(null, exportContext);

                // When no files were created, the export protocol text becomes the error message
                // and the result has no columns or data.
                if (exportsResult.CreatedFiles == null || exportsResult.CreatedFiles.Count == 0)
                {
                    result.ExceptionMessage = exportsResult.Protocol;
                }
                else
                {
                    result.AddColumn("FILE_NAME", "Имя файла");
                    result.AddColumn("CONTENT", "Текст");

                    var data = new DataTable("Data");
                    data.Columns.Add("FILE_NAME", typeof(string));
                    data.Columns.Add("CONTENT", typeof(string));

                    result.Data.SafetyAddTable(data);
                    result.Data.AcceptChanges();

                    if (ebudgetReport.InfoTable != null)
                    {
                        // A copy is added because a DataTable can belong to only one DataSet at a
                        // time.
                        result.Data.SafetyAddTable(ebudgetReport.InfoTable.Copy());
                    }

                    foreach (var filePath in exportsResult.CreatedFiles)
                    {
                        AddReportRow(filePath, data);
                    }
                }
            }
            catch (Exception ex)
            {
                // An export failure is reported through the message; columns or tables added
                // before the failure remain in the result.
                result.ExceptionMessage = ex.Message;
            }

            return result;
        }

        private static void AddReportRow(string filePath, DataTable dataTable)
        {
            // The whole file is read into memory with code page 1251 as the encoding.
            var text = File.ReadAllText(filePath, Encoding.GetEncoding(1251));
            // For example, "C:\tmp\form_15.txt" is stored as "form_15".
            var fileName = Path.GetFileNameWithoutExtension(filePath);

            var row = dataTable.NewRow();
            row["FILE_NAME"] = fileName;
            row["CONTENT"] = text;

            dataTable.Rows.Add(row);
        }
    }
}
