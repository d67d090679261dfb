using AppKit;
using MvvmCross.Commands;
using Dratanor.ConnectionManager.Core.Dialogs;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Logger;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Platforms.Mac.Views;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// View controller with interactions and copy-paste support
    /// </summary>
    /// <typeparam name="TViewModel">Corresponding View Model type</typeparam>
    /// <typeparam name="TRequest">Corresponding Request type</typeparam>
    public abstract class ViewController<TViewModel, TRequest> : MvxViewController<TViewModel>, IViewController, ICopyPasteController
        where TViewModel : ViewModelBase<TRequest>
        where TRequest : class
    {
        #region Window Containments

        /// <summary>
        /// Get Content View for Window of Base controller
        /// </summary>
        /// <param name="controller">Base controller</param>
        /// <returns>Content View</returns>
        public virtual NSView GetContentViewFor(IViewController controller)
        {
            return View;
        }

        /// <summary>
        /// Show Child controller
        /// </summary>
        /// <param name="controller">Child controller</param>
        public virtual void ShowController(IViewController controller)
        {
            // The child fills the host and resizes with it.
            var child = controller.View;
            var host = GetContentViewFor(controller);
            child.AutoresizingMask = NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable;
            child.Frame = host.Bounds;
            host.AddSubview(child);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Corresponding image name
        /// </summary>
        public virtual string Image => null;

        /// <summary>
        /// Navigation button index
        /// </summary>
        public virtual int ViewIndex => 0;

        /// <summary>
        /// Paste Target View
        /// </summary>
        public IMvxCommand PasteCommand => null;

        /// <summary>
        /// Copy Target View
        /// </summary>
        public IMvxCommand CopyCommand => null;

        /// <summary>
        /// Cut Target View
        /// </summary>
        public IMvxCommand CutCommand => null;

        /// <summary>
        /// Select All Target View
        /// </summary>
        public IMvxCommand SelectAllCommand => null;

        /// <summary>
        /// All current shortcuts are blocked
        /// </summary>
        public bool ShortcutsBlocked => false;

        /// <summary>
        /// Filter (Search) text field of the view controller
        /// </summary>
        public NSTextField Filter => null;

        /// <summary>
        /// These are fixed for every controller; subclasses cannot override them.
        /// </summary>
        public bool IsTranparent => true;

        public int Level => 1;
        #endregion

        #region Methods

        /// <summary>
        /// Localize text
        /// </summary>
        /// <param name="text">required to localize string</param>
        public string Localize(string text)
        {
            // Needs ViewModel to be set, so call it only after the view model is bound.
            return ViewModel.TextSource.GetText(text);
        }

        #endregion
    }
}
