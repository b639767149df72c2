using System;
using System.Security.Principal;

namespace evrilix.Reporting.AdhocDesign.SessionHandling
{
    /// <summary>
    /// Defines the interface for an AdhocDesigner session manager.
    /// The session manager is responsible for cleaning up invalidated sessions.
    /// </summary>
    public interface IAdhocDesignerSessionManager
    {
        /// <summary>
        /// Registers the session.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <remarks>
        /// The implementation must ensure (e.g. using a concurrent dictionary) 
        /// that registration and retrieval of sessions are thread-safe
        /// to enable concurrency of AdhocDesigner instances.
        /// </remarks>
        void RegisterSession(IAdhocDesignerSession session);

        /// <summary>
        /// Gets the session by the identifier.
        /// </summary>
        /// <param name="userContext">The user context (owner).</param>
        /// <param name="sessionId">The identifier of the session.</param>
        IAdhocDesignerSession GetSession(string sessionId, IPrincipal userContext);

        /// <summary>
        /// Sets the session expiration to a grace period.
        /// </summary>
        /// <param name="sessionId">The session identifier.</param>
        /// <param name="userContext">The user context (owner).</param>
        /// <param name="gracePeriod">The grace period.</param>
        void SetSessionExpiration(string sessionId, IPrincipal userContext, TimeSpan gracePeriod);
    }
}
