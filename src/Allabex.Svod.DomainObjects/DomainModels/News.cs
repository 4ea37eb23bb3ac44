/*
 * Reads unread news for users. NewsModel filters rows by the read flag, an optional operative-only
 * switch and a user link taken from its NewsIdentifier. NewsModel2 asks NewsModel for counts
 * across all users. HasCachedCommonNews reads the cached common table instead of the database.
 */
using System.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Storage;
using Allabex.Svod.DomainObjects.ModelIdentifiers.News;
using Allabex.Svod.Utils;

namespace Allabex.Svod.DomainModels.News
{
	public class NewsModel : SimpleModelBase
	{
		/// <summary>
		/// В общем списке есть непрочитанные новости текущего пользователя
		/// </summary>
		public static bool HasCachedCommonNews
		{
			// If storage holds nothing, the null-conditional chain yields null, and null > 0 is
			// false, so the property returns false instead of throwing.
			get { return DictionaryStorage.Current.Get(CommonNewsStorageKey.Instance)?.Tables[0].Select("link = " + SvodApplication.CurrentUser.UserLink).Length > 0; }
		}

		/// <summary>
		/// Непрочитанные (оперативные, если задано) новости пользователя или всех: link, count
		/// </summary>
		public DataSet GetNewsCountForAllUsers()
		{
			var id = (NewsIdentifier)OutcomeID;
			// With CheckOperative false every unread row counts; with UserLink 0 all users are
			// grouped, giving one row per user that has unread news.
			return DbHelper.Query(DataSource, @"select link_user as link, count(*)::int as count from news
where not is_read and (is_operative or not @p0) and (@p1 = 0 or link_user = @p1) group by link_user", id.CheckOperative, id.UserLink);
		}

		/// <summary>
		/// Непрочитанные (оперативные, если задано) новости пользователя
		/// </summary>
		public override void GetData()
		{
			var id = (NewsIdentifier)OutcomeID;
			Data = DbHelper.Query(DataSource, @"select title as ""TITLE"", is_operative as ""OPERATIVE"" from news
where not is_read and (is_operative or not @p0) and link_user = @p1 order by link desc", id.CheckOperative, id.UserLink);
		}

		public bool CheckNews()
		{
			return GetNewsCountForAllUsers().Tables[0].Rows.Count > 0;
		}
	}

	public class NewsModel2 : SimpleModelBase
	{
		public DataSet GetAllNewsCount()
		{
			// A fresh NewsIdentifier has UserLink 0 and CheckOperative false, so every user's
			// unread news are counted.
			return SimpleModelProvider.ResolveModel<NewsModel>(DataSource, new NewsIdentifier()).GetNewsCountForAllUsers();
		}
	}
}
