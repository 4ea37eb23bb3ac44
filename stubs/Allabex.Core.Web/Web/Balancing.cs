using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Web.Balancing
{
    public class BalancingCluster
    {
        public static BalancingCluster Current { get { return null; } }
        public IEnumerable<__ClusterNeighbor> Neighbors { get { return null; } }
    }
    public class __ClusterNeighbor { public string ServerUri { get { return null; } } }
}
