// Заглушка платформы Allabex.Core.Views.Abstract.Frame: типы фреймов и список представлений по умолчанию.
using System;
using System.Collections.Generic;

namespace Allabex.Core.Views.Abstract.Frame
{
	public enum FrameType { Main, Web, Frameset, Document, Dialog }
	public enum DefaultViewType { Initial, Additional }
	public class ContainerViewInfo
	{
		public ContainerViewInfo(Allabex.Core.Views.Storage.ViewStorageKey key, bool closable, string presenterTypeName)
		{
			ViewID = key;
			PresenterTypeName = presenterTypeName;
		}

		public Allabex.Core.Views.Storage.ViewStorageKey ViewID { get; private set; }

		/// <summary>
		/// Тип презентера (AssemblyQualifiedName)
		/// </summary>
		public string PresenterTypeName { get; private set; }
	}
	public class ContainerViewInfoList : List<ContainerViewInfo>
	{
		public ContainerViewInfo FindNestedView(Allabex.Core.Views.Storage.ViewStorageKey key)
		{
			return Find(v => v != null && v.ViewID != null && v.ViewID.ViewType == key.ViewType);
		}
	}
}
