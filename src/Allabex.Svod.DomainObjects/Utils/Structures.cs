using System;
using System.Data;

namespace Allabex.Svod.Utils.Structures
{
    public class __ProcedureResult { public DataSet OutputDataSet { get { return null; } } }
}
