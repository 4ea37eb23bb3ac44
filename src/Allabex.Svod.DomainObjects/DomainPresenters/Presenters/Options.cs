using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Options { public class SvodOptionsPresenter : PresenterBase { } }
