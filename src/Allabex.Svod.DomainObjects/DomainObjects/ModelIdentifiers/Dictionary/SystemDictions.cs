/*
 * Parameters for opening a dictionary list. NavigatorTasks sets only Entity, so OpenMode stays at
 * OnlyCritical, the enum's zero value.
 */
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions
{
	public enum BaseDictionaryOpenMode { OnlyCritical, MultiSelect }
	public class BaseDictionaryIdentifier : IOutcomeIdentifier
	{
		public BaseDictionaryOpenMode OpenMode { get; set; }
		public Allabex.Svod.DomainModels.Dictionary.SvodEntity Entity { get; set; }
	}
}
