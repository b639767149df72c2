/*
 * Keeps designer sessions in the process-wide MemoryCache under a prefixed key with a sliding
 * expiration. Registration gives five minutes of idle time. SetSessionExpiration replaces that
 * with a caller-supplied grace period, after the same owner check that GetSession applies. A
 * session is disposed only when its cache entry expires.
 */
using evrilix.Reporting.AdhocDesign.Converter;
using System;
using System.Runtime.Caching;
using System.Security.Principal;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;

[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public class MemoryCacheBasedDesignerSessionManager : IAdhocDesignerSessionManager
{
	private string GetKeyFor(string sessionId)
	{
		return "cmbtadhocsession_" + sessionId;
	}

	public void RegisterSession(IAdhocDesignerSession session)
	{
		MemoryCache.Default.Add(GetKeyFor(session.SessionId), session, GetCachePolicy(TimeSpan.FromMinutes(5)));
	}

	private CacheItemPolicy GetCachePolicy(TimeSpan slidingExpiration)
	{
		// NotRemovable keeps memory pressure from evicting sessions, so they leave the cache only
		// by expiring or being replaced.
		return new CacheItemPolicy
		{
			SlidingExpiration = slidingExpiration,
			Priority = CacheItemPriority.NotRemovable,
			RemovedCallback = (CacheEntryRemovedArguments args) =>
			{
				// Only expiry disposes the session. The Set call in SetSessionExpiration swaps the
				// entry with a reason other than expiry, so the same live session keeps working
				// under the new policy.
				if (args.RemovedReason == CacheEntryRemovedReason.Expired)
				{
					(args.CacheItem.Value as IDisposable)?.Dispose();
				}
			}
		};
	}

	public void SetSessionExpiration(string sessionId, IPrincipal userContext, TimeSpan gracePeriod)
	{
		var key = GetKeyFor(sessionId);
		var item = MemoryCache.Default.GetCacheItem(key);
		// An unknown or already expired session id is ignored silently.
		if (item == null)
		{
			return;
		}
		var session = item.Value as IAdhocDesignerSession;
		if (!session.CheckAccessFor(userContext))
		{
			throw new Exception("Access denied");
		}

		MemoryCache.Default.Set(item, GetCachePolicy(gracePeriod));
	}


	public IAdhocDesignerSession GetSession(string sessionId, IPrincipal userContext)
	{
		// A successful Get also restarts the sliding expiration window.
		IAdhocDesignerSession session = MemoryCache.Default.Get(GetKeyFor(sessionId)) as IAdhocDesignerSession;
		if (session == null)
		{
			return null;
		}

		if (!session.CheckAccessFor(userContext))
		{
			throw new Exception("Access denied");
		}

		return session;
	}
}
