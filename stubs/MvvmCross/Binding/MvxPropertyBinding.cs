// Stands in for MvvmCross's binding engine: a binding between a source path on the data context and a
// property (or field) path on a target object. Source changes arrive through INotifyPropertyChanged on
// every step of the path; for TwoWay/OneWayToSource, target changes arrive through the target's
// INotifyPropertyChanged or a "<Property>Changed" event.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.Extensions.Logging;
using MvvmCross.Converters;
using MvvmCross.Logging;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding
{
    /// <summary>
    /// What the fluent API builds: target path, source path, mode and conversion.
    /// </summary>
    public class MvxBindingDescription
    {
        public string TargetName { get; set; }

        public string SourcePath { get; set; }

        public MvxBindingMode Mode { get; set; }

        public IMvxValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object FallbackValue { get; set; }
    }

    public static class MvxPropertyPath
    {
        /// <summary>
        /// "v => v.A.B" gives "A.B"; conversions to object are skipped; "v => v" gives "".
        /// </summary>
        public static string FromExpression(LambdaExpression expression)
        {
            var names = new List<string>();
            var current = expression.Body;
            while (true)
            {
                while (current is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked || unary.NodeType == ExpressionType.TypeAs))
                {
                    current = unary.Operand;
                }
                if (current is MemberExpression member)
                {
                    names.Insert(0, member.Member.Name);
                    current = member.Expression;
                    continue;
                }
                if (current is ParameterExpression || current == null)
                {
                    break;
                }
                throw new ArgumentException($"Binding expressions may only name properties or fields, not '{expression}'.");
            }
            return string.Join(".", names);
        }

        public static string[] Split(string path)
        {
            // Splits on dots only. MvvmCross's own path parser also reads indexer steps such as
            // Items[2]. This stub takes such a step as a plain member name, and FindMember then
            // finds nothing for it.
            return string.IsNullOrEmpty(path) ? Array.Empty<string>() : path.Split('.');
        }

        public static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (var current = type; current != null; current = current.BaseType)
            {
                var property = current.GetProperty(name, Flags | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
                var field = current.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field;
                }
            }
            if (type.IsInterface)
            {
                foreach (var baseInterface in type.GetInterfaces())
                {
                    var property = baseInterface.GetProperty(name);
                    if (property != null)
                    {
                        return property;
                    }
                }
            }
            return null;
        }

        public static Type MemberType(MemberInfo member)
        {
            return member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        public static bool TryGet(object instance, string name, out object value)
        {
            value = null;
            if (instance == null)
            {
                return false;
            }
            var member = FindMember(instance.GetType(), name);
            switch (member)
            {
                case PropertyInfo property when property.CanRead:
                    value = property.GetValue(instance);
                    return true;
                case FieldInfo field:
                    value = field.GetValue(instance);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets a member, converting the value to the member's type; false when the member is
        /// missing, read-only or the value cannot be converted.
        /// </summary>
        public static bool TrySet(object instance, string name, object value)
        {
            if (instance == null)
            {
                return false;
            }
            var member = FindMember(instance.GetType(), name);
            if (member == null || (member is PropertyInfo property && !property.CanWrite))
            {
                return false;
            }
            if (!TryConvert(value, MemberType(member), out var converted))
            {
                return false;
            }
            if (member is PropertyInfo writable)
            {
                writable.SetValue(instance, converted);
            }
            else
            {
                ((FieldInfo)member).SetValue(instance, converted);
            }
            return true;
        }

        public static bool TryConvert(object value, Type type, out object converted)
        {
            converted = null;
            if (value == null)
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                {
                    converted = Activator.CreateInstance(type);
                }
                return true;
            }
            if (type.IsInstanceOfType(value))
            {
                converted = value;
                return true;
            }
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (underlying == typeof(string))
                {
                    converted = System.Convert.ToString(value, CultureInfo.CurrentCulture);
                    return true;
                }
                if (underlying.IsEnum)
                {
                    converted = value is string text ? Enum.Parse(underlying, text, true) : Enum.ToObject(underlying, value);
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                {
                    converted = System.Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
            }
            return false;
        }
    }

    /// <summary>
    /// Follows a path from a root object and reports when any step of it changes.
    /// </summary>
    internal sealed class MvxSourcePathObserver : IDisposable
    {
        private readonly string[] path;
        private readonly Action changed;
        private readonly List<IDisposable> subscriptions = new List<IDisposable>();
        private object root;

        public MvxSourcePathObserver(string path, Action changed)
        {
            this.path = MvxPropertyPath.Split(path);
            this.changed = changed;
        }

        public void SetRoot(object newRoot)
        {
            root = newRoot;
            Resubscribe();
        }

        public bool TryGetValue(out object value)
        {
            value = root;
            if (root == null)
            {
                return false;
            }
            foreach (var name in path)
            {
                if (!MvxPropertyPath.TryGet(value, name, out value))
                {
                    return false;
                }
            }
            return true;
        }

        public bool TrySetValue(object value)
        {
            if (path.Length == 0)
            {
                return false;
            }
            var parent = root;
            for (var i = 0; i < path.Length - 1; i++)
            {
                if (!MvxPropertyPath.TryGet(parent, path[i], out parent) || parent == null)
                {
                    return false;
                }
            }
            return MvxPropertyPath.TrySet(parent, path[path.Length - 1], value);
        }

        private void Resubscribe()
        {
            Unsubscribe();
            var current = root;
            for (var i = 0; i < path.Length && current != null; i++)
            {
                if (current is INotifyPropertyChanged notifying)
                {
                    subscriptions.Add(notifying.WeakSubscribe(path[i], OnStepChanged));
                }
                if (!MvxPropertyPath.TryGet(current, path[i], out current))
                {
                    break;
                }
            }
        }

        private void OnStepChanged(object sender, PropertyChangedEventArgs e)
        {
            Resubscribe();
            changed();
        }

        private void Unsubscribe()
        {
            subscriptions.ForEach(subscription => subscription.Dispose());
            subscriptions.Clear();
        }

        public void Dispose()
        {
            Unsubscribe();
            root = null;
        }
    }

    /// <summary>
    /// A binding of one target member to one source path.
    /// </summary>
    public class MvxPropertyBinding : IMvxUpdateableBinding
    {
        private readonly object target;
        private readonly string[] targetPath;
        private readonly MvxBindingDescription description;
        private readonly MvxBindingMode mode;
        private readonly MvxSourcePathObserver source;
        private IDisposable targetSubscription;
        private object dataContext;
        private bool updating;
        private bool pushedOnce;

        public MvxPropertyBinding(object target, MvxBindingDescription description)
        {
            this.target = target ?? throw new ArgumentNullException(nameof(target));
            this.description = description;
            targetPath = MvxPropertyPath.Split(description.TargetName);
            if (targetPath.Length == 0)
            {
                throw new ArgumentException("A binding needs a target property (For).");
            }
            // Default always becomes OneWay in this stub. In MvvmCross, Default takes the default
            // mode of the target binding, so some targets, such as editable text, bind TwoWay
            // without saying so.
            mode = description.Mode == MvxBindingMode.Default ? MvxBindingMode.OneWay : description.Mode;
            source = new MvxSourcePathObserver(description.SourcePath, SourceChanged);
            if (mode == MvxBindingMode.TwoWay || mode == MvxBindingMode.OneWayToSource)
            {
                targetSubscription = SubscribeToTarget();
            }
        }

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                source.SetRoot(value);
                if (value == null)
                {
                    return;
                }
                if (mode == MvxBindingMode.OneWayToSource)
                {
                    TargetChanged();
                }
                else
                {
                    SourceChanged();
                }
            }
        }

        private void SourceChanged()
        {
            if (updating || mode == MvxBindingMode.OneWayToSource || dataContext == null)
            {
                return;
            }
            if (mode == MvxBindingMode.OneTime && pushedOnce)
            {
                return;
            }
            var value = source.TryGetValue(out var sourceValue) ? sourceValue : description.FallbackValue;
            try
            {
                updating = true;
                var targetParent = TargetParent();
                var targetMember = targetParent == null ? null : MvxPropertyPath.FindMember(targetParent.GetType(), targetPath[targetPath.Length - 1]);
                if (targetMember == null)
                {
                    MvxLogHost.Default.LogWarning("Binding target {Target}.{Property} not found", target.GetType().Name, description.TargetName);
                    return;
                }
                if (description.Converter != null)
                {
                    // The converter's result is set as it is. MvvmCross replaces an
                    // MvxBindingConstant.UnsetValue result with the FallbackValue, and this stub
                    // does not.
                    value = description.Converter.Convert(value, MvxPropertyPath.MemberType(targetMember), description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (!MvxPropertyPath.TrySet(targetParent, targetMember.Name, value))
                {
                    MvxLogHost.Default.LogWarning("Binding could not set {Target}.{Property} to a {Value}", target.GetType().Name, description.TargetName, value?.GetType().Name);
                    return;
                }
                pushedOnce = true;
            }
            catch (Exception exception)
            {
                MvxLogHost.Default.LogError(exception, "Binding of {Target}.{Property} to {Source} failed", target.GetType().Name, description.TargetName, description.SourcePath);
            }
            finally
            {
                updating = false;
            }
        }

        private void TargetChanged()
        {
            if (updating || dataContext == null)
            {
                return;
            }
            var targetParent = TargetParent();
            if (!MvxPropertyPath.TryGet(targetParent, targetPath[targetPath.Length - 1], out var value))
            {
                return;
            }
            try
            {
                updating = true;
                if (description.Converter != null)
                {
                    var sourceType = source.TryGetValue(out var current) && current != null ? current.GetType() : typeof(object);
                    value = description.Converter.ConvertBack(value, sourceType, description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                if (!source.TrySetValue(value))
                {
                    MvxLogHost.Default.LogWarning("Binding could not set source {Source} from {Target}.{Property}", description.SourcePath, target.GetType().Name, description.TargetName);
                }
            }
            catch (Exception exception)
            {
                MvxLogHost.Default.LogError(exception, "Binding of {Source} from {Target}.{Property} failed", description.SourcePath, target.GetType().Name, description.TargetName);
            }
            finally
            {
                updating = false;
            }
        }

        private object TargetParent()
        {
            var parent = target;
            for (var i = 0; i < targetPath.Length - 1 && parent != null; i++)
            {
                MvxPropertyPath.TryGet(parent, targetPath[i], out parent);
            }
            return parent;
        }

        /// <summary>
        /// The target reports its own changes through INotifyPropertyChanged or an EventHandler event
        /// named after the property ("TextChanged" for Text).
        /// </summary>
        private IDisposable SubscribeToTarget()
        {
            var name = targetPath[targetPath.Length - 1];
            var parent = TargetParent();
            if (parent is INotifyPropertyChanged notifying)
            {
                return notifying.WeakSubscribe(name, OnTargetPropertyChanged);
            }
            var changedEvent = parent?.GetType().GetEvent(name + "Changed", BindingFlags.Public | BindingFlags.Instance);
            if (changedEvent != null && changedEvent.EventHandlerType == typeof(EventHandler))
            {
                EventHandler handler = (sender, e) => TargetChanged();
                changedEvent.AddEventHandler(parent, handler);
                return new MvxEventHandlerRemover(() => changedEvent.RemoveEventHandler(parent, handler));
            }
            MvxLogHost.Default.LogWarning("Binding target {Target}.{Property} reports no changes; the binding only goes to the target", target.GetType().Name, description.TargetName);
            return null;
        }

        private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            TargetChanged();
        }

        public void Dispose()
        {
            targetSubscription?.Dispose();
            targetSubscription = null;
            source.Dispose();
            dataContext = null;
        }

        private sealed class MvxEventHandlerRemover : IDisposable
        {
            private Action remove;

            public MvxEventHandlerRemover(Action remove)
            {
                this.remove = remove;
            }

            public void Dispose()
            {
                remove?.Invoke();
                remove = null;
            }
        }
    }
}
