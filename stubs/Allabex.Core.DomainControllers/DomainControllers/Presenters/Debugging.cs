using System;

namespace Allabex.Core.DomainControllers.Presenters.Debugging
{
    public class ModelStorageMonitorPresenter : Allabex.Core.DomainControllers.Abstract.SimplePresenters.PresenterBase { }
}
