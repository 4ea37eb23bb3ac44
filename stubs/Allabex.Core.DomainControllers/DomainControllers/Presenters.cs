using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Meta.DomainControllers.Presenters
{
    public class ClusterStatePresenter : PresenterBase { }
    public class ServiceMonitorPresenter : PresenterBase { }
}
