// Written from the callers in Content/Au and Content/Personen (no part holds these helpers).
namespace Priletra.life
{
    public static class PipeExtensions
    {
        /// <summary>
        /// Hands the value to the function and returns its result, so a chain can go on with it.
        /// </summary>
        public static TResult Pipe<T, TResult>(this T value, Func<T, TResult> func) => func(value);

        /// <summary>
        /// Runs the action on the value and returns the value, so an initializer can go on with it.
        /// </summary>
        public static T Apply<T>(this T value, Action<T> action)
        {
            action(value);
            return value;
        }

        /// <summary>
        /// Selects the values and leaves out the nulls; the result is typed without the nullable.
        /// </summary>
        public static IEnumerable<TResult> SelectNotNullTyped<T, TResult>(this IEnumerable<T> source, Func<T, TResult?> selector) where TResult : struct
            => source.Select(selector).Where(x => x.HasValue).Select(x => x!.Value);

        public static IEnumerable<TResult> SelectNotNullTyped<T, TResult>(this IEnumerable<T> source, Func<T, TResult?> selector) where TResult : class
            => source.Select(selector).Where(x => x != null).Select(x => x!);
    }
}
