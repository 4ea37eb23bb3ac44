using System;

namespace Allabex.Core.Tree
{
    public class NodeTree<T>
    {
        public static __NodeTreeProvider<T> Provider { get { return null; } }
        public NodeTree<T> AddChild(T item) { return null; }
    }
    public class __NodeTreeProvider<T> { public NodeTree<T> NewTree() { return null; } }
}
