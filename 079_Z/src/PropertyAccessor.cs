/*
 * Declares an untyped member accessor whose GetValue and SetValue overloads take an optional
 * target object and optional extra parameter values. It also carries column metadata such as
 * ordinal, nullability, key and geography flags. IMemberAccessor narrows each GetValue to return
 * T0.
 */
using System;
using System.Collections.Generic;

internal interface PropertyAccessor
{
    bool IsNullable { get; set; }
    int Ordinal { get; set; }
    bool IsKey { get; }
    bool IsGeography { get; set; }

    Type GetMemberType(object obj);

    object GetValue();
    object GetValue(IEnumerable<object> parameterValues);
    object GetValue(params object[] parameterValues);
    object GetValue(object obj);
    object GetValue(object obj, IEnumerable<object> parameterValues);
    object GetValue(object obj, params object[] parameterValues);

    void SetValue(object value);
    void SetValue(object value, IEnumerable<object> parameterValues);
    void SetValue(object value, params object[] parameterValues);
    void SetValue(object obj, object value);
    void SetValue(object obj, object value, IEnumerable<object> parameterValues);
    void SetValue(object obj, object value, params object[] parameterValues);
}

/// <summary>
/// The out modifier makes this covariant, so an IMemberAccessor&lt;string&gt; can be used where an
/// IMemberAccessor&lt;object&gt; is expected.
/// </summary>
internal interface IMemberAccessor<out T0> : PropertyAccessor
{
    /// <summary>
    /// The new modifier hides the object-returning overloads, and calls made through a
    /// PropertyAccessor reference still bind to those base members.
    /// </summary>
    new T0 GetValue();
    new T0 GetValue(IEnumerable<object> parameterValues);
    new T0 GetValue(params object[] parameterValues);
    new T0 GetValue(object obj);
    new T0 GetValue(object obj, IEnumerable<object> parameterValues);
    new T0 GetValue(object obj, params object[] parameterValues);
}
