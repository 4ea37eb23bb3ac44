using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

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
