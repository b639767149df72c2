/*
 * Maps a null string to string.Empty and returns any other value unchanged.
 */
namespace Xceed.Utils.Strings
{
  internal class StringCheck
  {
    public static string ReplaceNull( string value )
    {
      if( value == null )
        return string.Empty;
      else
        return value;
    }
  }
}
