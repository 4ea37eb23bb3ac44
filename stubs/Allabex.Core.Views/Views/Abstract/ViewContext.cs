// Заглушка платформы Allabex.Core.Views.Abstract.ViewContext: переопределение контекста представления (сведения фрейма).
using System;

namespace Allabex.Core.Views.Abstract.ViewContext
{
	public class ViewContextOverride { public Allabex.Core.Views.Abstract.Frame.FrameInfo.FrameInfo FrameInfo { get; set; } }
}
