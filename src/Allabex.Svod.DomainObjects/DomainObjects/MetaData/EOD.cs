using System.Collections.Generic;
using System.Linq;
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
    public class EodRegistrationAttribute : Attribute
    {
        /// <summary>
        /// Типы документов ЭОД, помеченные атрибутом
        /// </summary>
        public static List<Type> DocumentTypes { get; } = new List<Type>();

        public static void Register()
        {
            DocumentTypes.AddRange(typeof(EodRegistrationAttribute).Assembly.GetTypes().Where(t => IsDefined(t, typeof(EodRegistrationAttribute))).Except(DocumentTypes));
        }
    }
}
