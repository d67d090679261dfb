// Stands in for MvvmCross's navigation service: creates view models, asks the view dispatcher to show
// and close them, and hands results back to the caller that navigated. The key methods are virtual so
// that a subclass can change how navigation with a result works.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Creates view models through the loader, runs their lifecycle with any parameter, and shows
    /// or closes them through the view dispatcher; a token already cancelled makes Show return
    /// false without showing anything. Navigation with a result stores a completion source on the
    /// view model before its lifecycle runs, and awaits it after the show. Close with a result
    /// completes that source with the value. A plain Close finds the source by reflection on
    /// CloseCompletionSource and completes it with null, so the caller gets default. Unlike
    /// MvvmCross's own service, this one raises no navigation or close events.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter>;

        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Navigate(Type viewModelType, CancellationToken cancellationToken = default);

        Task<bool> Navigate(IMvxViewModel viewModel, CancellationToken cancellationToken = default);

        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, CancellationToken cancellationToken = default);

        Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, CancellationToken cancellationToken = default);

        /// <summary>
        /// Closes the view model's view; a navigation still waiting for its result gets default.
        /// </summary>
        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Closes the view model's view and completes the waiting navigation with result.
        /// </summary>
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default);
    }

    public class MvxNavigationService : IMvxNavigationService
    {
        public MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher)
        {
            ViewModelLoader = viewModelLoader;
            ViewDispatcher = viewDispatcher;
        }

        protected IMvxViewModelLoader ViewModelLoader { get; }

        protected IMvxViewDispatcher ViewDispatcher { get; }

        public virtual Task<bool> Navigate<TViewModel>(CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel
        {
            return Navigate(typeof(TViewModel), cancellationToken);
        }

        public virtual Task<bool> Navigate(Type viewModelType, CancellationToken cancellationToken = default)
        {
            var viewModel = ViewModelLoader.CreateViewModel(viewModelType);
            return Navigate(viewModel, cancellationToken);
        }

        public virtual Task<bool> Navigate<TViewModel, TParameter>(TParameter param, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = (IMvxViewModel<TParameter>)ViewModelLoader.CreateViewModel(typeof(TViewModel));
            return Navigate(viewModel, param, cancellationToken);
        }

        public virtual Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = (IMvxViewModel<TParameter, TResult>)ViewModelLoader.CreateViewModel(typeof(TViewModel));
            return Navigate<TParameter, TResult>(viewModel, param, cancellationToken);
        }

        public virtual Task<bool> Navigate(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            ViewModelLoader.RunViewModelLifecycle(viewModel);
            return Show(viewModel, cancellationToken);
        }

        public virtual Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, CancellationToken cancellationToken = default)
        {
            ViewModelLoader.RunViewModelLifecycle(viewModel, param);
            return Show(viewModel, cancellationToken);
        }

        /// <summary>
        /// The completion source is set before Prepare and Initialize, so a view model may close
        /// itself with a result even before it is shown. Cancelling the token closes the view model.
        /// </summary>
        public virtual async Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, CancellationToken cancellationToken = default)
        {
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.CloseCompletionSource = completion;
            ViewModelLoader.RunViewModelLifecycle(viewModel, param);
            using (cancellationToken.Register(() => _ = Close(viewModel, CancellationToken.None)))
            {
                await Show(viewModel, cancellationToken).ConfigureAwait(true);
                var result = await completion.Task.ConfigureAwait(true);
                return result is TResult typed ? typed : default;
            }
        }

        protected virtual Task<bool> Show(IMvxViewModel viewModel, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return Task.FromResult(false);
            }
            return ViewDispatcher.ShowViewModel(new MvxViewModelInstanceRequest(viewModel));
        }

        public virtual async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var closed = await ViewDispatcher.CloseViewModel(viewModel).ConfigureAwait(true);
            CompleteWaitingNavigation(viewModel);
            return closed;
        }

        public virtual async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            var completion = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            var closed = await Close((IMvxViewModel)viewModel, cancellationToken).ConfigureAwait(true);
            completion?.TrySetResult(result);
            return closed;
        }

        /// <summary>
        /// A result view model closed without a result ends its navigation with the default result.
        /// </summary>
        private static void CompleteWaitingNavigation(IMvxViewModel viewModel)
        {
            var completionProperty = viewModel.GetType().GetProperty("CloseCompletionSource");
            if (completionProperty?.GetValue(viewModel) is TaskCompletionSource<object> completion)
            {
                completion.TrySetResult(null);
            }
        }
    }
}
