using System;

namespace Allabex.Core.Views.UI { public interface INavigatorView { } }
