using System;

namespace Allabex.Core.Views.Abstract.HostContainer.Style
{
    public abstract class HostContainerStylist { public static void Initialize<T>() where T : HostContainerStylist, new() { } }
}
