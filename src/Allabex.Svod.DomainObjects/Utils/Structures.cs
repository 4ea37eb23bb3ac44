using System.Data;

namespace Allabex.Svod.Utils.Structures
{
	/// <summary>
	/// Результат процедуры: выходные наборы данных
	/// </summary>
	public class ProcedureResult
	{
		/// <summary>
		/// SaveExcelClientData returns one table, Messages, with one row per non-blank input line.
		/// </summary>
		public DataSet OutputDataSet { get; set; }
	}
}
