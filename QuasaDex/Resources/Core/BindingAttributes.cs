using System;

namespace QuasaDex.Resources.Core
{
    /// <summary>
    /// Marks a parameter, property or return value that may be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class AllowNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the concrete class behind an interface-typed member.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class IndirectionAttribute : Attribute
    {
        public Type Class { get; set; }
    }

    /// <summary>
    /// Names the concrete class behind an interface-typed return value.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReturnIndirectionAttribute : Attribute
    {
        public Type Class { get; set; }
    }

    /// <summary>
    /// Names the element type of a list of interface-typed items.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class IndirectionListAttribute : Attribute
    {
        public Type Type { get; set; }
    }

    /// <summary>
    /// Names the element type of a returned list of interface-typed items.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReturnIndirectionListAttribute : Attribute
    {
        public Type Type { get; set; }
    }

    /// <summary>
    /// Describes a list of plain values and the name of one item.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class VariableListAttribute : Attribute
    {
        public Type Type { get; set; }

        public string ItemName { get; set; }
    }
}
