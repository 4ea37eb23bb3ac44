// Заглушка платформы Allabex.Core.DomainObjects.Nodes: узлы панели инструментов и навигатора.
using System;

namespace Allabex.Core.DomainObjects.Nodes
{
	public interface INavigationItem { }
	public enum UINodeStyle { Item, Splitter }
	public class ToolbarNode : INavigationItem
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string ParentCode { get; set; }
		public string PluginName { get; set; }
		public string PluginNameWeb { get; set; }
		public UINodeStyle NodeStyle { get; set; }
	}
}
