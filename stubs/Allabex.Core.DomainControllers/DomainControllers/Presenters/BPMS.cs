// Заглушка платформы Allabex.Meta.DomainControllers.Presenters.BPMS: презентеры BPMS (панель дерева процессов).
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Meta.DomainControllers.Presenters.BPMS
{
	public class BPMSPresenter : PresenterBase { }
	public class BPMSTreePresenter : PresenterBase { }
}
