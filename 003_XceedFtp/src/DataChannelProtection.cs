/*
 * Data channel protection levels; using Integrity or Confidential is a compile error.
 */
using System;

namespace Xceed.Ftp
{
  public enum DataChannelProtection
  {
    Clear = 0,
    [Obsolete( "This value is obsolete.", true )]
    Integrity,
    [Obsolete( "This value is obsolete.", true )]
    Confidential,
    Private
  }
}
