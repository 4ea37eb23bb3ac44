using System;

namespace Allabex.Core.Views.Storage
{
    public class ViewStorageKey
    {
        public ViewStorageKey(Allabex.Core.Identifiers.EntityIdentifier entity, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId, Type viewType) { }
        public ViewStorageKey(Allabex.Core.Identifiers.EntityIdentifier entity, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId, int index, Type viewType) { }
    }
    public class ViewProfileSettingsKey : ViewStorageKey
    {
        public ViewProfileSettingsKey() : base(null, null, null) { }
        public Allabex.Core.Identifiers.IOutcomeIdentifier OutcomeID { get { return null; } }
    }
}
