// Raldero.ai.core service types that no part holds, written from their callers in 057
// (DesktopAiService, AiRequestViewModel).
using System.Net.Http;
using System.Net.Http.Json;
using Raldero.ai.core.Models;

namespace Raldero.ai.core.Exceptions
{
    /// <summary>
    /// Carries a machine-readable Code beside the message; AiHttpService builds it from the HTTP
    /// status, so a 404 answer gives the code AiServerError404.
    /// </summary>
    public class AiServiceException : Exception
    {
        public AiServiceException(string code, string message) : base(message)
        {
            Code = code;
        }

        public string Code { get; }
    }
}

namespace Raldero.ai.core.Interfaces
{
    public interface IAiService
    {
        Task<AiChatTextResponse> CompleteChatAsync(AiChatRequest request, CancellationToken cancellationToken = default);
        Task CompleteSessionAsync(AiSessionCompletionRequest request, CancellationToken cancellationToken = default);
    }
}

namespace Raldero.ai.core.Managers
{
    using Raldero.ai.core.Interfaces;

    /// <summary>
    /// Instance starts as null, so the host has to assign it before any dialog calls a method on
    /// it.
    /// </summary>
    public static class AiManager
    {
        /// <summary>
        /// The service the dialogs use; the host program sets it after login.
        /// </summary>
        public static IAiService Instance { get; set; } = null!;
    }
}

namespace Raldero.ai.core.Services
{
    using Raldero.ai.core.Exceptions;
    using Raldero.ai.core.Interfaces;

    /// <summary>
    /// JSON over HTTP to the AI server, on a client whose base address and handlers the caller set.
    /// </summary>
    public sealed class AiHttpService(HttpClient httpClient) : IAiService
    {
        public async Task<AiChatTextResponse> CompleteChatAsync(AiChatRequest request, CancellationToken cancellationToken = default)
        {
            // The using disposes the response after the body has been read or the exception has
            // been thrown.
            using var response = await httpClient.PostAsJsonAsync("chat/complete", request, cancellationToken);
            // The status is checked before reading, so an error body is never parsed as an
            // AiChatTextResponse.
            await EnsureSuccessAsync(response, cancellationToken);
            return (await response.Content.ReadFromJsonAsync<AiChatTextResponse>(cancellationToken))!;
        }

        public async Task CompleteSessionAsync(AiSessionCompletionRequest request, CancellationToken cancellationToken = default)
        {
            // Only the status counts here; a success body is not read.
            using var response = await httpClient.PostAsJsonAsync("session/complete", request, cancellationToken);
            await EnsureSuccessAsync(response, cancellationToken);
        }

        private static async Task EnsureSuccessAsync(HttpResponseMessage response, CancellationToken cancellationToken)
        {
            if (response.IsSuccessStatusCode)
                return;

            // A non-blank error body becomes the message; otherwise the reason phrase is used,
            // then the status name. For example, a 500 with an empty body and no reason phrase
            // gives InternalServerError with the code AiServerError500.
            var text = await response.Content.ReadAsStringAsync(cancellationToken);
            throw new AiServiceException("AiServerError" + (int)response.StatusCode,
                string.IsNullOrWhiteSpace(text) ? response.ReasonPhrase ?? response.StatusCode.ToString() : text);
        }
    }
}
