/*
 * Holds shared column-name constants and a thread-safe counter that hands out temporary negative
 * links.
 */
using System.Threading;

namespace Allabex.Svod.Utils.Constants
{
	public static class SvodConstants
	{
		private static int m_fakeLink;

		public const string LINK_BUDGET = "LINK_BUDGET";
		public const string LINK_ORGANIZATION = "LINK_ORGANIZATION";
		public const string LINK_FORM = "LINK_FORM";
		public const string PERIOD_TYPE = "PERIOD_TYPE";
		public const string PERIOD_NUMBER = "PERIOD_NUMBER";
		public const string YEAR = "YEAR";

		/// <summary>
		/// Временный (отрицательный) LINK еще не сохраненного объекта
		/// </summary>
		public static int GetFakeLink()
		{
			// Interlocked gives concurrent callers distinct values; the counter starts at zero, so
			// successive calls return -1, -2, -3.
			return Interlocked.Decrement(ref m_fakeLink);
		}
	}
}
