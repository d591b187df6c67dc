using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public interface IFormValidator
{
    String Message { get; set; }

    Task<Boolean> Validate(Object value);
}

/// <summary>
/// Abstract base despite the interface-style name; subclasses supply both the untyped and typed
/// Validate.
/// </summary>
public abstract class IFormValidator<TValue> : IFormValidator
{
    public virtual String Message { get; set; } = String.Empty;

    public abstract Task<Boolean> Validate(Object value);

    public abstract Task<Boolean> Validate(TValue value);
}
