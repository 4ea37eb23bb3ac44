using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.Identifiers;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters
{
    public class BaseSvodSimplePresenter<TModel, TView> : PresenterBase where TModel : SimpleModelBase
    {
        protected override Type ModelType { get { return typeof(TModel); } }
    }
    public class MQPresenter : PresenterBase { }
    public class UserContactFormPresenter : PresenterBase { }
}
