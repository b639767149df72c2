using Grpc.Core;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Priletra.Service.Model;
using static Priletra.Service.Model.AppService;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace Priletra.WindowsService.Communication.Services;

/// <summary>
/// Application service.
/// </summary>
/// <param name="logger">The logger <see cref="ILogger<AppService>"/>.</param>
internal class AppService(ILogger<AppService> logger) : AppServiceBase
{
  private readonly ILogger<AppService> _logger = logger;

  private static readonly ConcurrentDictionary<
    IServerStreamWriter<CommandResponse>,
    (RequestOrigin Origin, IAsyncStreamReader<SubscribeRequest> RequestStream)
  > ClientList = [];

  private static readonly IMemoryCache _tokenCache =
    new MemoryCache(new MemoryCacheOptions());

  private static readonly HashSet<string> _tokenKeys = [];

  /// <summary>
  /// Registers a new token.
  /// </summary>
  /// <param name="request">The request <see cref="TokenInfoRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="RegisterTokenResponse"/>.</returns>
  public override async Task<RegisterTokenResponse> RegisterToken(
    TokenInfoRequest request, ServerCallContext context)
  {
    _logger.LogInformation("Request to register token process from " + request.Origin.Name + ".");

    var newId = RegisterToken(request.Token, request.Origin);
    await ProvideCommand(request.Origin, new Receiver
    {
      Type = ReceiverTypes.All
    }, new Command
    {
      Id = Commands.TokenListRefresh
    });

    return await Task.FromResult(new RegisterTokenResponse()
    {
      Success = true,
      TokenId = newId
    });
  }

  /// <summary>
  /// Unregisters an existing token.
  /// </summary>
  /// <param name="request">The request <see cref="TokenInfoRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="RegisterTokenResponse"/>.</returns>
  public override async Task<RegisterTokenResponse> UnregisterToken(
      TokenInfoRequest request, ServerCallContext context)
  {
    _logger.LogInformation("Request to unregister token process from " + request.Origin.Name + ".");

    UnregisterToken(request.Token, request.Origin);
    await ProvideCommand(request.Origin, new Receiver
    {
      Type = ReceiverTypes.All
    }, new Command
    {
      Id = Commands.TokenListRefresh
    });

    return await Task.FromResult(new RegisterTokenResponse()
    {
      Success = true,
      TokenId = request.Token.Id
    });
  }

  /// <summary>
  /// Updates an existing token.
  /// </summary>
  /// <param name="request">The request <see cref="TokenInfoRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="RegisterTokenResponse"/>.</returns>
  public override async Task<RegisterTokenResponse> UpdateToken(
    TokenInfoRequest request, ServerCallContext context)
  {
    _logger.LogInformation("Request to update token process from " + request.Origin.Name + ".");

    UpdateToken(request.Token, request.Origin);
    await ProvideCommand(request.Origin, new Receiver
    {
      Type = ReceiverTypes.All
    }, new Command
    {
      Id = Commands.TokenRefresh,
      CommandParameter = request.Token.Id
    });

    return await Task.FromResult(new RegisterTokenResponse()
    {
      Success = request.Token.HasId,
      TokenId = request.Token.Id
    });
  }

  /// <summary>
  /// Requests an existing token.
  /// </summary>
  /// <param name="request">The request <see cref="TokenRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="TokenResponse"/>.</returns>
  public override Task<TokenResponse> RequestToken(TokenRequest request, ServerCallContext context)
  {
    _logger.LogInformation("Request token from " + request.Origin.Name + ".");

    var result = TokenCacheGetItem(request.TokenId);

    return Task.FromResult(new TokenResponse()
    {
      Success = result != null,
      Token = result,
    });
  }

  /// <summary>
  /// Request an existing token list.
  /// </summary>
  /// <param name="request">The request <see cref="TokenListRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="TokenListResponse"/>.</returns>
  public override Task<TokenListResponse> RequestTokens(
      TokenListRequest request, ServerCallContext context)
  {
    _logger.LogInformation("Request to register token process from " + request.Origin.Name + ".");

    var tokenList = GetTokenList(
      request.WindowsUserSID,
      request.IncludeOwn ? null : request.Origin);

    var response = new TokenListResponse()
    {
      Success = true,
    };

    response.Tokens.AddRange(tokenList);

    return Task.FromResult(response);
  }

  /// <summary>
  /// Request a command.
  /// </summary>
  /// <param name="request">The request <see cref="CommandRequest"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="CommandResponse"/>.</returns>
  public override async Task<CommandResponse> RequestCommand(
      CommandRequest request, ServerCallContext context)
  {
    _logger.LogInformation($"Request command from " + request.Origin.Name + ".");

    // Success tells the sender whether a subscriber was given the command (Priletra.text falls back to the
    // clipboard when the window's process is none).
    var result = new CommandResponse()
    {
      Success = await ProvideCommand(request, request.Command),
      Command = request.Command
    };

    return await Task.FromResult(result);
  }

