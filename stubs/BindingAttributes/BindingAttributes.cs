// Stands in for the binding generator's attribute assembly: the attributes its input files carry
// that Microsoft.macOS lacks (BaseType, Abstract, Static, DisableDefaultCtor). They only mark the
// definitions the generator reads.
using System;

[AttributeUsage (AttributeTargets.Interface)]
public sealed class BaseTypeAttribute : Attribute
{
    public BaseTypeAttribute (Type type)
    {
        BaseType = type;
    }

    public Type BaseType { get; set; }

    public string Name { get; set; }
}

[AttributeUsage (AttributeTargets.Method | AttributeTargets.Property)]
public sealed class AbstractAttribute : Attribute
{
}

[AttributeUsage (AttributeTargets.Method | AttributeTargets.Property)]
public sealed class StaticAttribute : Attribute
{
}

[AttributeUsage (AttributeTargets.Interface)]
public sealed class DisableDefaultCtorAttribute : Attribute
{
}
