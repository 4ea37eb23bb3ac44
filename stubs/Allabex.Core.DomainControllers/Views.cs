// Заглушка платформы Allabex.Meta.Views: интерфейс представления дерева BPMS.
using System;

namespace Allabex.Meta.Views { public interface IBPMSTreeView { } }
