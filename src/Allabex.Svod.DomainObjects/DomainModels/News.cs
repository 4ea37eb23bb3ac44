using System.Data;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Storage;
using Allabex.Svod.DomainModels.Abstract;
using Allabex.Svod.DomainModels.Storage;
using Allabex.Svod.DomainObjects.ModelIdentifiers.News;
using Allabex.Svod.Utils;

namespace Allabex.Svod.DomainModels.News
{
    /// <summary>
    /// Новости комплекса
    /// </summary>
    public class NewsModel : SimpleModelBase
    {
        private NewsIdentifier Identifier { get { return OutcomeID as NewsIdentifier ?? new NewsIdentifier(); } }

        /// <summary>
        /// В общем списке (хранилище) есть непрочитанные новости текущего пользователя
        /// </summary>
        public static bool HasCachedCommonNews
        {
            get
            {
                var counts = DictionaryStorage.Current.Get(CommonNewsStorageKey.Instance);
                return counts != null && counts.Tables[0].Select("link = " + SvodApplication.CurrentUser.UserLink).Length > 0;
            }
        }

        /// <summary>
        /// Число непрочитанных новостей (оперативных, если так задано) каждого пользователя (link, count)
        /// </summary>
        public DataSet GetNewsCountForAllUsers()
        {
            return UnreadCount(DataSource, Identifier.CheckOperative, 0);
        }

        /// <summary>
        /// У пользователя есть непрочитанные новости
        /// </summary>
        public bool CheckNews()
        {
            return UnreadCount(DataSource, Identifier.CheckOperative, Identifier.UserLink).Tables[0].Rows.Count > 0;
        }

        internal static DataSet UnreadCount(DataSource dataSource, bool operative, int userLink)
        {
            return DbHelper.Query(dataSource, @"select u.link, count(*)::int as count from users u
join news n on (n.link_user is null or n.link_user = u.link) and (n.is_operative or not @p0)
where (@p1 = 0 or u.link = @p1) and not exists (select 1 from news_read r where r.link_news = n.link and r.link_user = u.link)
group by u.link", operative, userLink);
        }
    }

    /// <summary>
    /// Лента новостей
    /// </summary>
    public class NewsModel2 : SimpleModelBase
    {
        /// <summary>
        /// Число непрочитанных новостей каждого пользователя (link, count)
        /// </summary>
        public DataSet GetAllNewsCount()
        {
            return NewsModel.UnreadCount(DataSource, false, 0);
        }
    }
}
