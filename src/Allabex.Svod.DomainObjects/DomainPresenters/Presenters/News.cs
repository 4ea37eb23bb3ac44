using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.News
{
    public class NewsPresenter : PresenterBase { public Allabex.Svod.DomainModels.News.NewsModel SimpleModel { get { return null; } } }
    public class NewsPresenter2 : PresenterBase
    {
        protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.SocialNewsModel);
    }
}
