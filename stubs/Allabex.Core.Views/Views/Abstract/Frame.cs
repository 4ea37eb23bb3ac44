using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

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
