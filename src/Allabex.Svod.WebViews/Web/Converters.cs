using System;
using System.Collections.Generic;
using Allabex.Core.Serialization.Json;
using Allabex.Svod.Utils.Structures.EOD.EBudget;

namespace Allabex.Svod.Web.Converters
{
    /// <summary>
    /// Отчет для ВИП.Бюджет в JSON
    /// </summary>
    public class EbudgetReportConverter : JavaScriptConverter
    {
        public override IEnumerable<Type> SupportedTypes
        {
            get { return new[] { typeof(EbudgetReport) }; }
        }

        public override IDictionary<string, object> Serialize(object obj)
        {
            throw new NotImplementedException("S17");
        }
    }
}
