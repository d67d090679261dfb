/*
 * Mirrors a view model's observable collection into a view controller and tells the view when to
 * redraw. The main constructor binds the view model property to Items. Each new collection is
 * written into the named controller field and watched through a weak subscription. Changes are
 * reported by calling resetHandler, then either replaceHandler or addHandler. The static
 * CreateBinding binds a controller member straight to a view model member, with no collection
 * tracking.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using MvvmCross.Platforms.Mac.Views;
using System.Collections.Specialized;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.WeakSubscription;

namespace Dratanor.ConnectionManager.Mac
{
    public sealed class BindingContext<TViewController, TViewModel, TItem>
        where TViewController : MvxViewController<TViewModel>
        where TViewModel : class, IMvxViewModel
    {
        private MvxObservableCollection<TItem> items;
        private Action resetHandler;
        private Action addHandler;
        private Action<bool> replaceHandler;
        private IDisposable subscription;
        private FieldInfo field;
        private object controller;

        public BindingContext(Action addHandler, Action resetHandler = null)
        {
            this.addHandler = addHandler;
            this.resetHandler = resetHandler;
        }

        public BindingContext(TViewController controller, Expression<Func<TViewController, object>> controllerName, 
            Expression<Func<TViewModel, object>> viewModelName, Action addHandler = null,
            Action resetHandler = null, Action<bool> replaceHandler = null) : this(addHandler, resetHandler)
        {
            this.controller = controller;
            var type = typeof(TViewController);
            this.replaceHandler = replaceHandler;
            // Looks up a public field by the member name in controllerName. If that member is a
            // property, GetField returns null and Items never writes to the controller.
            field = type.GetField(((controllerName.Body as MemberExpression).Member as MemberInfo).Name);

            var set = controller.CreateBindingSet<TViewController, TViewModel>();
            set.Bind(this).For(v => v.Items).To(viewModelName);
            set.Apply();
        }

        public static void CreateBinding(TViewController controller, Expression<Func<TViewController, object>> controllerName, Expression<Func<TViewModel, object>> viewModelName) 
        {
            var set = controller.CreateBindingSet<TViewController, TViewModel>();
            set.Bind(controller).For(controllerName).To(viewModelName);
            set.Apply();
        }

        public MvxObservableCollection<TItem> Items
        {
            get => items;
            set
            {
                // Assigning the same instance again is ignored and runs no handler. A new value,
                // or null, always drops the old subscription and runs the handlers.
                if (items == value) return;

                if (subscription != null)
                {
                    subscription.Dispose();
                    subscription = null;
                }
                items = value;
                field?.SetValue(controller, value);
                if (items is INotifyCollectionChanged collectionChanged)
                {
                    // The token is kept so the next assignment can detach from this collection. A
                    // null value fails the type test and leaves nothing subscribed.
                    subscription = collectionChanged.WeakSubscribe(CollectionChanged);
                }
                resetHandler?.Invoke();
                if (replaceHandler != null)
                {
                    replaceHandler.Invoke(true);
                }
                else
                {
                    addHandler();
                }
            }
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (replaceHandler != null)
            {
                // Passes true only for Replace; add, remove, move and reset all pass false.
                // Without replaceHandler, every change calls addHandler.
                replaceHandler.Invoke(args.Action == NotifyCollectionChangedAction.Replace);
            }
            else
            {
                addHandler();
            }
        }
    }
}
