/*
 * Task entry points that connect screens and services. Planner attributes are handed to a new
 * report description. Dictionary lists and saved forms are opened through presenters or Ajax
 * messages. The EGRUL service is queried over HTTP. No method keeps state between calls.
 */
using System;
using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Svod.DomainModels.Dictionary;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions;
using Allabex.Svod.DomainPresenters.Presenters.Admin;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;
using Allabex.Core.Web.Ajax;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using Allabex.Svod.DomainModels.Report.SavedForm;
using Allabex.Svod.DomainObjects.ModelIdentifiers.Report.SavedForm;

namespace Allabex.Svod.DomainPresenters.Tasks
{
	public static class PlannerTasks
	{
		/// <summary>
		/// Значения атрибутов создаваемого отчета из тайминга (LINK_ATTRIBUTE, VALUE)
		/// </summary>
		public static void FillSavedFormAttributesFromPlanner(Allabex.Core.Tasks.TaskState state, DataSource dataSource, Allabex.Svod.DomainModels.Report.SavedForm.ReportModel.NewReportDescription description, DataTable attributes, DataSet dictAttributes)
		{
			// Only the attributes table is kept; CreateNewReport later lays these values over the
			// dictionary defaults.
			description.AttributeEditTable = attributes;
		}
	}
	public static class NavigatorTasks
	{
		/// <summary>
		/// Открывает список справочника-сущности
		/// </summary>
		public static void OpenBaseDictionaryList(DataSource dataSource, Allabex.Core.Tasks.TaskState state, string dictionaryName)
		{
			var identifier = new BaseDictionaryIdentifier { Entity = SvodEntityManagerModel.GetEntity(state, dataSource, dictionaryName) };
			// dictionaryName is passed to ResolvePresenter and also used for the entity lookup
			// above.
			DomainProvider.ResolvePresenter<UserAdmPresenter>(dataSource, dictionaryName, identifier).BeginOpen();
		}
	}
	public static class SavedFormTasks
	{
		/// <summary>
		/// Открывает отчет гиперссылки (LINK сохраненной формы)
		/// </summary>
		public static void OpenSavedFormByHyperLink(Allabex.Svod.DomainModels.Options.Reporting.PrintOptionsModel printOptions, string hrefValue, DataSource dataSource)
		{
			// hrefValue must be a decimal integer or int.Parse throws FormatException; GetData
			// below throws ArgumentException when no report has that link.
			var report = SimpleModelProvider.ResolveModel<ReportModel>(dataSource, new ReportIdentifier { SavedFormLink = int.Parse(hrefValue) });
			report.Store();
			report.GetData();
			// The view title is the form NAME from the header row, and the whole two-table DataSet
			// is sent as the view data.
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.OpenView, null, null, "SavedFormView", report.Data.Tables[0].Rows[0]["NAME"], report.Data);
		}
	}
	/// <summary>
	/// Запросы к сервису ЕГРЮЛ
	/// </summary>
	public static class EgrulTasks
	{
		/// <summary>
		/// Сведения об организации по ИНН или ОГРН от сервиса ЕГРЮЛ по адресу serviceUrl или ошибка сервиса
		/// </summary>
		public static object GetMacroAnswerFromEGRUL(Allabex.Core.Tasks.TaskState state, string serviceUrl, string searchCode, string licenseKey, string modeBP)
		{
			// searchCode and licenseKey are URL-escaped, and a null key is sent as empty text.
			var url = string.Format("{0}?searchCode={1}&licenseKey={2}&modeBP={3}", serviceUrl, Uri.EscapeDataString(searchCode), Uri.EscapeDataString(licenseKey ?? ""), modeBP);
			string json;
			try
			{
				using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
				{
					json = client.DownloadString(url);
				}
			}
			catch (System.Net.WebException ex) when (ex.Response != null)
			{
				// An HTTP error that still carries a response body is read like a success, so a
				// service error message is deserialized into EgrulAnswer. Failures without a
				// response are not caught and leave the method.
				using (var reader = new System.IO.StreamReader(ex.Response.GetResponseStream(), System.Text.Encoding.UTF8))
				{
					json = reader.ReadToEnd();
				}
			}
			return Newtonsoft.Json.JsonConvert.DeserializeObject<EgrulAnswer>(json);
		}
	}
}
