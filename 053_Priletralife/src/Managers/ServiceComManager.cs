/*
 * Keeps one process-wide connection to the Priletra.service gRPC service. A long-lived
 * subscription stream receives commands and dispatches them, mostly onto the UI dispatcher. Unary
 * calls register, update and unregister the current login token. All work goes through the single
 * instance created by the static constructor, and the static entry points only forward to it. The
 * gRPC client wrapper is created lazily by whichever call runs first. The id returned on
 * registration is kept in localTokenRegisterId and decides whether the next login is registered or
 * updated, and whether a removal does anything.
 */
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Priletra.life.Content.Orga;
using Priletra.life.Identity;
using Priletra.life.Navigation;
using Priletra.Resources;
using Priletra.Service;
using Priletra.Service.Model;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using static Priletra.life.Identity.IdentityManager;
using Application = System.Windows.Application;

namespace Priletra.life.Managers;

class ServiceComManager
{
	/// <summary>
	/// Created once by the static constructor; every static method forwards to this instance.
	/// </summary>
	private static ServiceComManager _Instance;
	static ServiceComManager()
	{
		_Instance = new ServiceComManager();
	}

	/// <summary>
	/// Wait time in milliseconds
	/// </summary>
	int WaitTimeRetryRpcConnect = 10 * 1000;
	/// <summary>
	/// Created on first use by whichever method runs first; all calls then share this one client.
	/// </summary>
	private ServiceCom _ServiceCom;
	/// <summary>
	/// Id the service returned for this process's token. Null means nothing is registered, which
	/// makes the next login a registration instead of an update.
	/// </summary>
	private string localTokenRegisterId;
	private string remoteTokenRegisterId;

	#region Constructor
	/// <summary>
	/// The static constructor's own call passes this check while the field is still null; any later
	/// construction throws.
	/// </summary>
	public ServiceComManager()
	{
		if (_Instance != null)
		{
			throw new InvalidOperationException("This is a singleton class.");
		}
		_Instance = this;
	}
	#endregion

	#region public methods
	/// <summary>
	/// async void, so the caller is not told when the subscription ends or fails; the loop
	/// reconnects on its own.
	/// </summary>
	internal static async void Initialize()
	{
		await _Instance.initialize();
	}

	#endregion


	#region Local methods
	/// <summary>
	/// Opens the bidirectional subscription, sends this process's origin, and requires Hello as the
	/// first reply. It then dispatches every further reply until the stream ends. Whether the
	/// stream ends normally or an exception is caught, the method calls itself to subscribe again.
	/// Only an RpcException adds the 10 second pause first; other exceptions retry at once.
	/// </summary>
	private async Task initialize()
	{

		if (_ServiceCom == null)
		{
			_ServiceCom = new ServiceCom();
		}

		SubscribeRequest request = new SubscribeRequest
		{
			Origin = GetOrigin()
		};
		var call = _ServiceCom.Client.Subscribe();

		try
		{
			await call.RequestStream.WriteAsync(request);

			// First, get the welcome message from the server.
			await call.ResponseStream.MoveNext();
			if (call.ResponseStream.Current.Command.Id != Commands.Hello)
			{
				throw new Exception("Invalid response from server. Hello command requested.");
			}

			// Then, start a task to continuously listen for messages from the server.
			await Task.Run(async () =>
			{
				// Runs until the server closes the stream (MoveNext returns false) or a read
				// throws, which lands in the catch blocks below.
				while (await call.ResponseStream.MoveNext())
				{
					Console.WriteLine($"Benachrichtigung erhalten: {call.ResponseStream.Current.Command.Id}");
					OnReplyReceived(call.ResponseStream.Current);
				}
			});

			// Signal the server that we are done sending messages.
			await call.RequestStream.CompleteAsync();
		}
		catch (RpcException ex)
		{
			Log.Error(ex, "Der Priletra.service antwortet nicht oder fehlerhaft auf einen Verbindungsversuch. " + ex.Message);
			await Task.Delay(WaitTimeRetryRpcConnect);
		}
		catch (Exception)
		{
		}

		// After a break we try to connect to the server again.
		await initialize();
	}

