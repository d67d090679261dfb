// Stands in for MvvmCross's binding context: the data context a view's bindings read from
// (IMvxBindingContextOwner, IMvxBindingContext, MvxBindingContext), binding modes and value converters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    public interface IMvxBinding : IDisposable
    {
    }

    /// <summary>
    /// A binding whose source is re-read whenever the data context changes.
    /// </summary>
    public interface IMvxUpdateableBinding : IMvxBinding
    {
        object DataContext { get; set; }
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Here a value that is not a TFrom, null included, reaches the typed Convert as
            // default(TFrom). MvvmCross casts the value to TFrom instead.
            return Convert(value is TFrom from ? from : default, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack(value is TTo to ? to : default, targetType, parameter, culture);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{GetType().Name} does not convert from {typeof(TFrom).Name}.");
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{GetType().Name} does not convert back to {typeof(TFrom).Name}.");
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxDataConsumer
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContext : IMvxDataConsumer
    {
        event EventHandler DataContextChanged;

        /// <summary>
        /// Keeps binding until the target's bindings are cleared and gives it the current data
        /// context.
        /// </summary>
        void RegisterBinding(object target, IMvxUpdateableBinding binding);

        void ClearBindings(object target);

        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner : IMvxDataConsumer
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<KeyValuePair<object, IMvxUpdateableBinding>> bindings = new List<KeyValuePair<object, IMvxUpdateableBinding>>();
        private object dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            this.dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        /// <summary>
        /// Setting the data context (even to the same object) makes every binding read its source
        /// again.
        /// </summary>
        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                foreach (var binding in Snapshot())
                {
                    binding.Value.DataContext = value;
                }
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            lock (bindings)
            {
                bindings.Add(new KeyValuePair<object, IMvxUpdateableBinding>(target, binding));
            }
            binding.DataContext = dataContext;
        }

        public void ClearBindings(object target)
        {
            List<KeyValuePair<object, IMvxUpdateableBinding>> removed;
            lock (bindings)
            {
                removed = bindings.Where(pair => ReferenceEquals(pair.Key, target)).ToList();
                bindings.RemoveAll(pair => ReferenceEquals(pair.Key, target));
            }
            removed.ForEach(pair => pair.Value.Dispose());
        }

        public void ClearAllBindings()
        {
            var removed = Snapshot();
            lock (bindings)
            {
                bindings.Clear();
            }
            removed.ForEach(pair => pair.Value.Dispose());
        }

        private List<KeyValuePair<object, IMvxUpdateableBinding>> Snapshot()
        {
            lock (bindings)
            {
                return bindings.ToList();
            }
        }
    }
}
