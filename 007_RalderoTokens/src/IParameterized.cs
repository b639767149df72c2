/*
 * Declares an untyped value accessor and generic variants that take one to three typed parameters,
 * so a caller can read a token's value with or without arguments.
 */
namespace Raldero.Tokens;

public interface IParameterized
{
    object GetValue();
}

public interface IParameterized<out TResult, in T1> : IParameterized
{
    TResult GetValue(T1 Param1);
}

public interface IParameterized<out TResult, in T1, in T2> : IParameterized
{
    TResult GetValue(T1 Param1, T2 Param2);
}

public interface IParameterized<out TResult, in T1, in T2, in T3> : IParameterized
{
    TResult GetValue(T1 Param1, T2 Param2, T3 Param3);
}
