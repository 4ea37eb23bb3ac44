using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Planner
{
    public class PlanningTasksPresenter : PresenterBase { }
    public class NotCreatedReportsShowPresenter : PresenterBase { }
}
