/*
 * A FrameworkElement that only holds constraint settings as dependency properties, so they can be
 * declared and bound in XAML. The settings are exclusive and inclusive lower and upper bounds, a
 * nullability flag and a type to validate against. It contains no checking logic itself.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Markup;

namespace Raldero.Components.Editors;

public class ValueConstraint : FrameworkElement
{
    /// <summary>
    /// These properties are typed dynamic over object-typed dependency properties, so any value can
    /// be stored and reads return it unconverted; operations on the result bind at run time.
    /// </summary>
    public dynamic MinExclusive
    {
        get => GetValue(MinExclusiveProperty);
        set => SetValue(MinExclusiveProperty, value);
    }

    public dynamic MinInclusive
    {
        get => GetValue(MinInclusiveProperty);
        set => SetValue(MinInclusiveProperty, value);
    }

    public dynamic MaxExclusive
    {
        get => GetValue(MaxExclusiveProperty);
        set => SetValue(MaxExclusiveProperty, value);
    }

    public dynamic MaxInclusive
    {
        get => GetValue(MaxInclusiveProperty);
        set => SetValue(MaxInclusiveProperty, value);
    }

    /// <summary>
    /// Null by default, so an unset flag can be told apart from false.
    /// </summary>
    public bool? Nullable
    {
        get => (bool?)GetValue(NullableProperty);
        set => SetValue(NullableProperty, value);
    }

    public object ValidateAsType
    {
        get => GetValue(ValidateAsTypeProperty);
        set => SetValue(ValidateAsTypeProperty, value);
    }

    /// <summary>
    /// Every bound defaults to null, which separates an unset bound from a set one, and no type or
    /// range is enforced on assignment.
    /// </summary>
    public static readonly DependencyProperty MinExclusiveProperty = DependencyProperty.Register(
        nameof(MinExclusive), typeof(object),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty MinInclusiveProperty = DependencyProperty.Register(
        nameof(MinInclusive), typeof(object),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty MaxExclusiveProperty = DependencyProperty.Register(
        nameof(MaxExclusive), typeof(object),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty MaxInclusiveProperty = DependencyProperty.Register(
        nameof(MaxInclusive), typeof(object),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty NullableProperty = DependencyProperty.Register(
        nameof(Nullable), typeof(bool?),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));

    public static readonly DependencyProperty ValidateAsTypeProperty = DependencyProperty.Register(
        nameof(ValidateAsType), typeof(object),
        typeof(ValueConstraint), new FrameworkPropertyMetadata(null));
}
