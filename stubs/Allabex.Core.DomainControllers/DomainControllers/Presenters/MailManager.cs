// Заглушка платформы Allabex.Meta.DomainControllers.Presenters.MailManager: презентер группы почтового менеджера.
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Meta.DomainControllers.Presenters.MailManager { public class MailGroupPresenter : PresenterBase { } }
