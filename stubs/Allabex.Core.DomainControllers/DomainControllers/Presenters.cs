using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Meta.DomainControllers.Presenters
{
    public class ClusterStatePresenter : PresenterBase { }
    public class ServiceMonitorPresenter : PresenterBase { }
}

namespace Allabex.Core.DomainControllers.Presenters
{
    /// <summary>
    /// Навигатор комплекса (заглушка платформы: открывает представление навигатора с маской комплекса)
    /// </summary>
    public class NavigatorPresenter : Allabex.Core.DomainControllers.Abstract.SimplePresenters.PresenterBase
    {
        public override string ViewName
        {
            get { return "NavigatorView " + ((Allabex.Core.DomainObjects.OutcomeIdentifiers.NavigatorIdentifier)OutcomeID).ComplexMask; }
        }
    }
}
