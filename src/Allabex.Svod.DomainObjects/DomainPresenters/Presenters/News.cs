/*
 * NewsPresenter binds NewsModel through the generic base and exposes the model, cast to NewsModel,
 * as SimpleModel for callers that need its news methods. NewsPresenter2 uses SocialNewsModel
 * instead.
 */
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.News
{
	/// <summary>
	/// Важные новости пользователя
	/// </summary>
	public class NewsPresenter : BaseSvodSimplePresenter<Allabex.Svod.DomainModels.News.NewsModel, Allabex.Svod.Views.UI.News.INewsView>
	{
		public Allabex.Svod.DomainModels.News.NewsModel SimpleModel
		{
			get { return (Allabex.Svod.DomainModels.News.NewsModel)Model; }
		}
	}
	public class NewsPresenter2 : PresenterBase
	{
		protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.SocialNewsModel);
	}
}
