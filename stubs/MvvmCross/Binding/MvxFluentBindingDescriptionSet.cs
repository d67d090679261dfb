// Stands in for MvvmCross's fluent binding API: CreateBindingSet, Bind(target).For(...).To(...), modes,
// WithConversion and Apply. A description can also start the next one with .Bind(target), and Apply on a
// description applies every description of its set that is not applied yet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Base;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxFluentBindingDescriptionSet<TSource> : IMvxApplicable
    {
        MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class;
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : MvxApplicable, IMvxFluentBindingDescriptionSet<TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget bindingContextOwner;
        private readonly List<MvxBaseFluentBindingDescription> descriptions = new List<MvxBaseFluentBindingDescription>();

        public MvxFluentBindingDescriptionSet(TOwningTarget bindingContextOwner)
        {
            this.bindingContextOwner = bindingContextOwner ?? throw new ArgumentNullException(nameof(bindingContextOwner));
        }

        /// <summary>
        /// Binds a property of the owner itself.
        /// </summary>
        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
        {
            return Bind(bindingContextOwner);
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(this, bindingContextOwner, childTarget);
            descriptions.Add(description);
            return description;
        }

        public override void Apply()
        {
            foreach (var description in descriptions.ToList())
            {
                description.ApplyOnce();
            }
        }
    }

    public abstract class MvxBaseFluentBindingDescription : MvxApplicable
    {
        private readonly IMvxApplicable set;
        private readonly IMvxBindingContextOwner bindingContextOwner;
        private bool applied;

        protected MvxBaseFluentBindingDescription(IMvxApplicable set, IMvxBindingContextOwner bindingContextOwner, object target)
        {
            this.set = set;
            this.bindingContextOwner = bindingContextOwner;
            Target = target ?? throw new ArgumentNullException(nameof(target));
        }

        protected object Target { get; }

        protected MvxBindingDescription Description { get; } = new MvxBindingDescription();

        /// <summary>
        /// Applies the whole set this description belongs to.
        /// </summary>
        public override void Apply()
        {
            set.Apply();
        }

        internal void ApplyOnce()
        {
            if (applied)
            {
                return;
            }
            applied = true;
            // A description without For throws here. MvvmCross instead falls back to the default
            // binding property registered for the target's type.
            if (string.IsNullOrEmpty(Description.TargetName))
            {
                throw new InvalidOperationException($"A binding on {Target.GetType().Name} has no target property (call For).");
            }
            bindingContextOwner.BindingContext ??= new MvxBindingContext(bindingContextOwner.DataContext);
            bindingContextOwner.BindingContext.RegisterBinding(Target, new MvxPropertyBinding(Target, Description));
        }
    }

    public abstract class MvxBaseFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription where TTarget : class
    {
        protected MvxBaseFluentBindingDescription(IMvxApplicable set, IMvxBindingContextOwner bindingContextOwner, TTarget target)
            : base(set, bindingContextOwner, target)
        {
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        private readonly IMvxFluentBindingDescriptionSet<TSource> set;

        public MvxFluentBindingDescription(IMvxFluentBindingDescriptionSet<TSource> set, IMvxBindingContextOwner bindingContextOwner, TTarget target)
            : base(set, bindingContextOwner, target)
        {
            this.set = set;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            Description.TargetName = targetPropertyName;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            Description.TargetName = MvxPropertyPath.FromExpression(targetPropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            Description.SourcePath = sourcePropertyPath;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            Description.SourcePath = MvxPropertyPath.FromExpression(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            Description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);

        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);

        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            Description.Converter = converter;
            Description.ConverterParameter = converterParameter;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallbackValue)
        {
            Description.FallbackValue = fallbackValue;
            return this;
        }

        /// <summary>
        /// Starts the next binding of the same set.
        /// </summary>
        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget) where TChildTarget : class
        {
            return set.Bind(childTarget);
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget bindingContextOwner)
            where TTarget : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TTarget, TSource>(bindingContextOwner);
        }

        public static void ClearBindings(this IMvxBindingContextOwner bindingContextOwner, object target)
        {
            bindingContextOwner.BindingContext?.ClearBindings(target);
        }

        public static void ClearAllBindings(this IMvxBindingContextOwner bindingContextOwner)
        {
            bindingContextOwner.BindingContext?.ClearAllBindings();
        }
    }
}
