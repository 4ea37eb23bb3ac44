using System;
using Allabex.Core.Data;

namespace Allabex.Svod.DomainPresenters.Presenters.Admin.Logs
{
    public static class EventsLogTasks { public static void EventsLog(DataSource dataSource) { } }
}
