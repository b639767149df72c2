using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel;

/// <inheritdoc />
public abstract class PrimitiveTokenBase : TokenBase
{
    /// <summary>
    /// The type of the stored property.
    /// </summary>
    [DontShowInReport]
    public abstract Type PropertyType { get; }

    /// <summary>
    /// Returns the stored property value.
    /// </summary>
    /// <returns></returns>
    public abstract object? GetPropertyValue();

    /// <inheritdoc />
    [DontShowInReport]
    public override bool IsRootToken => false;

    /// <summary>
    /// Returns the value represented by this token.
    /// Base implementation falls back to GetPropertyValue().
    /// </summary>
    public virtual object? GetValue() => GetPropertyValue();

    /// <summary>
    /// Creates a new instance of this class (for inherited classes).
    /// </summary>
    protected PrimitiveTokenBase()
    {
    }

    /// <summary>
    /// Creates a new instance of this class (for inherited classes).
    /// </summary>
    /// <param name="Tokenizer"></param>
    protected PrimitiveTokenBase(Tokenizer Tokenizer) : base(Tokenizer)
    {
    }
}
