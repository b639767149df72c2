/*
 * Splits path strings on the platform's primary directory separator, using plain string searches
 * and no file system calls. The directory, file name, base name and extension helpers each return
 * an empty string rather than null when nothing matches. The base-name and extension helpers first
 * cut the file name with GetFileNameSimple, then split it at its last dot. The alternate separator
 * is exposed as a field but is never checked when splitting.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using Xceed.Utils.Exceptions;
using SysPath = System.IO.Path;

namespace Xceed.Utils.Paths
{
  #region Path

  static class Path
  {
    #region Public Fields

    public static char    DirectorySeparatorChar    = SysPath.DirectorySeparatorChar;
    public static string  DirectorySeparatorString  = Path.DirectorySeparatorChar.ToString ();
    public static char    AltDirectorySeparatorChar = SysPath.AltDirectorySeparatorChar;
    public static string  AltDirectorySeparatorString  = Path.AltDirectorySeparatorChar.ToString ();

    public static string  CurrentFolder                 = ".";
    public static string  ParentFolder                  = "..";
    public static string  CurrentFolderWithSeparator    = "." + SysPath.DirectorySeparatorChar.ToString ();
    public static string  ParentFolderWithSeparator     = ".." + SysPath.DirectorySeparatorChar.ToString ();

    #endregion Public Fields

    #region Public Methods

    /// <summary>
    /// Returns everything before the last separator, e.g. "a\b\c.txt" gives "a\b". A separator at
    /// index 0 counts as none, so "\c.txt" and "c.txt" both give an empty string.
    /// </summary>
    public static string GetDirectoryNameSimple ( string path )
    {
      string result = null;

      if ( string.IsNullOrEmpty ( path ) )
      {
        result = String.Empty;
      }
      else
      {
        int idx = path.LastIndexOf ( Path.DirectorySeparatorChar );
        if ( idx > 0 )
        {
          result = path.Substring ( 0, idx );
        }
        else
        {
          result = String.Empty;
        }
      }

      return result;
    }

    /// <summary>
    /// Returns what follows the last separator, or the whole path when there is none. A trailing
    /// separator, as in "a\b\", gives an empty string.
    /// </summary>
    public static string GetFileNameSimple ( string path )
    {
      string result = null;

      if ( string.IsNullOrEmpty ( path ) )
      {
        result = String.Empty;
      }
      else
      {
        int idx = path.LastIndexOf ( Path.DirectorySeparatorChar );
        if ( idx >= 0 )
        {
          if ( ( path.Length - idx ) > 1 )
            result = path.Substring ( idx + 1 );
          else
            result = String.Empty;
        }
        else
          result = path;
      }

      return result;
    }

    /// <summary>
    /// Cuts at the last dot of the file name, so "x\archive.tar.gz" gives "archive.tar" and
    /// ".hidden" gives an empty string.
    /// </summary>
    public static string GetFileNameWithoutExtensionSimple ( string path )
    {
      string result = Path.GetFileNameSimple ( path );
      int idx = result.LastIndexOf ( '.' );
      
      if ( idx >= 0 )
        result = result.Substring ( 0, idx );

      return result;
    }

    /// <summary>
    /// Keeps the dot, so "a.txt" gives ".txt". A name ending in a dot or having no dot gives an
    /// empty string.
    /// </summary>
    public static string GetExtensionSimple ( string path )
    {
      string result = Path.GetFileNameSimple ( path );
      int idx = result.LastIndexOf ( '.' );

      if ( idx >= 0 )
      {
        if ( ( result.Length - idx ) > 1 )
          result = result.Substring ( idx );
        else
          result = String.Empty;
      }
      else
        result = String.Empty;

      return result;
    }

    #endregion Public Methods
  }

  #endregion Path
}
