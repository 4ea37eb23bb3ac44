/*
 * Identifier type for MQ models; it carries no parameters.
 */
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers
{
	public class MQIdentifier : IOutcomeIdentifier { }
}
