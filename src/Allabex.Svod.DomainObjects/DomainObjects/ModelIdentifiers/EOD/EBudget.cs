using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.EOD.EBudget
{
	/// <summary>
	/// Идентификатор модели ВИП.Бюджет
	/// </summary>
	public class EbudgetIdentifier : IOutcomeIdentifier
	{
		public Guid Guid { get; set; }
	}
}