	/// <summary>
	/// Runs on the stream-reading task, not the UI thread, so handlers that touch the UI go through
	/// the dispatcher. Failed replies are dropped after logging. A command with an unlisted id, or
	/// with a required parameter missing, ends at HandleInvalidCommand. Logout and TokenRefresh act
	/// only when their parameter equals remoteTokenRegisterId; otherwise they are logged as invalid
	/// too.
	/// </summary>
	private static void OnReplyReceived(CommandResponse reply)
	{
		Log.Info($"SCM-Receive: Command '{reply.Command}' {(reply.Success ? "successful" : "failed")}");

		if (!reply.Success)
			return;

		// validate command
		switch (reply.Command.Id)
		{

			case Commands.Navigate: // Navigate Command
				if (reply.Command.HasCommandParameter)
				{
					HandleNavigateCommand(reply.Command.CommandParameter);
					return;
				}
				break;

			case Commands.TextTransfer: // TransferText Command
				if (reply.Command.HasCommandParameter)
				{
					Application.Current?.Dispatcher.BeginInvoke(async () =>
					{
						await HandleTextTransferCommand(reply.Command.CommandParameter);
					});
					return;
				}
				break;

			// Shuts down with or without a parameter; the parameter is not used.
			case Commands.Close: // Close Command
				if (reply.Command.HasCommandParameter)
				{
					HandleCloseCommand(reply.Command.CommandParameter);
					return;
				}
				HandleCloseCommand();
				return;

			case Commands.CustomCommand: // Custom Command
				HandleCustomCommand(reply.Command);
				return;

			case Commands.Logout: // Logout Command
				if (_Instance.remoteTokenRegisterId == reply.Command.CommandParameter)
				{
					HandleLogoutCommand(reply.Command);
					return;
				}
				break;

			case Commands.TokenRefresh:
				if (reply.Command.CommandParameter == _Instance.remoteTokenRegisterId)
				{
					HandleTokenRefreshCommand();
					return;
				}
				break;

			case Commands.TokenListRefresh:
				HandleTokenListRefreshCommand();
				return;

		}
		HandleInvalidCommand(reply.Command);
	}

	/// <summary>
	/// Expects a JSON object with string properties Text and TextFormatted; GetProperty throws if
	/// either is missing. The plain text goes through the unformatted tokenizer and the formatted
	/// text through the HTML tokenizer before both are handed to the main window.
	/// </summary>
	private async static Task HandleTextTransferCommand(string commandCommandParameter)
	{
		if (commandCommandParameter != null)
		{
			var parameter = commandCommandParameter;
			using var doc = JsonDocument.Parse(parameter);
			JsonElement jsonElems = doc.RootElement;
			string inputText = jsonElems.GetProperty("Text").GetString();
			string inputTextFormatted = jsonElems.GetProperty("TextFormatted").GetString();

			string text = await TexbausteinTokenizer.UnFormatedTextTokenizer(inputText);
			string textFormatted = await TexbausteinTokenizer.HtmlTextTokenizer(inputTextFormatted);

			MainWindow.ApplyTransferedText(text, textFormatted);
		}
	}

	private static void HandleLogoutCommand(Command command)
	{
		// The returned task is not awaited, so the handler returns before logout finishes.
		IdentityManager.Instance.LogoutAsync(true, false, false);
	}

	private static void HandleTokenRefreshCommand()
	{
	}

	private static void HandleTokenListRefreshCommand()
	{
	}

	private static void HandleInvalidCommand(Command command)
	{
		Log.Error($"SCM: Invalid command received: {command.Id}" + (command.HasCommandParameter ? " with params " + command.CommandParameter : string.Empty));
		return;
	}

	private static void HandleCloseCommand(string? parameter = null)
	{
		App.ShutdownApplication(true, false);
	}

	/// <summary>
	/// Navigation is posted to the UI dispatcher; with no current Application the command is
	/// dropped without a log entry.
	/// </summary>
	private static void HandleNavigateCommand(string Url)
	{
		Application.Current?.Dispatcher.BeginInvoke(() =>
		{
			NavigationProvider.NavigateLink(Url, false);
		});
	}

