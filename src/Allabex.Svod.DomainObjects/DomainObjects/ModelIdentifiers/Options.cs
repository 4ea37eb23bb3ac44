/*
 * Names the user whose own options UserOptionsModel prefers over the shared ones.
 */
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Options
{
	public class SvodOptionsIdentifier : IOutcomeIdentifier { public int UserLink { get; set; } }
}
