using System.Collections.Generic;

namespace Priletra.clip.Common;

/// <summary>
/// Sequence helper the controllers call (written from MainController.OpenPaths and FilePageViewModel's drop).
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// The items that are a T; every other item is disposed (e.g. generated processors that are no document processors).
    /// </summary>
    public static IEnumerable<T> OfTypeDispose<T>(this IEnumerable<object> source)
    {
        foreach (var item in source)
        {
            if (item is T t)
                yield return t;
            else
                (item as IDisposable)?.Dispose();
        }
    }
}
