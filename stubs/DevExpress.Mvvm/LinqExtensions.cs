// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.Native.LinqExtensions), not served here: the
// sequence helpers that the parts call.
using System;
using System.Collections.Generic;

namespace DevExpress.Mvvm.Native
{
    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source == null) return;
            foreach (var item in source)
                action(item);
        }

        public static string ConcatStringsWithDelimiter(this IEnumerable<string> source, string delimiter) =>
            string.Join(delimiter, source);

        public static System.Collections.ObjectModel.ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source) =>
            new(source);
    }
}

namespace DevExpress.Mvvm.Native
{
    public static class MayBe
    {
        public static TR Return<TI, TR>(this TI input, System.Func<TI, TR> evaluator, System.Func<TR> fallback) where TI : class =>
            input != null ? evaluator(input) : fallback != null ? fallback() : default;

        public static TI Do<TI>(this TI input, System.Action<TI> action) where TI : class
        {
            if (input != null) action(input);
            return input;
        }
    }
}
