using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Svod.Utils.Utils
{
    public static class SavedFormStatusUtils
    {
        public static List<object> GetStatusesList(DataSet statuses) { return null; }
    }
}
