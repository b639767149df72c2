using System.Reflection;

namespace Priletra.life;

/// <summary>
/// Turns a view model into another of its class hierarchy (a derived editing or overview model, or
/// back into its base), as the invoice, position and booking view models do: a new instance of the
/// target type gets the state (the instance fields, without event handlers) of every class the two
/// share, so it shows the same record without being bound to the source's subscribers.
/// </summary>
public static class ViewModelConversion
{
    public static TTarget As<TTarget, TSource>(this TSource Source) where TTarget : class where TSource : class
        => Convert<TTarget>(Source, typeof(TSource));

    public static TBase AsBase<TDerived, TBase>(this TDerived Source) where TDerived : class, TBase where TBase : class
        => Convert<TBase>(Source, typeof(TDerived));

    private static TTarget Convert<TTarget>(object Source, Type SourceType) where TTarget : class
    {
        if (Source == null) return null;
        var Target = (TTarget)Activator.CreateInstance(typeof(TTarget), true);
        for (var t = SourceType; t != null && t != typeof(object); t = t.BaseType)
        {
            if (!t.IsAssignableFrom(typeof(TTarget))) continue;
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(Target, f.GetValue(Source));
            }
        }
        return Target;
    }
}
