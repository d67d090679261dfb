// Stands in for the attributes of ObjCRuntime in Apple's platform assembly that generated
// bindings carry (BindingImpl, BlockProxy, DelegateProxy, UserDelegateType, DesignatedInitializer,
// Native, Preserve ...). They only mark code; the dispatcher reads BindingImpl.
using System;

namespace ObjCRuntime
{
    [Flags]
    public enum BindingImplOptions
    {
        GeneratedCode = 1,
        Optimizable = 2,
    }

    [AttributeUsage (AttributeTargets.All, AllowMultiple = true)]
    public sealed class BindingImplAttribute : Attribute
    {
        public BindingImplAttribute (BindingImplOptions options)
        {
            Options = options;
        }

        public BindingImplOptions Options { get; }
    }

    [AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class BlockProxyAttribute : Attribute
    {
        public BlockProxyAttribute (Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
    }

    [AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DelegateProxyAttribute : Attribute
    {
        public DelegateProxyAttribute (Type delegateType)
        {
            DelegateType = delegateType;
        }

        public Type DelegateType { get; set; }
    }

    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Delegate, AllowMultiple = false)]
    public sealed class UserDelegateTypeAttribute : Attribute
    {
        public UserDelegateTypeAttribute (Type userDelegateType)
        {
            UserDelegateType = userDelegateType;
        }

        public Type UserDelegateType { get; }
    }

    [AttributeUsage (AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class DesignatedInitializerAttribute : Attribute
    {
    }

    [AttributeUsage (AttributeTargets.Enum)]
    public sealed class NativeAttribute : Attribute
    {
        public NativeAttribute ()
        {
        }

        public NativeAttribute (string nativeName)
        {
            NativeName = nativeName;
        }

        public string NativeName { get; set; }

        public string ConvertToNative { get; set; }

        public string ConvertToManaged { get; set; }
    }

    [AttributeUsage (AttributeTargets.All, AllowMultiple = false)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }

    public enum ArgumentSemantic
    {
        None = -1,
        Assign = 0,
        Copy = 1,
        Retain = 2,
        Weak = 3,
        Strong = Retain,
        UnsafeUnretained = Assign,
    }
}

namespace ObjCRuntime
{
    /// <summary>Marks a parameter, property or return value that may be null (generated protocol members carry it).</summary>
    [AttributeUsage (AttributeTargets.All, AllowMultiple = false)]
    public sealed class NullAllowedAttribute : Attribute
    {
    }
}
