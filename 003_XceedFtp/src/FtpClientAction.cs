/*
 * Internal client activities, valued in steps of four from Idle at 0x00 to
 * GettingSecuredClientNegotiation at 0x74. FtpClientState derives its values by adding 1 to 3 to
 * these.
 */
namespace Xceed.Ftp
{
  enum FtpClientAction
  {
    /// <summary>
    /// Idle backs two states in FtpClientState: NotConnected and Connected.
    /// </summary>
    Idle = 0x00,

    Connecting = 0x04,

    LoggingIn = 0x08,
    ChangingUser = 0x0C,
    ChangingCurrentFolder = 0x10,
    ChangingToParentFolder = 0x14,
    CreatingFolder = 0x18,
    DeletingFile = 0x1C,
    DeletingFolder = 0x20,
    GettingCurrentFolder = 0x24,
    GettingFolderContents = 0x28,
    ReceivingFile = 0x2C,
    ReceivingMultipleFiles = 0x30,
    RenamingFile = 0x34,
    SendingCustomCommand = 0x38,
    SendingFile = 0x3C,
    SendingMultipleFiles = 0x40,
    Disconnecting = 0x44,
    Authenticating = 0x48,
    GettingExtendedFeatures = 0x4C,
    ChangingTransferMode = 0x50,
    ClearingCommandChannel = 0x54,
    ChangingDataChannelProtection = 0x58,
    ChangingProtectedBufferSize = 0x5C,
    InitializingFxpConnection = 0x60,
    FxpSendingFile = 0x64,
    FxpReceivingFile = 0x68,
    SetMachineListingFacts = 0x6C,
    SetSecuredClientNegotiation = 0x70,
    GettingSecuredClientNegotiation = 0x74
  }
}
