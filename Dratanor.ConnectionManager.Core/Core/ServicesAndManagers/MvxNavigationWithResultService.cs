using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace Dratanor.ConnectionManager.Core.ServicesAndManagers
{
    /// <summary>
    /// Navigation whose result navigations are awaitable: Navigate&lt;TViewModel, TParameter,
    /// TResult&gt; ends when the view model closes with a result (or with the default result when
    /// it is closed or destroyed without one). The service keeps the waiting navigations itself,
    /// so a view model can be asked whether someone waits for its result.
    /// </summary>
    public class MvxNavigationWithResultService : MvxNavigationService
    {
        private readonly ConcurrentDictionary<IMvxViewModel, TaskCompletionSource<object>> waiting = new ConcurrentDictionary<IMvxViewModel, TaskCompletionSource<object>>();

        public MvxNavigationWithResultService(IMvxViewModelLoader viewModelLoader, IMvxViewDispatcher viewDispatcher)
            : base(viewModelLoader, viewDispatcher)
        {
        }

        /// <summary>
        /// True while a navigation waits for the view model's result.
        /// </summary>
        public bool IsWaitingForResult(IMvxViewModel viewModel)
        {
            return viewModel != null && waiting.ContainsKey(viewModel);
        }

        public override async Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, CancellationToken cancellationToken = default)
        {
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.CloseCompletionSource = completion;
            waiting[viewModel] = completion;
            try
            {
                ViewModelLoader.RunViewModelLifecycle(viewModel, param);
                using (cancellationToken.Register(() => _ = Close(viewModel, CancellationToken.None)))
                {
                    if (!await Show(viewModel, cancellationToken).ConfigureAwait(true))
                    {
                        completion.TrySetResult(null);
                    }
                    var result = await completion.Task.ConfigureAwait(true);
                    return result is TResult typed ? typed : default;
                }
            }
            finally
            {
                waiting.TryRemove(viewModel, out _);
            }
        }

        public override async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            waiting.TryGetValue(viewModel, out var completion);
            completion ??= viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            var closed = await base.Close((IMvxViewModel)viewModel, cancellationToken).ConfigureAwait(true);
            completion?.TrySetResult(result);
            return closed;
        }

        public override async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var closed = await base.Close(viewModel, cancellationToken).ConfigureAwait(true);
            if (waiting.TryGetValue(viewModel, out var completion))
            {
                completion.TrySetResult(null);
            }
            return closed;
        }
    }
}
