using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.Dictionary.Cache { public class DictionaryCachePresenter : PresenterBase { } }
