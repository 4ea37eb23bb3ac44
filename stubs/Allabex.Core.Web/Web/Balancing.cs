using System;
using System.Collections.Generic;

namespace Allabex.Core.Web.Balancing
{
    public class BalancingCluster
    {
        public static BalancingCluster Current { get { return null; } }
        public IEnumerable<__ClusterNeighbor> Neighbors { get { return null; } }
    }
    public class __ClusterNeighbor { public string ServerUri { get { return null; } } }
}
