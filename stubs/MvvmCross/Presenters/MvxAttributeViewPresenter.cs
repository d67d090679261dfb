// Stands in for MvvmCross's presenters: IMvxViewPresenter, presentation attributes and the
// attribute-driven presenter base that platform presenters derive from.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);

        Task<bool> Close(IMvxViewModel viewModel);
    }

    public interface IMvxPresentationAttribute
    {
        Type ViewType { get; set; }

        Type ViewModelType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public abstract class MvxBasePresentationAttribute : Attribute, IMvxPresentationAttribute
    {
        public Type ViewType { get; set; }

        public Type ViewModelType { get; set; }
    }

    /// <summary>
    /// What to do to show and to close a view whose presentation attribute has a given type.
    /// </summary>
    public class MvxPresentationAttributeAction
    {
        public Func<Type, IMvxPresentationAttribute, MvxViewModelRequest, Task<bool>> ShowAction { get; set; }

        public Func<IMvxViewModel, IMvxPresentationAttribute, Task<bool>> CloseAction { get; set; }
    }

    public interface IMvxAttributeViewPresenter : IMvxViewPresenter
    {
        IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary { get; }

        void RegisterAttributeTypes();

        IMvxPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request);
    }

    public abstract class MvxAttributeViewPresenter : IMvxAttributeViewPresenter
    {
        private IDictionary<Type, MvxPresentationAttributeAction> attributeTypesToActions;

        public IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (attributeTypesToActions == null)
                {
                    attributeTypesToActions = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }
                return attributeTypesToActions;
            }
        }

        private IMvxViewsContainer viewsContainer;

        protected IMvxViewsContainer ViewsContainer
        {
            get => viewsContainer ??= Mvx.IoCProvider.Resolve<IMvxViewsContainer>();
            set => viewsContainer = value;
        }

        private IMvxViewModelLoader viewModelLoader;

        protected IMvxViewModelLoader ViewModelLoader
        {
            get => viewModelLoader ??= Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            set => viewModelLoader = value;
        }

        public abstract void RegisterAttributeTypes();

        /// <summary>
        /// Used for a view without a presentation attribute.
        /// </summary>
        public abstract MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType);

        /// <summary>
        /// The view's own (or inherited) presentation attribute, else the default one, with ViewType
        /// and ViewModelType filled in.
        /// </summary>
        public virtual IMvxPresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            return GetPresentationAttribute(request.ViewModelType, viewType);
        }

        protected IMvxPresentationAttribute GetPresentationAttribute(Type viewModelType, Type viewType)
        {
            // Unlike MvvmCross, whose GetPresentationAttribute first asks a view model
            // implementing IMvxOverridePresentationAttribute for an attribute, this stub looks
            // only at the view type's own or inherited attribute, then falls back to
            // CreatePresentationAttribute. A view model cannot override how its view is presented
            // here.
            var attribute = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault()
                ?? CreatePresentationAttribute(viewModelType, viewType);
            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= viewModelType;
            return attribute;
        }

        protected MvxPresentationAttributeAction GetPresentationAttributeAction(IMvxPresentationAttribute attribute)
        {
            if (!AttributeTypesToActionsDictionary.TryGetValue(attribute.GetType(), out var action))
            {
                throw new KeyNotFoundException($"The presenter has no action for {attribute.GetType().Name} (view {attribute.ViewType?.Name}).");
            }
            return action;
        }

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            var attribute = GetPresentationAttribute(request);
            return GetPresentationAttributeAction(attribute).ShowAction(attribute.ViewType, attribute, request);
        }

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            if (!ViewsContainer.TryGetViewType(viewModel.GetType(), out var viewType))
            {
                return Task.FromResult(false);
            }
            var attribute = GetPresentationAttribute(viewModel.GetType(), viewType);
            return GetPresentationAttributeAction(attribute).CloseAction(viewModel, attribute);
        }

        protected void AddPresentationAttributeAction<TAttribute>(
            Func<Type, TAttribute, MvxViewModelRequest, Task<bool>> showAction,
            Func<IMvxViewModel, TAttribute, Task<bool>> closeAction)
            where TAttribute : IMvxPresentationAttribute
        {
            attributeTypesToActions[typeof(TAttribute)] = new MvxPresentationAttributeAction
            {
                ShowAction = (viewType, attribute, request) => showAction(viewType, (TAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => closeAction(viewModel, (TAttribute)attribute)
            };
        }
    }
}
