using System;
using System.Data;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.News
{
    public class NewsModel : SimpleModelBase
    {
        public static bool HasCachedCommonNews { get { return false; } }
        public DataSet GetNewsCountForAllUsers() { return null; }
        public bool CheckNews() { return false; }
    }
    public class NewsModel2 : SimpleModelBase { public DataSet GetAllNewsCount() { return null; } }
}
