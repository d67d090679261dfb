/*
 * Presents a SecretServerWebSessionViewModel through a native web session view obtained at
 * construction. The copy/paste, presenter and view controller members return fixed values or do
 * nothing.
 */
using System.ComponentModel;
using AppKit;
using CoreGraphics;
using Foundation;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters;

public class WebSessionPresenter : NSObject, IViewPresenter, IViewController, ICopyPasteController
{
    private readonly SecretServerWebSessionViewModel viewModel;

    public WebSessionPresenter(SecretServerWebSessionViewModel viewModel)
    {
        this.viewModel = viewModel;
        this.viewModel.PropertyChanged += ViewModelOnPropertyChanged;

        // View is fetched once here and never reassigned, because the setter is private.
        View = NativeViewProvider.CreateWebSessionView;
    }

    public NSView View { get; private set; }

    private void ViewModelOnPropertyChanged(object? sender, PropertyChangedEventArgs e) { }

    public void OnClosed() { }

    // Copy/paste is not supported for web sessions
    public MvvmCross.Commands.IMvxCommand? PasteCommand => null;
    public MvvmCross.Commands.IMvxCommand? CopyCommand => null;
    public MvvmCross.Commands.IMvxCommand? CutCommand => null;
    public MvvmCross.Commands.IMvxCommand? SelectAllCommand => null;
    public bool ShortcutsBlocked => false;

    // IViewController properties & methods
    public NSTextField Filter => null;
    public bool IsTranparent => false;
    public int Level => 1;
    public MvvmCross.ViewModels.IMvxViewModel ViewModel => viewModel;
    public int ViewIndex => 1;
    /// <summary>
    /// Every controller gets this same view, whatever controller is passed.
    /// </summary>
    public NSView GetContentViewFor(IViewController controller) => View;
    /// <summary>
    /// Does nothing, so showing a child controller has no effect here.
    /// </summary>
    public void ShowController(IViewController controller) { }
}
