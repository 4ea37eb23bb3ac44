using System;
using System.Data;

namespace Allabex.Svod.DomainObjects.MetaData.EOD
{
    public class SvodEODDocument
    {
        public DataTable ExportInfo { get { return null; } }
        public object ToJson() { return null; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public class EodRegistrationAttribute : Attribute { public static void Register() { } }
}
