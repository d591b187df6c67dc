/*
 * Validators share a Message and an Object entry point. The generic base adds a typed overload,
 * which subclasses call after casting or converting the Object argument.
 */
using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public interface IFormValidator
{
    String Message { get; set; }

    /// <summary>
    /// 验证
    /// </summary>
    Task<Boolean> Validate(Object value);
}

public abstract class IFormValidator<TValue> : IFormValidator
{
    public virtual String Message { get; set; } = String.Empty;

    public abstract Task<Boolean> Validate(Object value);

    public abstract Task<Boolean> Validate(TValue value);
}
