// Заглушка платформы Allabex.Core.Web.Ajax: результат Ajax-метода с сообщениями сервера для клиента.
using System;
using System.Collections.Generic;
using System.Web;
using Allabex.Core.Web.Ajax.UnderwayMessaging;

namespace Allabex.Core.Web.Ajax
{
	/// <summary>
	/// Сообщение сервера клиенту: тип, имя (представление, виджет, заголовок) и аргументы
	/// </summary>
	public class AjaxServerMessage
	{
		public AjaxServerMessageType Type { get; set; }
		public string Name { get; set; }
		public object[] Args { get; set; }
	}

	/// <summary>
	/// Сообщения сервера текущего запроса (вне запроса - текущего потока)
	/// </summary>
	public class AjaxMethodResult
	{
		[ThreadStatic]
		private static AjaxMethodResult m_threadResult;

		public static AjaxMethodResult Current
		{
			get
			{
				var context = HttpContext.Current;
				if (context == null)
				{
					return m_threadResult ?? (m_threadResult = new AjaxMethodResult());
				}
				var result = context.Items[typeof(AjaxMethodResult)] as AjaxMethodResult;
				if (result == null)
				{
					context.Items[typeof(AjaxMethodResult)] = result = new AjaxMethodResult();
				}
				return result;
			}
		}

		/// <summary>
		/// Начинает новый набор сообщений потока
		/// </summary>
		public static void Reset()
		{
			m_threadResult = null;
			if (HttpContext.Current != null)
			{
				HttpContext.Current.Items.Remove(typeof(AjaxMethodResult));
			}
		}

		public List<AjaxServerMessage> Messages { get; } = new List<AjaxServerMessage>();

		public void AddServerMessage(AjaxServerMessageType type, object target, object source, string name, params object[] args)
		{
			Messages.Add(new AjaxServerMessage { Type = type, Name = name, Args = args });
		}
	}
}

namespace Allabex.Core.Web.Ajax.UnderwayMessaging
{
	public enum AjaxServerMessageType { SetWidgetProperty, OpenSavedFormByHyperLink, OpenView, ChooseBox, DesktopAlert, Logout }

	public enum ChooseBoxButtons { OK, Ok = OK }

	public enum ChooseIcons { Info, Warn, Warning = Warn, Error }

	/// <summary>
	/// Окно сообщения пользователю
	/// </summary>
	public static class ChooseBox
	{
		public static void Show(string message)
		{
			Show(message, string.Empty, ChooseBoxButtons.OK, ChooseIcons.Info);
		}

		public static void Show(string message, string caption, ChooseBoxButtons buttons, ChooseIcons icon)
		{
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.ChooseBox, null, null, caption, message, icon.ToString());
		}
	}

	/// <summary>
	/// Всплывающие уведомления рабочего стола
	/// </summary>
	public static class DesktopAlertManager
	{
		public static void ShowDesktopAlert(string title, string message, bool closable, object icon, int timeoutMs, string buttonText, string jsHandler, bool modal)
		{
			AjaxMethodResult.Current.AddServerMessage(AjaxServerMessageType.DesktopAlert, null, null, title, message, buttonText, jsHandler);
		}
	}
}
