// Stands in for MvvmCross.WeakSubscription: event subscriptions that do not keep the handler's object
// alive. Once that object is collected the subscription removes itself; Dispose removes it at once.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.WeakSubscription
{
    /// <summary>
    /// Keeps the source weakly too, and the handler as its method plus a weak reference to its target
    /// (a static handler has no target and is kept as it is).
    /// </summary>
    public abstract class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable
        where TSource : class
        where TEventArgs : EventArgs
    {
        private readonly WeakReference<TSource> source;
        private readonly WeakReference handlerTarget;
        private readonly MethodInfo handlerMethod;
        private readonly Delegate staticHandler;
        private bool subscribed;

        protected MvxWeakEventSubscription(TSource source, Delegate handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            this.source = new WeakReference<TSource>(source);
            // A handler with no target (a static method) is kept by a strong reference and invoked
            // through DynamicInvoke, unlike MvvmCross, whose weak subscription throws
            // ArgumentException for a static method.
            if (handler.Target == null)
            {
                staticHandler = handler;
            }
            else
            {
                handlerTarget = new WeakReference(handler.Target);
                handlerMethod = handler.Method;
            }
        }

        protected void Subscribe()
        {
            if (source.TryGetTarget(out var target))
            {
                AddEventHandler(target);
                subscribed = true;
            }
        }

        protected abstract void AddEventHandler(TSource eventSource);

        protected abstract void RemoveEventHandler(TSource eventSource);

        /// <summary>
        /// Whether the event should reach the handler (a property-name filter says no to others).
        /// </summary>
        protected virtual bool Accepts(TEventArgs e)
        {
            return true;
        }

        protected void OnSourceEvent(object sender, TEventArgs e)
        {
            if (!Accepts(e))
            {
                return;
            }
            if (staticHandler != null)
            {
                staticHandler.DynamicInvoke(sender, e);
                return;
            }
            var target = handlerTarget.Target;
            if (target == null)
            {
                Dispose();
                return;
            }
            try
            {
                handlerMethod.Invoke(target, new[] { sender, e });
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        public void Dispose()
        {
            if (!subscribed)
            {
                return;
            }
            subscribed = false;
            if (source.TryGetTarget(out var target))
            {
                RemoveEventHandler(target);
            }
        }
    }

    public class MvxNotifyPropertyChangedEventSubscription : MvxWeakEventSubscription<INotifyPropertyChanged, PropertyChangedEventArgs>
    {
        private readonly string propertyName;

        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> handler, string propertyName = null)
            : base(source, handler)
        {
            this.propertyName = propertyName;
            Subscribe();
        }

        /// <summary>
        /// With a property name, only that property's change (or an all-properties change, an empty
        /// name) gets through.
        /// </summary>
        protected override bool Accepts(PropertyChangedEventArgs e)
        {
            return propertyName == null || string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName;
        }

        protected override void AddEventHandler(INotifyPropertyChanged eventSource)
        {
            eventSource.PropertyChanged += OnPropertyChanged;
        }

        protected override void RemoveEventHandler(INotifyPropertyChanged eventSource)
        {
            eventSource.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSourceEvent(sender, e);
        }
    }

    public class MvxNotifyCollectionChangedEventSubscription : MvxWeakEventSubscription<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
    {
        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> handler)
            : base(source, handler)
        {
            Subscribe();
        }

        protected override void AddEventHandler(INotifyCollectionChanged eventSource)
        {
            eventSource.CollectionChanged += OnCollectionChanged;
        }

        protected override void RemoveEventHandler(INotifyCollectionChanged eventSource)
        {
            eventSource.CollectionChanged -= OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnSourceEvent(sender, e);
        }
    }

    public class MvxCanExecuteChangedEventSubscription : MvxWeakEventSubscription<ICommand, EventArgs>
    {
        public MvxCanExecuteChangedEventSubscription(ICommand source, EventHandler<EventArgs> handler)
            : base(source, handler)
        {
            Subscribe();
        }

        protected override void AddEventHandler(ICommand eventSource)
        {
            eventSource.CanExecuteChanged += OnCanExecuteChanged;
        }

        protected override void RemoveEventHandler(ICommand eventSource)
        {
            eventSource.CanExecuteChanged -= OnCanExecuteChanged;
        }

        private void OnCanExecuteChanged(object sender, EventArgs e)
        {
            OnSourceEvent(sender, e);
        }
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);
        }

        /// <summary>
        /// The property-name filter is kept in this same subscription type, unlike MvvmCross, whose
        /// name and expression overloads return
        /// MvxNamedNotifyPropertyChangedEventSubscription&lt;T&gt; instead.
        /// </summary>
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source, string propertyName, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler, propertyName);
        }

        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe<TProperty>(this INotifyPropertyChanged source, Expression<Func<TProperty>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var name = (body as MemberExpression)?.Member.Name ?? throw new ArgumentException("The expression must name a property.", nameof(property));
            return new MvxNotifyPropertyChangedEventSubscription(source, eventHandler, name);
        }

        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
        {
            return new MvxNotifyCollectionChangedEventSubscription(source, eventHandler);
        }

        public static MvxCanExecuteChangedEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler)
        {
            return new MvxCanExecuteChangedEventSubscription(source, eventHandler);
        }
    }
}
