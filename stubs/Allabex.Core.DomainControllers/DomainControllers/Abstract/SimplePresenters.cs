using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Allabex.Core.DomainControllers.Abstract.SimplePresenters
{
    public abstract class __PresenterBase { public void BeginOpen(Allabex.Core.Views.Abstract.ViewContext.ViewContextOverride viewContextOverride = null) { } }
    public static class DomainProvider
    {
        public static T ResolvePresenter<T>() where T : __PresenterBase { return null; }
        public static T ResolvePresenter<T>(Allabex.Core.Data.DataSource ds, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId) where T : __PresenterBase { return null; }
        public static T ResolvePresenter<T>(Allabex.Core.Data.DataSource ds, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId, Allabex.Core.Views.Abstract.Frame.FrameType frameType) where T : __PresenterBase { return null; }
        public static T ResolvePresenter<T>(Allabex.Core.Data.DataSource ds, Allabex.Core.Views.Abstract.Frame.FrameType frameType) where T : __PresenterBase { return null; }
        public static T ResolvePresenter<T>(Allabex.Core.Data.DataSource ds, string modelId, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId) where T : __PresenterBase { return null; }
        public static T ResolvePresenter<T>(Allabex.Core.Data.DataSource ds, string modelId, Allabex.Core.Identifiers.IOutcomeIdentifier outcomeId, Allabex.Core.Views.Abstract.Frame.FrameType frameType) where T : __PresenterBase { return null; }
    }
}