  /// <summary>
  /// Subscribe to the command subscription.
  /// </summary>
  /// <param name="requestStream">The request <see cref="SubscribeRequest"/>.</param>
  /// <param name="responseStream">The response <see cref="CommandResponse"/>.</param>
  /// <param name="context">The context <see cref="ServerCallContext"/>.</param>
  /// <returns>The response <see cref="Task"/>.</returns>
  public override async Task Subscribe(
    IAsyncStreamReader<SubscribeRequest> requestStream,
    IServerStreamWriter<CommandResponse> responseStream,
    ServerCallContext context)
  {
    _logger.LogDebug($"Request to subscribe for {context.Host}.");
    await requestStream.MoveNext(CancellationToken.None);
    var request = requestStream.Current;
    var response = new CommandResponse()
    {
      Command = new Command
      {
        Id = Commands.Hello,
      },
      Success = SubscribeClient(request, requestStream, responseStream),
    };

    await responseStream.WriteAsync(response);

    try
    {
      while (await requestStream.MoveNext())
      {
        var message = requestStream.Current;

        // Not doing anything with received messages here.

        _logger.LogWarning($"Message from client {message.Origin.Name}; Process Id: {message.Origin.ProcessId}");
      }
    }
    finally
    {
      UnsubscribeClient(responseStream);
      _logger.LogInformation($"Unsubscribe client {request.Origin.Name}; Process Id: {request.Origin.ProcessId}");
    }

    _logger.LogDebug($"Stream for {context.Host} stopped.");
  }

  #region private methods

  /// <summary>
  /// Provide a new command to the corresponding clients.
  /// </summary>
  /// <param name="origin">The origin <see cref="RequestOrigin"/>.</param>
  /// <param name="receiver">The receiver <see cref="Receiver"/>.</param>
  /// <param name="command">The command <see cref="Command"/>.</param>
  /// <returns>True when at least one client was given the command.</returns>
  private async Task<bool> ProvideCommand(RequestOrigin origin, Receiver receiver, Command command)
  {
    var provided = false;
    var response = new CommandResponse()
    {
      Command = command,
      Success = true,
    };

    _logger.LogInformation($"Provide command {command.Id} to {receiver.Type}.");
    foreach (var client in ClientList.ToArray().AsParallel())
    {
      if (client.Value.Origin.Equals(origin))
      {
        continue;
      }

      bool provide;
      switch (receiver.Type)
      {
        case ReceiverTypes.CustomReceiver:
          provide = (!receiver.HasName ||
            Regex.IsMatch(client.Value.Origin.Name, receiver.Name)) &&
            (!receiver.HasVersion ||
            Regex.IsMatch(client.Value.Origin.Version, receiver.Version));
          break;
        case ReceiverTypes.All:
          provide = true;
          break;
        case ReceiverTypes.PriletraLife:
          provide = client.Value.Origin.Name == "Priletra.life";
          break;
        case ReceiverTypes.PriletraNoneLife:
          provide = client.Value.Origin.Name != "Priletra.life";
          break;
        case ReceiverTypes.PriletraText:
          provide = client.Value.Origin.Name == "Priletra.text";
          break;
        case ReceiverTypes.PriletraClip:
          provide = client.Value.Origin.Name == "Priletra.clip";
          break;
        case ReceiverTypes.PriletraDrive:
          provide = client.Value.Origin.Name == "Priletra.drive";
          break;
        case ReceiverTypes.PriletraShell:
          provide = client.Value.Origin.Name == "Priletra.shell";
          break;
        case ReceiverTypes.OutlookSync:
          provide = client.Value.Origin.Name == "Priletra.OutlookSync.client";
          break;
        case ReceiverTypes.UpdateClient:
          provide = client.Value.Origin.Name == "Priletra.update.client";
          break;
        case ReceiverTypes.ProcessId:
          provide = receiver.ProcessId == client.Value.Origin.ProcessId;
          break;
        default:
          _logger.LogError($"Provided Command: ReceiverType {receiver.Type} IS NOT IMPLEMENTED.");
          continue;
      }

      if (!provide)
      {
        continue;
      }

      _logger.LogWarning(
        $"Provide command to {client.Value.Origin.Name} {client.Value.Origin.Version}");
      try
      {
        await client.Key.WriteAsync(response);
        provided = true;
      }
      catch (Exception e)
      {
        _logger.LogError(e,
          $"Error providing command to {client.Value.Origin.Name} {client.Value.Origin.Version}");
        UnsubscribeClient(client.Key);
      }
    }
    return provided;
  }

  /// <summary>
  /// Provide a new command to the corresponding clients.
  /// </summary>
  /// <param name="request">The request <see cref="CommandRequest"/>.</param>
  /// <param name="command">The command <see cref="Command"/>.</param>
  /// <returns>True when at least one client was given the command.</returns>
  private async Task<bool> ProvideCommand(CommandRequest request, Command command)
  {
    return await ProvideCommand(request.Origin, request.Receiver, command);
  }

