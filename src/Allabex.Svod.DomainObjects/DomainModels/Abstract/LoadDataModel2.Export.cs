/*
 * Turns an XML export request into a WHERE clause built at run time over saved forms, and returns
 * the matching saved form links in ascending order.
 */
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
		/// <summary>
		/// LINK_SAVED_FORM отчетов по элементам exportInfo/report запроса: их атрибуты form, organization, year,
		/// periodType, periodNumber отбирают отчеты (нет атрибута - любое значение)
		/// </summary>
		public static DataTable GetLsfForExport(TaskState state, DataSource dataSource, string xml)
		{
			var filters = new Dictionary<string, string> { { "form", "f.code" }, { "organization", "o.code" }, { "year", "year" }, { "periodType", "sf.period_type" }, { "periodNumber", "period_number" } };
			// With XmlResolver set to null, loading the request fetches no external resources.
			var doc = new XmlDocument { XmlResolver = null };
			doc.LoadXml(xml);
			var args = new List<object>();
			// Each report element adds one OR group. The parameter index is taken from args.Count,
			// so numbering matches the values whatever the filter order. Example: report form="A"
			// organization="B" and report form="C" give "false or (true and f.code::text = @p0 and
			// o.code::text = @p1) or (true and f.code::text = @p2)". No report elements leave
			// "false", which matches nothing. A report without attributes matches every saved
			// form.
			var where = "false";
			foreach (XmlElement report in doc.SelectNodes("/exportInfo/report"))
			{
				where += " or (true";
				foreach (var filter in filters.Where(f => report.HasAttribute(f.Key)))
				{
					where += $" and {filter.Value}::text = @p{args.Count}";
					args.Add(report.GetAttribute(filter.Key));
				}
				where += ")";
			}
			return DbHelper.Table(dataSource, @"select sf.link as ""LINK_SAVED_FORM"" from saved_forms sf join forms f on f.link = link_form
join organizations o on o.link = link_organization where " + where + " order by 1", args.ToArray());
		}
	}
}
