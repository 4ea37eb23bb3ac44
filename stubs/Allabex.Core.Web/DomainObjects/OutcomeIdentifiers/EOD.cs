// Заглушка платформы Allabex.Core.DomainObjects.OutcomeIdentifiers.EOD: тип документа ЭОД приложения.
using System;

namespace Allabex.Core.DomainObjects.OutcomeIdentifiers.EOD
{
	/// <summary>
	/// Тип документа ЭОД приложения
	/// </summary>
	public static class EODDocumentResolver
	{
		public static Type DocumentType { get; private set; }

		public static void SetEODDocumentType(Type documentType)
		{
			DocumentType = documentType;
		}
	}
}
