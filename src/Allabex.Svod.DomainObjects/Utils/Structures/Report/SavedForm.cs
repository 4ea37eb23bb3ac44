using System;
using Allabex.Core.Data;

namespace Allabex.Svod.Utils.Structures.Report.SavedForm
{
	public interface ISavedFormInfo { int SavedFormLink { get; } }
	/// <summary>
	/// Отчет: LINK и источник данных
	/// </summary>
	public class SavedFormOpenInfo : ISavedFormInfo
	{
		public int SavedFormLink { get; set; }
		public DataSource DataSource { get; set; }
	}

	/// <summary>
	/// Результат создания отчета: ErrorID 0 - создан с LINK SavedFormLink, иначе причина в OutputMessage
	/// </summary>
	public class SavedFormCreationResult
	{
		public int ErrorID { get; set; }
		public int? SavedFormLink { get; set; }
		public string OutputMessage { get; set; }
	}
	public class ReportHyperLinkValue
	{
		public string Row { get; set; }
		public string Column { get; set; }
	}

	public class ReportTableCell
	{
		public int TableLink { get; set; }
		public string Row { get; set; }
		public string Column { get; set; }
	}
}
