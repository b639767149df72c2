using System.Reflection;

namespace Raldero.Infrastructure.Extensions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Copies the value of every readable and writable property of Source (of the type T) to
        /// Target; Filter, where given, chooses the properties that are copied.
        /// </summary>
        public static void CopyProperties<T>(this T Source, T Target, Func<PropertyInfo, bool> Filter = null, BindingFlags Flags = BindingFlags.Public | BindingFlags.Instance)
        {
            foreach (var Property in typeof(T).GetProperties(Flags))
            {
                if (!Property.CanRead || !Property.CanWrite || Property.GetIndexParameters().Length > 0 || Property.SetMethod is null)
                    continue;
                if (Filter is not null && !Filter(Property))
                    continue;
                Property.SetValue(Target, Property.GetValue(Source));
            }
        }

        public static void CopyProperties<T>(this T Source, T Target, BindingFlags Flags) => CopyProperties(Source, Target, null, Flags);

        /// <summary>
        /// A new TTarget holding Source's values of the TSource properties; a null value does not
        /// overwrite what TTarget's constructor set.
        /// </summary>
        public static TTarget As<TTarget, TSource>(this TSource Source) where TTarget : TSource, new()
        {
            var target = new TTarget();
            CopyProperties(Source, (TSource)target, p => p.GetValue(Source) is not null);
            return target;
        }

        /// <summary>
        /// Runs Function with Resource and disposes Resource afterwards (a using block as an
        /// expression), returning Function's result.
        /// </summary>
        public static TResult Use<T, TResult>(this T Resource, Func<T, TResult> Function) where T : IDisposable
        {
            using (Resource)
            {
                return Function(Resource);
            }
        }
    }
}
