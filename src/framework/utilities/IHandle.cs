/*
 * Untyped handle view with a HasValue flag, the value's runtime Type, and the value as object.
 */
namespace framework.utilities {
    using System;

    public interface IHandle {
        bool HasValue { get; }
        Type ValueType { get; }
        object Value { get; }

    }
}
