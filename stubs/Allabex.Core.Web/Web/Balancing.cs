// Заглушка платформы Allabex.Core.Web.Balancing: кластер балансировки; соседи - из настройки ClusterNeighbors (адреса через запятую).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Allabex.Core.Web.Balancing
{
	/// <summary>
	/// Stub neighbours come from ClusterNeighbors entries split on commas, trimmed, with empty
	/// entries dropped.
	/// </summary>
	public class BalancingCluster
	{
		public static BalancingCluster Current { get; } = new BalancingCluster();

		public IEnumerable<ClusterNeighbor> Neighbors
		{
			get
			{
				return (ConfigurationManager.AppSettings["ClusterNeighbors"] ?? string.Empty)
					.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
					.Select(uri => new ClusterNeighbor { ServerUri = uri.Trim() }).ToList();
			}
		}
	}

	public class ClusterNeighbor
	{
		public string ServerUri { get; set; }
	}
}
