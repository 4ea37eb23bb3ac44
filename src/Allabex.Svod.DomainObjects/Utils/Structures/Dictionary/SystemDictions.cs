using System;
using System.Data;

namespace Allabex.Svod.Utils.Structures.Dictionary.SystemDictions
{
    public class AttributesDictionary { public AttributesDictionary(DataSet data) { } }
}
