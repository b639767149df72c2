namespace Raldero.Infrastructure.Core
{
    // Written from its callers (the period values of the editors read the active contexts through
    // it; Priletra.life sets Provider at start-up): no part holds this type, the callers name this
    // namespace.

    /// <summary>
    /// Static access to the application's services for code that cannot take them injected.
    /// </summary>
    public static class AppServices
    {
        /// <summary>
        /// Null until the application sets it at start-up.
        /// </summary>
        public static IServiceProvider Provider { get; set; }

        public static T GetService<T>() => (T)Provider.GetService(typeof(T));
    }
}
