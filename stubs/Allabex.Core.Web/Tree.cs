// Заглушка платформы Allabex.Core.Tree: дерево узлов (панель инструментов, навигатор).
using System.Collections.Generic;

namespace Allabex.Core.Tree
{
	public class NodeTree<T>
	{
		public static NodeTreeProvider<T> Provider { get; } = new NodeTreeProvider<T>();

		public T Value { get; set; }

		public List<NodeTree<T>> Children { get; } = new List<NodeTree<T>>();

		public NodeTree<T> AddChild(T item)
		{
			var child = new NodeTree<T> { Value = item };
			Children.Add(child);
			return child;
		}
	}

	public class NodeTreeProvider<T>
	{
		public NodeTree<T> NewTree()
		{
			return new NodeTree<T>();
		}
	}
}
