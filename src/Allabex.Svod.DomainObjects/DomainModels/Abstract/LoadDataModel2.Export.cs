using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Tasks;

namespace Allabex.Svod.DomainModels.Abstract
{
    public static partial class LoadDataModel2
    {
        private static readonly Dictionary<string, string> ExportFilters = new Dictionary<string, string>
        {
            { "form", "f.code" }, { "organization", "o.code" }, { "year", "sf.year" }, { "periodType", "sf.period_type" }, { "periodNumber", "sf.period_number" }
        };

        /// <summary>
        /// LINK_SAVED_FORM отчетов, которые просит запрос экспорта: элементы exportInfo/report, атрибуты которых
        /// (form, organization, year, periodType, periodNumber) отбирают отчеты; нет атрибута - любое значение
        /// </summary>
        public static DataTable GetLsfForExport(TaskState state, DataSource dataSource, string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            var args = new List<object>();
            var where = new List<string> { "false" };
            foreach (XmlElement report in doc.SelectNodes("/exportInfo/report"))
            {
                where.Add("(true" + string.Concat(ExportFilters.Where(f => report.HasAttribute(f.Key)).Select(f =>
                {
                    args.Add(report.GetAttribute(f.Key));
                    return $" and {f.Value}::text = @p{args.Count - 1}";
                })) + ")");
            }
            return DbHelper.Table(dataSource, @"select sf.link as ""LINK_SAVED_FORM""
from saved_forms sf join forms f on f.link = sf.link_form join organizations o on o.link = sf.link_organization
where " + string.Join(" or ", where) + " order by 1", args.ToArray());
        }
    }
}
