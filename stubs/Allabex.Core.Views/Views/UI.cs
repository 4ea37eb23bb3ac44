// Заглушка платформы Allabex.Core.Views.UI: интерфейс представления навигатора.
using System;

namespace Allabex.Core.Views.UI { public interface INavigatorView { } }
