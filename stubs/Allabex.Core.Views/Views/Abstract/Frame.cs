using System;
using System.Collections.Generic;

namespace Allabex.Core.Views.Abstract.Frame
{
    public enum FrameType { Main, Web, Frameset, Document, Dialog }
    public enum DefaultViewType { Initial }
    public class ContainerViewInfo
    {
        public ContainerViewInfo(Allabex.Core.Views.Storage.ViewStorageKey key, bool flag, string presenterTypeName) { }
        public Allabex.Core.Views.Storage.ViewStorageKey ViewID { get { return null; } }
    }
    public class ContainerViewInfoList : List<ContainerViewInfo>
    {
        public ContainerViewInfo FindNestedView(Allabex.Core.Views.Storage.ViewStorageKey key) { return null; }
    }
}
