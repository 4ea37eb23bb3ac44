// Заглушка платформы Allabex.Core.Tracker: трекер ошибок и счетчик периодов.
using System;
using System.Data;

namespace Allabex.Core.Tracker
{
	/// <summary>
	/// Отмечает прохождение периода: Hit истинен не чаще раза за период
	/// </summary>
	public class PeriodTracker
	{
		private readonly TimeSpan m_period;
		private DateTime m_last = DateTime.MinValue;

		public PeriodTracker(TimeSpan period)
		{
			m_period = period;
		}

		public bool Hit()
		{
			lock (this)
			{
				var now = DateTime.Now;
				if (now - m_last < m_period)
				{
					return false;
				}
				m_last = now;
				return true;
			}
		}
	}

	public abstract class IssueTracker
	{
		public static IssueTracker Current { get; set; }

		public abstract string ReportIssue(BundledIssue issue);

		public abstract DataTable GetIssues();
	}

	public class BundledIssue
	{
		public string UserMessage { get; set; }
		public string TechnicalDetails { get; set; }
	}
}
