// Stands in for MvvmCross's MvxMainThreadDispatchingObject and MvxNotifyPropertyChanged:
// INotifyPropertyChanged with SetProperty, raised on the main thread when a dispatcher exists.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected IMvxMainThreadAsyncDispatcher AsyncDispatcher => MvxMainThreadAsyncDispatcher.Instance;

        /// <summary>
        /// Runs action on the main thread; with no dispatcher (no platform set up) it runs at once.
        /// </summary>
        protected Task InvokeOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            var dispatcher = AsyncDispatcher;
            // With no dispatcher, this stub runs the action at once on the calling thread.
            // MvvmCross calls the dispatcher only through a null-conditional, so there the action
            // does not run at all and no task comes back.
            if (dispatcher == null || dispatcher.IsOnMainThread)
            {
                action();
                return Task.CompletedTask;
            }
            return dispatcher.ExecuteOnMainThreadAsync(action, maskExceptions);
        }

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            _ = InvokeOnMainThreadAsync(action, maskExceptions);
        }
    }

    public interface IMvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        bool ShouldAlwaysRaiseInpcOnUserInterfaceThread();

        Task RaisePropertyChanged(string whichProperty);

        Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs);
    }

    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, IMvxNotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool shouldAlwaysRaiseInpcOnUserInterfaceThread = true;

        public bool ShouldAlwaysRaiseInpcOnUserInterfaceThread()
        {
            return shouldAlwaysRaiseInpcOnUserInterfaceThread;
        }

        public void ShouldAlwaysRaiseInpcOnUserInterfaceThread(bool value)
        {
            shouldAlwaysRaiseInpcOnUserInterfaceThread = value;
        }

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            return RaisePropertyChanged(GetPropertyName(property));
        }

        public Task RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        public Task RaiseAllPropertiesChanged()
        {
            return RaisePropertyChanged(new PropertyChangedEventArgs(string.Empty));
        }

        public virtual Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            if (PropertyChanged == null)
            {
                return Task.CompletedTask;
            }
            if (ShouldAlwaysRaiseInpcOnUserInterfaceThread())
            {
                return InvokeOnMainThreadAsync(() => PropertyChanged?.Invoke(this, changedArgs));
            }
            PropertyChanged?.Invoke(this, changedArgs);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores value and raises PropertyChanged when it differs from the stored one; returns
        /// whether it changed.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action<bool> afterAction, [CallerMemberName] string propertyName = null)
        {
            var changed = SetProperty(ref storage, value, propertyName);
            afterAction?.Invoke(changed);
            return changed;
        }

        private static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body;
            if (body is UnaryExpression unary)
            {
                body = unary.Operand;
            }
            if (body is MemberExpression member)
            {
                return member.Member.Name;
            }
            throw new ArgumentException("The expression must name a property, e.g. () => Name.", nameof(property));
        }
    }
}
