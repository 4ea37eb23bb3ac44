// Заглушка платформы Allabex.Core.Exceptions.
using Allabex.Core.Tracker;
using Allabex.Core.Web.Ajax.UnderwayMessaging;
using System;

namespace Allabex.Core.Exceptions
{
	public class AuthorizationException : Exception { public AuthorizationException(string message) : base(message) { } }
	public static class ExceptionUtils
	{
		/// <summary>
		/// Сохраняет ошибку в трекер ошибок и показывает ее пользователю
		/// </summary>
		public static void SaveAndShowError(string message, Exception ex)
		{
			SaveError(message, ex);
			ChooseBox.Show(message, "Ошибка", ChooseBoxButtons.OK, ChooseIcons.Error);
		}

		public static void SaveError(string message, Exception ex)
		{
			IssueTracker.Current.ReportIssue(new BundledIssue { UserMessage = message, TechnicalDetails = ex.ToString() });
		}
	}
}