	private static void HandleCustomCommand(Command command)
	{
	}

	#endregion

	#region Protokollierung
	/// <summary>
	/// The DateTime is converted implicitly to DateTimeOffset for the instance method.
	/// </summary>
	internal static async void RegisterLogin(string AccessToken, string Name, string AdditionalInfo, DateTime ValidTo)
	{
		await _Instance.registerLogin(AccessToken, Name, AdditionalInfo, ValidTo);
	}
	/// <summary>
	/// Registers the token under this user's Windows SID. Without a SID nothing is sent and
	/// localTokenRegisterId stays null. The reply's TokenId is stored by
	/// RegisterTokenResponseHandler.
	/// </summary>
	private async Task registerLogin(string AccessToken, string Name, string AdditionalInfo, DateTimeOffset ValidTo)
	{
		if (_ServiceCom == null)
		{
			_ServiceCom = new ServiceCom();
		}

		if (_ServiceCom.CurrentWindowsUserSID == null)
			return;

		TokenInfoRequest request = new TokenInfoRequest()
		{
			Origin = GetOrigin(),
			Token = new TokenInfo()
			{
				Origin = GetOrigin(),
				Name = Name,
				AdditionalInfo = AdditionalInfo,
				Token = AccessToken,
				ValidTo = Timestamp.FromDateTimeOffset(ValidTo),
				WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
			}
		};

		await _ServiceCom.Client.RegisterTokenAsync(request).ResponseAsync.ContinueWith(RegisterTokenResponseHandler);
	}

	/// <summary>
	/// Shared by register and update: a successful reply overwrites localTokenRegisterId with the
	/// returned TokenId. A cancelled call matches neither branch and is not logged.
	/// </summary>
	private void RegisterTokenResponseHandler(Task<RegisterTokenResponse> responseTask)
	{
		if (responseTask.IsCompletedSuccessfully)
		{
			RegisterTokenResponse? response = responseTask.Result;
			localTokenRegisterId = response.TokenId;

			Log.Debug("Priletra.service hat das Token registriert. Id: " + response.TokenId);
		}
		else if (responseTask.IsFaulted)
		{
			Log.Error(responseTask.Exception, "Priletra.service konnte das Token nicht registrieren. Id: " + responseTask.Exception?.Message);
		}
	}

	/// <summary>
	/// Identifies the caller by a fixed app name, the app version and the current process id; it is
	/// sent with every request.
	/// </summary>
	private static RequestOrigin GetOrigin()
	{
		return new RequestOrigin
		{
			Name = "Priletra.life",
			Version = App.Info.Version.ToString(),
			ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id
		};
	}

	public static async void UpdateLogin(string AccessToken, string Name, string AdditionalInfo, DateTimeOffset ValidTo)
	{
		await _Instance.updateLogin(AccessToken, Name, AdditionalInfo, ValidTo);
	}
	/// <summary>
	/// Works like registerLogin but sends the stored id so the service updates the existing entry.
	/// It relies on an earlier registration, which registerOrUpdateLogin checks before calling.
	/// </summary>
	private async Task updateLogin(string AccessToken, string Name, string AdditionalInfo, DateTimeOffset ValidTo)
	{
		if (_ServiceCom == null)
		{
			_ServiceCom = new ServiceCom();
		}

		if (_ServiceCom.CurrentWindowsUserSID == null)
			return;

		TokenInfoRequest request = new TokenInfoRequest()
		{
			Origin = GetOrigin(),
			Token = new TokenInfo
			{
				Id = localTokenRegisterId,
				Name = Name,
				AdditionalInfo = AdditionalInfo,
				Token = AccessToken,
				ValidTo = Timestamp.FromDateTimeOffset(ValidTo),
				WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
			}
		};

		await _ServiceCom.Client.UpdateTokenAsync(request).ResponseAsync.ContinueWith(RegisterTokenResponseHandler);
	}

