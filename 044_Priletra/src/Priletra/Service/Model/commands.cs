using Google.Protobuf;
using Google.Protobuf.Reflection;
using global::System;
using global::System.Collections.Generic;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Priletra.Service.Model
{
    /// <summary>
    /// Numbers are sent on the wire, so existing values must never be renumbered or reused.
    /// </summary>
    public enum Commands {
      /// <summary>
      ///Custom Commands.
      /// </summary>
      [pbr::OriginalName("CustomCommand")] CustomCommand = 0,
      [pbr::OriginalName("Hello")] Hello = 1,
      [pbr::OriginalName("Buy")] Buy = 2,
      [pbr::OriginalName("TokenRefresh")] TokenRefresh = 3,
      [pbr::OriginalName("TokenListRefresh")] TokenListRefresh = 4,
      [pbr::OriginalName("Navigate")] Navigate = 5,
      [pbr::OriginalName("Close")] Close = 6,
      [pbr::OriginalName("Logout")] Logout = 7,
      [pbr::OriginalName("TextTransfer")] TextTransfer = 8,
    }

    public enum ReceiverTypes {
      /// <summary>
      /// Zero is the protobuf default, so an unset receiver reads as CustomReceiver rather than
      /// All.
      /// </summary>
      [pbr::OriginalName("CustomReceiver")] CustomReceiver = 0,
      [pbr::OriginalName("All")] All = 1,
      [pbr::OriginalName("PriletraLife")] PriletraLife = 2,
      [pbr::OriginalName("PriletraNoneLife")] PriletraNoneLife = 3,
      [pbr::OriginalName("PriletraText")] PriletraText = 4,
      [pbr::OriginalName("PriletraClip")] PriletraClip = 5,
      [pbr::OriginalName("PriletraDrive")] PriletraDrive = 6,
      [pbr::OriginalName("PriletraShell")] PriletraShell = 7,
      [pbr::OriginalName("OutlookSync")] OutlookSync = 8,
      [pbr::OriginalName("UpdateClient")] UpdateClient = 9,
      /// <summary>
      /// Values of 10 and up name receiver kinds that are not suite apps.
      /// </summary>
      [pbr::OriginalName("TokenId")] TokenId = 10,
      [pbr::OriginalName("ProcessId")] ProcessId = 11,
    }

}
