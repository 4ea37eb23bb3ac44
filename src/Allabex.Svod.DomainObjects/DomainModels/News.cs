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