	public static async Task RemoveLogin(bool ProvideLogout)
	{
		await _Instance.removeLogin(ProvideLogout);
	}
	/// <summary>
	/// Does nothing if no token is registered. With ProvideLogout, a Logout command carrying the
	/// local id is broadcast to all receivers before unregistering. If the SID is null, that
	/// broadcast is still sent but the id stays set.
	/// </summary>
	private async Task removeLogin(bool ProvideLogout)
	{

		if (_ServiceCom == null)
		{
			_ServiceCom = new ServiceCom();
		}

		if (localTokenRegisterId == null)
			return;

		if (ProvideLogout)
		{
			await sendCommand(new CommandRequest
			{
				Origin = GetOrigin(),
				Receiver = new Receiver { Type = Priletra.Service.Model.ReceiverTypes.All },
				Command = new Command
				{
					Id = Commands.Logout,
					CommandParameter = localTokenRegisterId
				}
			});
		}

		if (_ServiceCom.CurrentWindowsUserSID == null)
			return;

		TokenInfoRequest request = new TokenInfoRequest()
		{
			Origin = GetOrigin(),
			Token = new TokenInfo
			{
				Id = localTokenRegisterId,
				WindowsUserSID = _ServiceCom.CurrentWindowsUserSID
			}
		};

		// Cleared before the call, so even if unregistering fails the next login registers a new
		// token.
		clearTokenId();

		await _ServiceCom.Client.UnregisterTokenAsync(request).ResponseAsync.ContinueWith(UnregisterTokenResponseHandler);
	}

	/// <summary>
	/// A successful reply clears the id again; it was already cleared in removeLogin.
	/// </summary>
	private void UnregisterTokenResponseHandler(Task<RegisterTokenResponse> responseTask)
	{
		if (responseTask.IsCompletedSuccessfully)
		{
			RegisterTokenResponse? response = responseTask.Result;
			localTokenRegisterId = null;

			Log.Debug("Priletra.service hat das Token deregistriert. Id: " + response.TokenId);
		}
		else if (responseTask.IsFaulted)
		{
			Log.Error(responseTask.Exception, "Priletra.service konnte das Token nicht deregistrieren. Id: " + responseTask.Exception?.Message);
		}
	}

	/// <summary>
	/// Sends one command and logs the outcome; the continuation does not rethrow, so failures reach
	/// only the log and not the caller.
	/// </summary>
	private async Task sendCommand(CommandRequest Message)
	{
		if (_ServiceCom == null)
		{
			_ServiceCom = new ServiceCom();
		}

		await _ServiceCom.Client.RequestCommandAsync(Message).ResponseAsync.ContinueWith(RequestCommandResponseHandler);
	}

	private void RequestCommandResponseHandler(Task<CommandResponse> responseTask)
	{
		if (responseTask.IsCompletedSuccessfully)
		{
			CommandResponse? response = responseTask.Result;

			Log.Debug($"Priletra.service hat das Kommando ausgeführt: {response.Command}");
		}
		else if (responseTask.IsFaulted)
		{
			Log.Error(responseTask.Exception, "Priletra.service konnte das Kommando nicht ausführen. Error: " + responseTask.Exception?.Message);
		}
	}

	public static void RegisterOrUpdateLogin(string AccessToken, string Name, string AdditionalInfos, DateTimeOffset ValidTo)
	{
		_Instance.registerOrUpdateLogin(AccessToken, Name, AdditionalInfos, ValidTo);
	}

	/// <summary>
	/// Chooses by localTokenRegisterId: null registers a new token, otherwise the registered one is
	/// updated. async void, so callers cannot await the result.
	/// </summary>
	private async void registerOrUpdateLogin(string accessToken, string name, string additionalInfos, DateTimeOffset validTo)
	{
		if (localTokenRegisterId == null)
		{
			await registerLogin(accessToken, name, additionalInfos, validTo);
		}
		else
		{
			await updateLogin(accessToken, name, additionalInfos, validTo);
		}
	}

	/// <summary>
	/// Forgets the id locally only; nothing is sent to the service, so the next login registers a
	/// new token.
	/// </summary>
	public static void ClearTokenId()
	{
		_Instance.clearTokenId();
	}

	private void clearTokenId()
	{
		localTokenRegisterId = null;
	}

	#endregion
}
