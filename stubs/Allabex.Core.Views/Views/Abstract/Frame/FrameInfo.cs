using System;

namespace Allabex.Core.Views.Abstract.Frame.FrameInfo
{
    public class FrameInfo { public string Text { get; set; } public Allabex.Core.ResourceProvider.__Icon Icon { get; set; } }
}
