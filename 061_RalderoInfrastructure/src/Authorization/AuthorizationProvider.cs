/*
 * Keeps one process-wide provider in a static field; each Initialize call replaces it, and
 * Instance is null before the first call.
 */
namespace Raldero.Infrastructure.Authorization
{
    public abstract class AuthorizationProvider
    {
        private static AuthorizationProvider _instance;

        public abstract bool CheckAccess(string operation);

        public abstract bool CheckAccess(object commandParameter);

        public static void Initialize<TProvider>() where TProvider : AuthorizationProvider, new()
        {
            _instance = new TProvider();
        }

        public static void Initialize<TProvider>(object[] parameters)
        {
            // Looks up a public constructor taking one object[] by reflection; if TProvider has
            // none, GetConstructor returns null and the call throws.
            _instance = (AuthorizationProvider)typeof(TProvider).GetConstructor(new[] { typeof(object[]) }).Invoke(new object[] { parameters });
        }

        public static AuthorizationProvider Instance
        {
            get { return _instance; }
        }
    }
}
