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

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.Dictionary.SystemDictions
{
    public enum BaseDictionaryOpenMode { OnlyCritical, MultiSelect }
    public class BaseDictionaryIdentifier : IOutcomeIdentifier
    {
        public BaseDictionaryOpenMode OpenMode { get; set; }
        public Allabex.Svod.DomainModels.Dictionary.__Entity Entity { get; set; }
    }
}
