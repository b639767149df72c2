/*
 * Builds each public client state from an FtpClientAction value plus a small offset. Actions are
 * spaced four apart, so an offset of 1 to 3 keeps each state inside its own action's block without
 * colliding with the next action. For example, LoggingIn is 0x08 + 3 = 11, while the next action,
 * ChangingUser, starts at 0x0C = 12. The states are listed in a different order from the actions;
 * only the values tie them together.
 */
namespace Xceed.Ftp
{
  public enum FtpClientState
  {
    /// <summary>
    /// NotConnected and Connected share Idle's block as 0 and 1.
    /// </summary>
    NotConnected = (int)FtpClientAction.Idle,
    /// <summary>
    /// Connecting uses an offset of 2 rather than 3, giving 0x04 + 2 = 6.
    /// </summary>
    Connecting = (int)FtpClientAction.Connecting + 2,
    Connected = (int)FtpClientAction.Idle + 1,
    /// <summary>
    /// Authenticating is 0x48 + 3 = 75.
    /// </summary>
    Authenticating = (int)FtpClientAction.Authenticating + 3,
    LoggingIn = (int)FtpClientAction.LoggingIn + 3,
    ChangingUser = (int)FtpClientAction.ChangingUser + 3,
    ChangingCurrentFolder = (int)FtpClientAction.ChangingCurrentFolder + 3,
    ChangingDataChannelProtection = (int)FtpClientAction.ChangingDataChannelProtection + 3,
    ChangingToParentFolder = (int)FtpClientAction.ChangingToParentFolder + 3,
    ChangingTransferMode = (int)FtpClientAction.ChangingTransferMode + 3,
    CreatingFolder = (int)FtpClientAction.CreatingFolder + 3,
    DeletingFile = (int)FtpClientAction.DeletingFile + 3,
    DeletingFolder = (int)FtpClientAction.DeletingFolder + 3,
    GettingCurrentFolder = (int)FtpClientAction.GettingCurrentFolder + 3,
    GettingFolderContents = (int)FtpClientAction.GettingFolderContents + 3,
    GettingExtendedFeatures = (int)FtpClientAction.GettingExtendedFeatures + 3,
    GettingSecuredClientNegotiation = (int)FtpClientAction.GettingSecuredClientNegotiation + 3,
    ReceivingFile = (int)FtpClientAction.ReceivingFile + 3,
    ReceivingMultipleFiles = (int)FtpClientAction.ReceivingMultipleFiles + 3,
    RenamingFile = (int)FtpClientAction.RenamingFile + 3,
    SendingCustomCommand = (int)FtpClientAction.SendingCustomCommand + 3,
    SendingFile = (int)FtpClientAction.SendingFile + 3,
    SendingMultipleFiles = (int)FtpClientAction.SendingMultipleFiles + 3,
    Disconnecting = (int)FtpClientAction.Disconnecting + 3,
    ClearingCommandChannel = (int)FtpClientAction.ClearingCommandChannel + 3,
    ChangingProtectedBufferSize = (int)FtpClientAction.ChangingProtectedBufferSize + 3,
    InitializingFxpConnection = (int)FtpClientAction.InitializingFxpConnection + 3,
    FxpSendingFile = (int)FtpClientAction.FxpSendingFile + 3,
    FxpReceivingFile = (int)FtpClientAction.FxpReceivingFile + 3,
    SetMachineListingFacts = (int)FtpClientAction.SetMachineListingFacts + 3,
    /// <summary>
    /// This is built from SetSecuredClientNegotiation + 3, like the other states.
    /// </summary>
    SettingSecuredClientNegotiation = (int)FtpClientAction.SetSecuredClientNegotiation + 3
  }
}
