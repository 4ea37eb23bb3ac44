/*
 * Data shapes for the four gateway functions. Each input container carries RegNumber plus its own
 * fields, and each input object pairs a container with a MessageID. Each result pairs output
 * content with the response link. XmlRoot sets the root element names used when these types are
 * XML-serialized, and SURModel.Put stores every public property of an input container as a column.
 */
using System.Xml.Serialization;

namespace Allabex.Svod.DomainModels.EOD.SUR
{
	/// <summary>
	/// Бизнес-контейнер запроса: общие поля
	/// </summary>
	public abstract class SurInputData
	{
		/// <summary>
		/// Регистрационный номер
		/// </summary>
		public string RegNumber { get; set; }
	}

	/// <summary>
	/// XmlSerializer reads and writes this type under the root element
	/// PutFTSVEDInformationTKMVContent.
	/// </summary>
	[XmlRoot("PutFTSVEDInformationTKMVContent")]
	public class PutFTSVEDInformationInputData : SurInputData
	{
		/// <summary>
		/// SURModel.Put stores these as tnved_code, country_code and declarant, alongside
		/// reg_number from the base class, so renaming a property renames its column.
		/// </summary>
		public string TnvedCode { get; set; }
		public string CountryCode { get; set; }
		public string Declarant { get; set; }
	}

	[XmlRoot("PutFTSFactInformationTKMVContent")]
	public class PutFTSFactInformationInputData : SurInputData
	{
		/// <summary>
		/// Stored as checkpoint_code and arrival_date; the date is kept as the text received.
		/// </summary>
		public string CheckpointCode { get; set; }
		public string ArrivalDate { get; set; }
	}

	[XmlRoot("PutRPNSanitaryControlTKMVContent")]
	public class PutRPNSanitaryControlInputData : SurInputData
	{
		/// <summary>
		/// Stored as control_result and control_date.
		/// </summary>
		public string ControlResult { get; set; }
		public string ControlDate { get; set; }
	}

	[XmlRoot("PutFTSFinalDecisionTKMVContent")]
	public class PutFTSFinalDecisionInputData : SurInputData
	{
		/// <summary>
		/// Stored as decision_code and decision_date.
		/// </summary>
		public string DecisionCode { get; set; }
		public string DecisionDate { get; set; }
	}

	/// <summary>
	/// Входной объект функции: MessageID и бизнес-контейнер запроса
	/// </summary>
	public class SurInputObject<T> where T : SurInputData
	{
		public string MessageID { get; set; }
		/// <summary>
		/// Its properties, inherited ones included, become the columns of the insert.
		/// </summary>
		public T TKMVContent { get; set; }
	}

	/// <summary>
	/// Closed types that bind each function's input object to its container.
	/// </summary>
	public class PutFTSVEDInformationInputObject : SurInputObject<PutFTSVEDInformationInputData> { }
	public class PutFTSFactInformationInputObject : SurInputObject<PutFTSFactInformationInputData> { }
	public class PutRPNSanitaryControlInputObject : SurInputObject<PutRPNSanitaryControlInputData> { }
	public class PutFTSFinalDecisionInputObject : SurInputObject<PutFTSFinalDecisionInputData> { }

	/// <summary>
	/// Содержимое ответа: регистрационный номер и номер сохраненной записи
	/// </summary>
	public abstract class SurOutputData
	{
		public string RegNumber { get; set; }
		/// <summary>
		/// Set by SURModel.Put to the id of the row it inserted.
		/// </summary>
		public int RecordNumber { get; set; }
	}

	[XmlRoot("PutFTSVEDInformationResult")]
	public class PutFTSVEDInformationOutputDataInner : SurOutputData { }

	[XmlRoot("PutFTSFactInformationResult")]
	public class PutFTSFactInformationOutputDataInner : SurOutputData { }

	[XmlRoot("PutRPNSanitaryControlResult")]
	public class PutRPNSanitaryControlOutputDataInner : SurOutputData { }

	[XmlRoot("PutFTSFinalDecisionResult")]
	public class PutFTSFinalDecisionOutputDataInner : SurOutputData { }

	/// <summary>
	/// Результат функции: MessageID ответа, содержимое и LINK сохраненной записи
	/// </summary>
	public class SurOutput<T> where T : SurOutputData
	{
		public string MessageID { get; set; }
		public T TKMVContent { get; set; }
		/// <summary>
		/// Holds the same row id as TKMVContent.RecordNumber.
		/// </summary>
		public int ResponseLink { get; set; }
	}
}
