/*
 * Shows shared secrets in the detail window as an explorer view backed by SharedSecretsViewModel,
 * adding nothing to the base explorer behaviour.
 */
using AppKit;
using Foundation;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Interfaces;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Platforms.Mac.Binding.Views;
using MvvmCross.ViewModels;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;


namespace Dratanor.ConnectionManager.Mac
{
	[Register("SharedSecretsViewController")]
	[MvxWindowPresentation("DetailViewController")]
	[MvxViewFor(typeof(SharedSecretsViewModel))]
	public class SharedSecretsViewController : ExplorerViewController<SharedSecretsViewModel>, IRepositoriesController
	{
		/// <summary>
		/// Passes the settings empty-panel kind and a default second argument to the base
		/// constructor.
		/// </summary>
		public SharedSecretsViewController () : base(ConnectionManagerUIBinding.EmptyPanelType.Settings, default) { }
	}
}
