using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Admin
{
    public class UserAdmPresenter : PresenterBase { }
    public class SvodMonitorPresenter : PresenterBase { }
}
