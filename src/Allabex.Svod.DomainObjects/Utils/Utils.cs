using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.Utils.Utils
{
    public static class SavedFormStatusUtils
    {
        public static List<object> GetStatusesList(DataSet statuses) { return null; }
    }
}
