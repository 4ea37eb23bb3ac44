// Заглушка платформы Allabex.Core.Views.Abstract.Frame.FrameInfo: заголовок и значок фрейма.
using System;

namespace Allabex.Core.Views.Abstract.Frame.FrameInfo
{
	public class FrameInfo { public string Text { get; set; } public Allabex.Core.ResourceProvider.Icon Icon { get; set; } }
}
