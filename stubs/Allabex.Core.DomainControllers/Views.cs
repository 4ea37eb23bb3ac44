using System;

namespace Allabex.Meta.Views { public interface IBPMSTreeView { } }
