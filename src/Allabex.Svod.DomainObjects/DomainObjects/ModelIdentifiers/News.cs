/*
 * Query parameters for NewsModel; UserLink 0 means all users in the count query.
 */
using System;
using Allabex.Core.Identifiers;

namespace Allabex.Svod.DomainObjects.ModelIdentifiers.News
{
	public class NewsIdentifier : IOutcomeIdentifier
	{
		public int UserLink { get; set; }
		public byte ClientType { get; set; }
		public bool CheckOperative { get; set; }
	}
}
