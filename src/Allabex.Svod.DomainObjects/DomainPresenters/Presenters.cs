using System;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters
{
    public class BaseSvodSimplePresenter<TModel, TView> : PresenterBase where TModel : SimpleModelBase
    {
        protected override Type ModelType { get { return typeof(TModel); } }
    }
    public class MQPresenter : PresenterBase { }
    public class UserContactFormPresenter : PresenterBase
    {
        protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.UserContactFormModel);
    }
}
