/*
 * Connects an RDP session view model to a native session view, which is wrapped in a fullscreen
 * container that serves as the presenter's view. The constructor builds the adapter and passes it
 * to the native view factory. It then sets the container's title, registers itself as the
 * container's delegate and subscribes to view model changes. Fullscreen state flows both ways: the
 * native side reports changes through FullscreenStateChanged into the view model, and view model
 * changes drive EnterFullScreen or ExitFullScreen. OnClosed unsubscribes and tears the container
 * down, and after it fullscreen updates are ignored.
 */
using System.ComponentModel;
using AppKit;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Foundation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using System.Diagnostics.CodeAnalysis;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
  /// <summary>
  /// Bridges the RDP session ViewModel to the native Objective-C view, providing:
  /// - ViewModel property change reactions (wait state, fullscreen)
  /// - Copy/paste command support via <see cref="ICopyPasteController"/>
  /// - Native fullscreen delegate callbacks for toolbar synchronization
  /// </summary>
  public class RdpSessionPresenter : NSObject, IViewPresenter, IFullscreenDelegate
  {
    #region Fields

    private readonly IRdpSessionViewModel viewModel;
    private readonly RdpSessionAdapter adapter;

    /// <summary>
    /// Each command is created on first access of its property and then reused.
    /// </summary>
    private IMvxCommand                                                                                  pasteCommand;
    private IMvxCommand                                                                                  copyCommand;
    private IMvxCommand                                                                                  cutCommand;

    #endregion

    #region Properties

    /// <inheritdoc cref="IViewPresenter.View" />
    public NSView View => FullscreenContainer;

    private FullscreenContainer FullscreenContainer { get; set; }

    #endregion

    #region Constructors

    public RdpSessionPresenter(IRdpSessionViewModel viewModel)
    {
      this.viewModel = viewModel;
      adapter        = new RdpSessionAdapter(viewModel);
      // The adapter has to exist before the native view is created, because the view is built from
      // it.
      FullscreenContainer = new FullscreenContainer(NativeViewProvider.CreateRDPSessionView(adapter));
      FullscreenContainer.Title = viewModel.Text;
      // Registers this object to receive the exported fullscreenStateChanged: and windowFocused
      // callbacks.
      FullscreenContainer.WeakDelegate = this;
      // Removed again in OnClosed; until then the view model holds a reference to this presenter
      // through the handler.
      viewModel.PropertyChanged += ViewModelOnPropertyChanged;
    }
    #endregion

    #region IViewPresenter Callbacks

    private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case nameof(IRdpSessionViewModel.IsInWaitState):
          // This runs for any change of the wait flag, whether it is set or cleared, and refreshes
          // the loading tab and the active copy/paste controller.
          AppDelegate.DetailController.SetLoadingTab(this);
          AppDelegate.App.UpdateActiveCopyPasteController(this);
          break;
        case nameof(IRdpSessionViewModel.IsInFullScreen):
          UpdateFullScreenState(viewModel.IsInFullScreen);
          break;
      }
    }

    private void UpdateFullScreenState(bool fullScreen)
    {
      // After OnClosed the container is null, so later view model changes do nothing here, not
      // even the menu refresh.
      if (FullscreenContainer is null)
        return;

      if (fullScreen)
        FullscreenContainer?.EnterFullScreen();
      else
        FullscreenContainer?.ExitFullScreen();

      // The app menu is refreshed after each enter or exit.
      AppDelegate.App.UpdateMenu();
    }

    #endregion

    #region IDetailView Implementation

    public void OnClosed()
    {
      viewModel.PropertyChanged -= ViewModelOnPropertyChanged;
      FullscreenContainer?.TearDown();
      FullscreenContainer = null;
    }

    #endregion
    #region IFullscreenDelegate Implementation

    /// <inheritdoc cref="IFullscreenDelegate.FullscreenStateChanged" />
    [Export("fullscreenStateChanged:")]
    public void FullscreenStateChanged(bool fullScreen)
    {
      // Native fullscreen changes are written into the view model so that it stays in step with
      // the window.
      viewModel.IsInFullScreen = fullScreen;
    }

    /// <inheritdoc cref="IFullscreenDelegate.WindowFocused" />
    [Export("windowFocused")]
    public void WindowFocused()
    {
      AppDelegate.DetailController.SetFocusedWindow(viewModel, this);
    }
    #endregion

    #region ICopyPasteController Implementation

    /// <summary>
    /// Each command looks up the adapter's interactor when it runs; if no interactor exists at that
    /// moment, running the command does nothing.
    /// </summary>
    public IMvxCommand PasteCommand => pasteCommand ??= new MvxCommand(() =>
    {
      adapter.Interactor?.Paste();
    });

    public IMvxCommand CopyCommand => copyCommand ??= new MvxCommand(() =>
    {
      adapter.Interactor?.Copy();
    });

    public IMvxCommand CutCommand => cutCommand ??= new MvxCommand(() =>
    {
      adapter.Interactor?.Cut();
    });

    /// <summary>
    /// No select-all command and no filter field are offered, and shortcuts are never reported as
    /// blocked.
    /// </summary>
    public IMvxCommand SelectAllCommand => null;
    public bool        ShortcutsBlocked => false;
    public NSTextField Filter           => null;
    #endregion

    #region IViewController Implementation

    public bool        IsTranparent => false;
    public int         Level        => 1;
    public IMvxViewModel ViewModel     => viewModel;
    public int         ViewIndex    => 1;

    /// <summary>
    /// The controller argument is not used, and the same container view is returned for every
    /// caller.
    /// </summary>
    public NSView GetContentViewFor(IViewController controller)
    {
      return View;
    }

    /// <inheritdoc />
    public void ShowController(IViewController controller)
    {
    }
    #endregion
  }
}
