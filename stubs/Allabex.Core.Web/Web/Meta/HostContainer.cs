// Заглушка платформы Allabex.Core.Web.Meta.HostContainer: стилист контейнеров представлений веб-приложения.
using System;

namespace Allabex.Core.Web.Meta.HostContainer
{
	public class WebHostContainerStylist : Allabex.Core.Views.Abstract.HostContainer.Style.HostContainerStylist { }
}
