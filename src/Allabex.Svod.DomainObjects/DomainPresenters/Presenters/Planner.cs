using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Planner
{
    public class PlanningTasksPresenter : PresenterBase
    {
        protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.PlanningTasksModel);
    }
    public class NotCreatedReportsShowPresenter : PresenterBase { }
}
