// Stands in for MvvmCross's view lookup (IMvxViewsContainer), the view interface (IMvxView) and the view
// dispatcher that runs presenter calls on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Views
{
    public interface IMvxView
    {
        object DataContext { get; set; }

        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView where TViewModel : class, IMvxViewModel
    {
        new TViewModel ViewModel { get; set; }
    }

    public interface IMvxViewsContainer
    {
        void Add(Type viewModelType, Type viewType);

        /// <summary>
        /// Adds every view type in the assembly: one with [MvxViewFor] goes to that view model, any
        /// other concrete IMvxView goes to the type of its ViewModel property.
        /// </summary>
        void AddViewsFrom(Assembly assembly);

        bool TryGetViewType(Type viewModelType, out Type viewType);

        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> viewTypes = new Dictionary<Type, Type>();

        public void Add(Type viewModelType, Type viewType)
        {
            lock (viewTypes)
            {
                viewTypes[viewModelType] = viewType;
            }
        }

        public void AddViewsFrom(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                types = exception.Types.Where(type => type != null).ToArray();
            }
            var candidates = types.Where(type => typeof(IMvxView).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters).ToList();
            var attributed = new HashSet<Type>();
            foreach (var viewType in candidates)
            {
                var attribute = viewType.GetCustomAttribute<MvxViewForAttribute>(false);
                if (attribute?.ViewModel != null)
                {
                    Add(attribute.ViewModel, viewType);
                    attributed.Add(attribute.ViewModel);
                }
            }
            foreach (var viewType in candidates.Where(type => type.GetCustomAttribute<MvxViewForAttribute>(false) == null))
            {
                var viewModelType = viewType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(property => property.Name == nameof(IMvxView.ViewModel) && typeof(IMvxViewModel).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(IMvxViewModel))
                    .Select(property => property.PropertyType)
                    .OrderByDescending(type => Depth(type))
                    .FirstOrDefault();
                if (viewModelType != null && !viewModelType.IsInterface && !viewModelType.IsAbstract && !attributed.Contains(viewModelType))
                {
                    lock (viewTypes)
                    {
                        viewTypes.TryAdd(viewModelType, viewType);
                    }
                }
            }
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var current = type; current != null; current = current.BaseType)
            {
                depth++;
            }
            return depth;
        }

        /// <summary>
        /// Looks the view model type up, then its base types (a view registered for a base view model
        /// also shows derived ones).
        /// </summary>
        public bool TryGetViewType(Type viewModelType, out Type viewType)
        {
            lock (viewTypes)
            {
                for (var current = viewModelType; current != null; current = current.BaseType)
                {
                    if (viewTypes.TryGetValue(current, out viewType))
                    {
                        return true;
                    }
                }
            }
            viewType = null;
            return false;
        }

        public Type GetViewType(Type viewModelType)
        {
            if (!TryGetViewType(viewModelType, out var viewType))
            {
                throw new KeyNotFoundException($"No view is known for view model {viewModelType?.FullName}.");
            }
            return viewType;
        }
    }

    public interface IMvxViewDispatcher : IMvxMainThreadAsyncDispatcher
    {
        Task<bool> ShowViewModel(MvxViewModelRequest request);

        Task<bool> CloseViewModel(IMvxViewModel viewModel);
    }

    /// <summary>
    /// Calls the presenter on the main thread (directly when already there or when there is no
    /// main-thread dispatcher).
    /// </summary>
    public class MvxViewDispatcher : IMvxViewDispatcher
    {
        private readonly IMvxMainThreadAsyncDispatcher mainThreadDispatcher;

        public MvxViewDispatcher(IMvxMainThreadAsyncDispatcher mainThreadDispatcher, IMvxViewPresenter presenter)
        {
            this.mainThreadDispatcher = mainThreadDispatcher;
            Presenter = presenter;
        }

        public IMvxViewPresenter Presenter { get; }

        public bool IsOnMainThread => mainThreadDispatcher == null || mainThreadDispatcher.IsOnMainThread;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            // With no main-thread dispatcher, the action runs on the calling thread and
            // maskExceptions is ignored, so an exception reaches the caller; MvvmCross's
            // main-thread dispatcher, given maskExceptions true, logs such an exception instead of
            // passing it on.
            if (mainThreadDispatcher == null)
            {
                action();
                return Task.CompletedTask;
            }
            return mainThreadDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);
        }

        public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            return mainThreadDispatcher == null ? action() : mainThreadDispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);
        }

        public Task<bool> ShowViewModel(MvxViewModelRequest request)
        {
            return OnMainThread(() => Presenter.Show(request));
        }

        public Task<bool> CloseViewModel(IMvxViewModel viewModel)
        {
            return OnMainThread(() => Presenter.Close(viewModel));
        }

        private async Task<bool> OnMainThread(Func<Task<bool>> presenterCall)
        {
            if (IsOnMainThread)
            {
                return await presenterCall().ConfigureAwait(true);
            }
            var result = false;
            await mainThreadDispatcher.ExecuteOnMainThreadAsync(async () => result = await presenterCall().ConfigureAwait(true), false).ConfigureAwait(true);
            return result;
        }
    }
}
