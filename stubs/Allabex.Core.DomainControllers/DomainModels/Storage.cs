using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Core.DomainModels.Storage
{
    public abstract class __DictionaryStorageKey { }
    public class DictionaryStorage
    {
        public static DictionaryStorage Current { get { return null; } }
        public static void Put(__DictionaryStorageKey key, DataSet data) { }
        public DataSet Get(__DictionaryStorageKey key) { return null; }
    }
}
