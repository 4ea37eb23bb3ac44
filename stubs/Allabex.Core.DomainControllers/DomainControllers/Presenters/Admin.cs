using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Meta.DomainControllers.Presenters.Admin
{
    public class UserPresenter2 : PresenterBase { public static void SetUserDetails() { } }
}
