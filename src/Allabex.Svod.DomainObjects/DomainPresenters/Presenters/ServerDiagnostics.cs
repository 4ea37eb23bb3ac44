/*
 * Presenter for the server diagnostics screen, which gets its data from ServerDiagnosticsModel.
 */
using System;
using Allabex.Core.DomainControllers.Abstract.SimplePresenters;

namespace Allabex.Svod.DomainPresenters.Presenters.ServerDiagnostics
{
	public class ServerDiagnosticsPresenter : PresenterBase
	{
		protected override Type ModelType => typeof(Allabex.Svod.DomainModels.Desktop.ServerDiagnosticsModel);
	}
}
