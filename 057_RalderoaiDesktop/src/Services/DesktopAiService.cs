/*
 * Sends chat and session-completion requests to the AI server through one shared HttpClient whose
 * handler adds the current user's bearer token to each outgoing request. The client is built
 * lazily on first use, so the constructor does no network setup. The token delegate is read on
 * every request rather than once, so a token that changes after construction is picked up. Both
 * public calls hand the shared client to a new AiHttpService and return its task.
 */
using Raldero.ai.core.Exceptions;
using Raldero.ai.core.Interfaces;
using Raldero.ai.core.Models;
using Raldero.ai.core.Services;

using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Raldero.ai.Desktop.Services;

/// <summary>
/// Client-Service für den Priletra.ai-Server, der den Bearer-Token des aktuell angemeldeten Benutzers sendet.
/// </summary>
public sealed class DesktopAiService : IAiService, IDisposable
{
    /// <summary>
    /// Lazy, so the client, its handler chain and its base address are created only on the first
    /// call; Dispose checks IsValueCreated to avoid building a client just to dispose it.
    /// </summary>
    private readonly Lazy<HttpClient> _httpClient;

    /// <summary>
    /// Initialisiert den KI-Service mit einem aktuellen Zugriffstoken-Provider.
    /// </summary>
    /// <param name="getAccessToken">Liefert den aktuellen Access-Token des AuthenticationService.</param>
    public DesktopAiService(Func<string?> getAccessToken)
    {
        ArgumentNullException.ThrowIfNull(getAccessToken);

        _httpClient = new Lazy<HttpClient>(() => CreateClient(getAccessToken));
    }

    /// <inheritdoc />
    public Task<AiChatTextResponse> CompleteChatAsync(AiChatRequest request, CancellationToken cancellationToken = default)
    {
        return new AiHttpService(_httpClient.Value).CompleteChatAsync(request, cancellationToken);
    }

    /// <inheritdoc />
    public Task CompleteSessionAsync(AiSessionCompletionRequest request, CancellationToken cancellationToken = default)
    {
        return new AiHttpService(_httpClient.Value).CompleteSessionAsync(request, cancellationToken);
    }

    private static HttpClient CreateClient(Func<string?> getAccessToken)
    {
        // The token handler runs first and then passes the request to the proxy handler, which is
        // set as its inner handler.
        var handler = new CurrentUserTokenHandler(getAccessToken)
        {
            InnerHandler = new Raldero.connect.core.WebProxyHandler()
        };

        // The trailing slash makes relative request paths resolve under the server path; without
        // it, a base ending in a segment such as api would resolve chat beside api, not beneath
        // it. The three-minute timeout covers each whole request.
        return new HttpClient(handler)
        {
            BaseAddress = new Uri(Raldero.connect.core.ServiceUrlManager.AiServerUrl + "/"),
            Timeout = TimeSpan.FromMinutes(3)
        };
    }

    /// <inheritdoc />
    public void Dispose()
    {
        if (_httpClient.IsValueCreated)
        {
            _httpClient.Value.Dispose();
        }
    }

    /// <summary>
    /// Ergänzt jede Anfrage zur Laufzeit um den gültigen Zugriffstoken des angemeldeten Benutzers.
    /// </summary>
    private sealed class CurrentUserTokenHandler : DelegatingHandler
    {
        private readonly Func<string?> _getAccessToken;

        public CurrentUserTokenHandler(Func<string?> getAccessToken)
        {
            _getAccessToken = getAccessToken;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = _getAccessToken();
            // A null, empty or whitespace token fails before any network traffic with an
            // AiServiceException coded AiNotAuthenticated, which reaches whoever awaited
            // CompleteChatAsync or CompleteSessionAsync.
            if (string.IsNullOrWhiteSpace(token))
            {
                throw new AiServiceException(
                    "AiNotAuthenticated",
                    "Für den KI-Assistenten ist eine aktive Priletra.life-Anmeldung erforderlich.");
            }

            // Assigning the header replaces any Authorization value already set on the request.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return base.SendAsync(request, cancellationToken);
        }
    }
}
