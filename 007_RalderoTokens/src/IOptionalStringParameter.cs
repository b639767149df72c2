namespace Raldero.Tokens
{
    // Marks a token whose parameters may be left out (the catalogue then shows no parameter list).
    public interface IOptionalStringParameter1<out TResult> { }
    public interface IOptionalStringParameter2<out TResult> { }
    public interface IOptionalStringParameter3<out TResult> { }
}
