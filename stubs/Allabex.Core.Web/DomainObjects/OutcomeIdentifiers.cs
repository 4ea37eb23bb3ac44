// Заглушка платформы Allabex.Core.DomainObjects.OutcomeIdentifiers: дерево навигации и идентификатор навигатора.
using System;

namespace Allabex.Core.DomainObjects.OutcomeIdentifiers
{
	public class NavigationTreeOutcome { public Allabex.Core.Tree.NodeTree<Allabex.Core.DomainObjects.Nodes.INavigationItem> Tree { get; set; } }
	public class NavigatorIdentifier : Allabex.Core.Identifiers.IOutcomeIdentifier
	{
		public NavigatorIdentifier(string complexMask, string userName)
		{
			ComplexMask = complexMask;
		}

		public string ComplexMask { get; private set; }
		public bool LoadExtData { get; set; }
	}
}
