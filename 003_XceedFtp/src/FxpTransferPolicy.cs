/*
 * Flags for allowed FXP transfer directions; AcceptAllTransfers sets both bits, giving 3.
 */
using System;

namespace Xceed.Ftp
{
  [Flags]
    public enum FxpTransferPolicy
  {
    NoTransferAllowed = 0,
    AcceptIncomingTransfers = 1,
    AcceptOutgoingTransfers = 2,
    AcceptAllTransfers = AcceptIncomingTransfers | AcceptOutgoingTransfers
  }
}
