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
    public static class DataSetUtils
    {
        public static bool HasRows(this DataSet ds, int tableIndex, int rowIndex) { return false; }
        public static bool HasRows(this DataTable table, int rowIndex = 0) { return false; }
        public static void AddColumn(this DataTable table, string name, Type type) { }
        public static void AddColumn(this DataTable table, string name, Type type, object defaultValue) { }
        public static void SafetyAddTable(this DataSet ds, DataTable table) { }
        public static T GetValue<T>(this DataRow row, string column) { return default(T); }
        public static T GetValue<T>(this DataRow row, string column, T defaultValue) { return defaultValue; }
    }
    public static class SavedFormStatusUtils
    {
        public static List<object> GetStatusesList(DataSet statuses) { return null; }
    }
}
