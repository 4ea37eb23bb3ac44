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

namespace Allabex.Svod.DomainModels.Storage
{
    public class CommonNewsStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static CommonNewsStorageKey Instance { get { return null; } } }
    public class CommonSocialNewsStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static CommonSocialNewsStorageKey Instance { get { return null; } } }
    public class ProtocolStorageKey : Allabex.Core.DomainModels.Storage.__DictionaryStorageKey { public static ProtocolStorageKey Instance { get { return null; } } }
}
