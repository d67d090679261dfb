// Stands in for MvvmCross's Mac views: MvxEventSourceViewController, MvxViewController and
// MvxViewController<TViewModel> (an NSViewController that owns a binding context whose data context is its
// view model, and passes its lifecycle on to the view model), plus IMvxMacView.
using System;
using AppKit;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using ObjCRuntime;

namespace MvvmCross.Platforms.Mac.Views.Base
{
    public class MvxEventSourceViewController : NSViewController
    {
        public MvxEventSourceViewController()
        {
        }

        public MvxEventSourceViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        protected MvxEventSourceViewController(NativeHandle handle) : base(handle)
        {
        }
    }
}

namespace MvvmCross.Platforms.Mac.Views
{
    public interface IMvxMacView : IMvxView, IMvxBindingContextOwner
    {
        MvxViewModelRequest Request { get; set; }
    }

    public interface IMvxMacView<TViewModel> : IMvxMacView, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }

    public class MvxViewController : Base.MvxEventSourceViewController, IMvxMacView
    {
        [ThreadStatic]
        private static MvxViewModelRequest requestForNextController;

        private IMvxBindingContext bindingContext = new MvxBindingContext();

        public MvxViewController()
        {
            TakeRequest();
        }

        public MvxViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
            TakeRequest();
        }

        protected MvxViewController(NativeHandle handle) : base(handle)
        {
            TakeRequest();
        }

        [ThreadStatic]
        private static MvxViewModelRequest currentRequest;

        /// <summary>
        /// Constructs a view controller of viewType for request. The request is handed to the
        /// controller's base constructor, so the view model is already there while the subclass
        /// constructor runs. A controller constructed inside that constructor whose view model type
        /// the request's view model has (a block of the dialog, such as its credentials) takes the
        /// current request too, as MvvmCross patches a missing request with the current one.
        /// </summary>
        public static NSViewController CreateForRequest(Type viewType, MvxViewModelRequest request)
        {
            requestForNextController = request;
            var outerRequest = currentRequest;
            currentRequest = request;
            try
            {
                return (NSViewController)Activator.CreateInstance(viewType);
            }
            catch (System.Reflection.TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
            finally
            {
                requestForNextController = null;
                currentRequest = outerRequest;
            }
        }

        private void TakeRequest()
        {
            Request = requestForNextController ?? (currentRequest is MvxViewModelInstanceRequest current && FitsViewModel(current.ViewModelInstance) ? current : null);
            requestForNextController = null;
        }

        private bool FitsViewModel(IMvxViewModel viewModel)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(MvxViewController<>))
                {
                    return type.GetGenericArguments()[0].IsInstanceOfType(viewModel);
                }
            }
            return false;
        }

        public MvxViewModelRequest Request { get; set; }

        public IMvxBindingContext BindingContext
        {
            get => bindingContext;
            set => bindingContext = value;
        }

        public object DataContext
        {
            get => bindingContext?.DataContext;
            set
            {
                bindingContext ??= new MvxBindingContext();
                bindingContext.DataContext = value;
            }
        }

        /// <summary>
        /// The data context as a view model; when none is set yet but a request is, the view model
        /// is loaded from the request on first use.
        /// </summary>
        public IMvxViewModel ViewModel
        {
            get
            {
                if (DataContext == null && Request != null)
                {
                    var request = Request;
                    Request = null;
                    DataContext = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request);
                }
                return DataContext as IMvxViewModel;
            }
            set => DataContext = value;
        }

        /// <summary>
        /// Unqualified CreateBindingSet<TTarget, TSource>() inside a controller builds a set owned by
        /// this controller.
        /// </summary>
        public MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>() where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>((TTarget)(object)this);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ViewModel?.ViewCreated();
        }

        public override void ViewWillAppear()
        {
            base.ViewWillAppear();
            ViewModel?.ViewAppearing();
        }

        public override void ViewDidAppear()
        {
            base.ViewDidAppear();
            ViewModel?.ViewAppeared();
        }

        public override void ViewWillDisappear()
        {
            base.ViewWillDisappear();
            ViewModel?.ViewDisappearing();
        }

        public override void ViewDidDisappear()
        {
            base.ViewDidDisappear();
            ViewModel?.ViewDisappeared();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && DataContext is IMvxViewModel viewModel)
            {
                viewModel.ViewDestroy(true);
                bindingContext?.ClearAllBindings();
            }
            base.Dispose(disposing);
        }
    }

    public class MvxViewController<TViewModel> : MvxViewController, IMvxMacView<TViewModel> where TViewModel : class, IMvxViewModel
    {
        public MvxViewController()
        {
        }

        public MvxViewController(string nibName, NSBundle bundle) : base(nibName, bundle)
        {
        }

        protected MvxViewController(NativeHandle handle) : base(handle)
        {
        }

        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }
}