  /// <summary>
  /// Add a client as subscriber for the command service.
  /// </summary>
  /// <param name="request">The request <see cref="SubscribeRequest"/>.</param>
  /// <param name="requestStream">The request stream <see cref="IAsyncStreamReader<SubscribeRequest>"/>.</param>
  /// <param name="responseStream">The response stream <see cref="IServerStreamWriter<CommandResponse>"/>.</param>
  /// <returns>True for adding successful otherwise false.</returns>
  private bool SubscribeClient(
      SubscribeRequest request,
      IAsyncStreamReader<SubscribeRequest> requestStream,
      IServerStreamWriter<CommandResponse> responseStream)
  {
    _logger.LogInformation(
      $"Subscribe client {request.Origin.Name} {request.Origin.Version}; Process Id {request.Origin.ProcessId}");
    return ClientList.TryAdd(responseStream, new(request.Origin, requestStream));
  }

  /// <summary>
  /// Remove a client as subscriber for the command service.
  /// </summary>
  /// <param name="responseStream">The response stream <see cref="IServerStreamWriter<CommandResponse>"/>.</param>
  /// <returns>True for removing successful otherwise false.</returns>
  private bool UnsubscribeClient(IServerStreamWriter<CommandResponse> responseStream)
  {
    return ClientList.TryRemove(responseStream, out var _);
  }

  /// <summary>
  /// Process the registration of a token.
  /// </summary>
  /// <param name="token">The token <see cref="TokenInfo"/>.</param>
  /// <param name="origin">The request origin <see cref="RequestOrigin"/>.</param>
  /// <returns>The created id <see cref="string"/>.</returns>
  private string RegisterToken(TokenInfo token, RequestOrigin origin)
  {
    var newId = $"{origin.ProcessId}:{Guid.NewGuid()}";
    token.Id = newId;
    TokenCacheSetItem(newId, token);
    return newId;
  }

  /// <summary>
  /// Process the unregistration of a token.
  /// </summary>
  /// <param name="token">The token <see cref="TokenInfo"/>.</param>
  /// <param name="origin">The request origin <see cref="RequestOrigin"/>.</param>
  private void UnregisterToken(TokenInfo token, RequestOrigin origin)
  {
    _tokenCache.Remove(token.Id);
  }

  /// <summary>
  ///  Process the update of a token.
  /// </summary>
  /// <param name="token">The token <see cref="TokenInfo"/>.</param>
  /// <param name="origin">The request origin <see cref="RequestOrigin"/>.</param>
  private void UpdateToken(TokenInfo token, RequestOrigin origin)
  {
    if (!token.HasId)
    {
      return;
    }

    var current = (TokenInfo)TokenCacheGetItem(token.Id);

    if (current == null)
    {
      return;
    }

    current.Token = token.Token;
    current.Name = token.Name;
    current.AdditionalInfo = token.AdditionalInfo;
    current.ValidTo = token.ValidTo;
    _tokenCache.Remove(token.Id);
    TokenCacheSetItem(token.Id, current);
  }

  /// <summary>
  /// Return the token list for a specific Windows user.
  /// </summary>
  /// <param name="userSID">The Windows user SID <see cref="string"/>.</param>
  /// <param name="excludeOrigin">The request origin to exclude <see cref="RequestOrigin"/>.</param>
  /// <returns>The list of tokens <see cref="IEnumerable<TokenInfo>"/>.</returns>
  private IEnumerable<TokenInfo> GetTokenList(string userSID, RequestOrigin? excludeOrigin = null)
  {
    string[] keys;
    lock (_tokenKeys)
    {
      keys = [.. _tokenKeys];
    }
    var result = new List<TokenInfo>(keys.Length);

    foreach (var key in keys)
    {
      if (!_tokenCache.TryGetValue(key, out var obj))
      {
        continue;
      }

      if (obj is not TokenInfo token || token.WindowsUserSID != userSID)
      {
        continue;
      }

      if (excludeOrigin != null && key.StartsWith(excludeOrigin.ProcessId + ":"))
      {
        continue;
      }

      result.Add(token);
    }

    return result;
  }

  /// <summary>
  /// Add a token to the token cache.
  /// </summary>
  /// <param name="key">The token key <see cref="string"/>.</param>
  /// <param name="token">The token <see cref="TokenInfo"/>.</param>
  private void TokenCacheSetItem(string key, TokenInfo token)
  {
    _tokenCache.Set(key, token, new MemoryCacheEntryOptions
    {
      AbsoluteExpiration = token.ValidTo.ToDateTime()
    });
    lock (_tokenKeys)
    {
      _tokenKeys.Add(key);
    }
  }

  /// <summary>
  /// Return a token from the token cache.
  /// </summary>
  /// <param name="TokenId">The token key <see cref="string"/>.</param>
  /// <returns>The token <see cref="TokenInfo"/>.</returns>
  private TokenInfo TokenCacheGetItem(string TokenId)
  {
    if (_tokenCache.TryGetValue(TokenId, out var token))
    {
      return token as TokenInfo;
    }
    return null;
  }

  #endregion
}
