using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.Tree
{
    public class NodeTree<T>
    {
        public static __NodeTreeProvider<T> Provider { get { return null; } }
        public NodeTree<T> AddChild(T item) { return null; }
    }
    public class __NodeTreeProvider<T> { public NodeTree<T> NewTree() { return null; } }
}
