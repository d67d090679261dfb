// Stands in for MvvmCross's view-model loader: constructs view models through IoC and runs Prepare and
// Initialize.
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Logging;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel CreateViewModel(Type viewModelType);

        /// <summary>
        /// An instance request gives its instance as it is; any other request gets a new view model
        /// that has been prepared and whose Initialize has started.
        /// </summary>
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);

        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter parameter);

        void RunViewModelLifecycle(IMvxViewModel viewModel);

        void RunViewModelLifecycle<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter parameter);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        private readonly IMvxIoCProvider iocProvider;

        public MvxViewModelLoader(IMvxIoCProvider iocProvider)
        {
            this.iocProvider = iocProvider;
        }

        public virtual IMvxViewModel CreateViewModel(Type viewModelType)
        {
            if (viewModelType == null || !typeof(IMvxViewModel).IsAssignableFrom(viewModelType))
            {
                throw new ArgumentException($"{viewModelType} is not a view model type.", nameof(viewModelType));
            }
            return (IMvxViewModel)(iocProvider ?? Mvx.IoCProvider).IoCConstruct(viewModelType);
        }

        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
            {
                return instanceRequest.ViewModelInstance;
            }
            var viewModel = CreateViewModel(request.ViewModelType);
            RunViewModelLifecycle(viewModel);
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter parameter)
        {
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
            {
                return instanceRequest.ViewModelInstance;
            }
            var viewModel = CreateViewModel(request.ViewModelType);
            if (viewModel is IMvxViewModel<TParameter> parameterViewModel)
            {
                RunViewModelLifecycle(parameterViewModel, parameter);
            }
            else
            {
                RunViewModelLifecycle(viewModel);
            }
            return viewModel;
        }

        /// <summary>
        /// Only Prepare and Initialize run here, unlike MvvmCross's loader, which also hands a
        /// saved-state IMvxBundle (taken by its LoadViewModel) to the view model and calls Start
        /// before Prepare.
        /// </summary>
        public void RunViewModelLifecycle(IMvxViewModel viewModel)
        {
            viewModel.Prepare();
            StartInitialize(viewModel);
        }

        public void RunViewModelLifecycle<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter parameter)
        {
            viewModel.Prepare();
            viewModel.Prepare(parameter);
            StartInitialize(viewModel);
        }

        /// <summary>
        /// Initialize runs on without being awaited here; its task is kept in InitializeTask and a
        /// failure is logged.
        /// </summary>
        private static void StartInitialize(IMvxViewModel viewModel)
        {
            Task task;
            try
            {
                task = viewModel.Initialize() ?? Task.CompletedTask;
            }
            catch (Exception exception)
            {
                task = Task.FromException(exception);
            }
            viewModel.InitializeTask = task;
            task.ContinueWith(
                failed => MvxLogHost.Default.LogError(failed.Exception, "Initialize of {ViewModel} failed", viewModel.GetType().Name),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
