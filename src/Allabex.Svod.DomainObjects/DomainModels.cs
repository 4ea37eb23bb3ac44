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

namespace Allabex.Svod.DomainModels
{
    public class SvodDataSourcesMap
    {
        public void Fill(Allabex.Core.Tasks.TaskState state = null, DataSource dataSource = null, bool flag = false) { }
        public Dictionary<int, DataSource> AllDataSources { get { return null; } }
    }
    public class SvodAuthenticationModel : SimpleModelBase
    {
        public static void SetUserOptions() { }
        public static void TrySubstituteDatabase(Allabex.Core.Security.AuthorizeEventArgs e) { }
        public void Login() { }
        public void Logout() { }
    }
}
