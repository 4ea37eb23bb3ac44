using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.EOD.EBudget
{
    public class EbudgetIdentifier : IOutcomeIdentifier { public Guid Guid { get; set; } }
}
