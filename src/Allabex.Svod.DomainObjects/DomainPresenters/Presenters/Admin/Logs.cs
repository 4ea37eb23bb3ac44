/*
 * EventsLog resolves the events log presenter for a document frame and starts opening it;
 * EventsLogModel supplies the presenter's data.
 */
using System;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;
using Allabex.Core.Views.Abstract.Frame;

namespace Allabex.Svod.DomainPresenters.Presenters.Admin.Logs
{
	public static class EventsLogTasks
	{
		public static void EventsLog(DataSource dataSource)
		{
			DomainProvider.ResolvePresenter<EventsLogPresenter>(dataSource, FrameType.Document).BeginOpen();
		}
	}

	public class EventsLogPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.EventsLogModel);
	}
}
