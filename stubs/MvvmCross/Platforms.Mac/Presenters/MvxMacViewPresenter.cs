// Stands in for MvvmCross's Mac presenter: IMvxMacViewPresenter, MvxMacViewPresenter (window and modal
// presentation of view controllers, each in its own window, closed by view model) and the presentation
// attributes MvxWindowPresentationAttribute and MvxModalPresentationAttribute.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Mac.Presenters.Attributes
{
    /// <summary>
    /// Shows the view in a window. WindowControllerName names the controller that hosts it (empty
    /// when not given).
    /// </summary>
    public class MvxWindowPresentationAttribute : MvxBasePresentationAttribute
    {
        public MvxWindowPresentationAttribute(string windowControllerName = null, string identifier = null)
        {
            WindowControllerName = windowControllerName ?? string.Empty;
            Identifier = identifier;
        }

        public string WindowControllerName { get; set; }

        public string Identifier { get; set; }
    }

    /// <summary>
    /// Shows the view modally, above the other windows.
    /// </summary>
    public class MvxModalPresentationAttribute : MvxBasePresentationAttribute
    {
    }
}

namespace MvvmCross.Platforms.Mac.Presenters
{
    public interface IMvxMacViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxMacViewPresenter : MvxAttributeViewPresenter, IMvxMacViewPresenter
    {
        private readonly Dictionary<IMvxViewModel, NSWindow> windows = new Dictionary<IMvxViewModel, NSWindow>();

        public MvxMacViewPresenter(INSApplicationDelegate applicationDelegate)
        {
            ApplicationDelegate = applicationDelegate;
        }

        protected INSApplicationDelegate ApplicationDelegate { get; }

        /// <summary>
        /// Only window and modal attributes are handled in this stub, while MvvmCross's Mac
        /// presenter also registers content, sheet and tab presentation.
        /// </summary>
        public override void RegisterAttributeTypes()
        {
            AddPresentationAttributeAction<MvxWindowPresentationAttribute>(
                (viewType, attribute, request) => ShowWindowViewController(CreateViewController(viewType, request), attribute, request),
                (viewModel, attribute) => CloseWindow(viewModel));
            AddPresentationAttributeAction<MvxModalPresentationAttribute>(
                (viewType, attribute, request) => ShowModalViewController(CreateViewController(viewType, request), attribute, request),
                (viewModel, attribute) => CloseWindow(viewModel));
        }

        public override MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType)
        {
            return new MvxWindowPresentationAttribute();
        }

        /// <summary>
        /// Constructs the controller with the request, so it has its view model from its constructor
        /// on.
        /// </summary>
        protected virtual NSViewController CreateViewController(Type viewType, MvxViewModelRequest request)
        {
            return MvxViewController.CreateForRequest(viewType, request);
        }

        protected virtual Task<bool> ShowWindowViewController(NSViewController viewController, MvxWindowPresentationAttribute attribute, MvxViewModelRequest request)
        {
            ShowInNewWindow(viewController, NSWindowLevel.Normal);
            return Task.FromResult(true);
        }

        protected virtual Task<bool> ShowModalViewController(NSViewController viewController, MvxModalPresentationAttribute attribute, MvxViewModelRequest request)
        {
            // This stub opens a modal view in a new window of its own at modal-panel level,
            // whereas MvvmCross presents it with PresentViewControllerAsModalWindow from an open
            // window's content controller.
            ShowInNewWindow(viewController, NSWindowLevel.ModalPanel);
            return Task.FromResult(true);
        }

        private void ShowInNewWindow(NSViewController viewController, NSWindowLevel level)
        {
            var size = viewController.View.Frame.Size;
            var window = new NSWindow(new CGRect(0, 0, size.Width, size.Height), NSWindowStyle.Titled | NSWindowStyle.Closable | NSWindowStyle.Resizable, NSBackingStore.Buffered, false)
            {
                Level = level,
                ContentViewController = viewController
            };
            if (viewController is IMvxMacView view && view.ViewModel != null)
            {
                windows[view.ViewModel] = window;
            }
            window.MakeKeyAndOrderFront(null);
        }

        private Task<bool> CloseWindow(IMvxViewModel viewModel)
        {
            if (!windows.TryGetValue(viewModel, out var window))
            {
                return Task.FromResult(false);
            }
            windows.Remove(viewModel);
            window.Close();
            return Task.FromResult(true);
        }
    }
}
