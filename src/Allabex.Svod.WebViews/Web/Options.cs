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

namespace Allabex.Svod.Web.Options
{
    public static class SpecificWebOptions
    {
        public static bool IsExist { get { return false; } }
        public static void Initialize() { }
    }
    public static class SvodWebOptions { public static T Get<T>(string name) { return default(T); } }
}
