// Заглушка платформы Allabex.Core.Views.Abstract.HostContainer.Style: выбранный стилист контейнеров представлений.
using System;

namespace Allabex.Core.Views.Abstract.HostContainer.Style
{
	/// <summary>
	/// Оформление контейнеров представлений (заглушка: хранит выбранный стилист)
	/// </summary>
	public abstract class HostContainerStylist
	{
		public static HostContainerStylist Current { get; private set; }

		public static void Initialize<T>() where T : HostContainerStylist, new()
		{
			Current = new T();
		}
	}
}
