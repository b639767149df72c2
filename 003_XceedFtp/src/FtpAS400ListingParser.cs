using System.IO;
using System.Net.Sockets;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Xceed.Ftp
{
  /// <summary>
  /// Parses item information from a string comply with the AS/400 (IBM System i) FTP listing format.
  /// If a singular listing line contains enough information, the parser will return that information,
  /// but some listing only provide the name and the type, so the parser currently and temporarily stores
  /// the information to be returned when the parser is called again with the next line. Because of this, 
  /// you MUST call this method once more with a null parameter when the listing is finished, to make sure to 
  /// get the last temporarily stored item.
  /// </summary>
  public class FtpAS400ListingParser : FtpListingParser
  {
    #region Constructor

    /// <summary>
    /// FtpAS400ListingParser Constructor.
    /// </summary>
    public FtpAS400ListingParser()
    {
    }

    #endregion Constructor

    #region Operations

    /// <summary>
    /// Parses item information from a string comply with the AS/400 (IBM System i) FTP listing format.
    /// This method store the item information if it is not complete, being completed with following
    /// lines and this you MUST call this method once more with a null parameter when the listing is finished, 
    /// to make sure to get the last temporarily stored item. This is only for some listing formats and
    /// other formats will return null. 
    /// </summary>
    /// <param name="line">The string to parse.</param>
    /// <returns>Returns the parsed information or null if the item does not match the format
    /// and when storing item information, returns null. You must call this method once again with null parameter.</returns>
    public override FtpItemInfo ParseLine( string line )
    {
      // A null line flushes the item held back from the previous call; it must be passed once at
      // the end of the listing.
      if( line == null )
      {
        FtpItemInfo lastEntryParsed = m_lastEntry;
        m_lastEntry = null;
        return lastEntryParsed;
      }

      // The size, date and time are an optional group, so a line holding only a type and a name
      // still matches.
      Match match = mg_regex.Match( line );

      // Not matching the expression, return null
      if( !match.Success )
        return null;

      Group sizeGroup = match.Groups[ "size" ];
      Group monthGroup = match.Groups[ "month" ];
      Group dayGroup = match.Groups[ "day" ];
      Group yearGroup = match.Groups[ "year" ];
      Group timeGroup = match.Groups[ "time" ];
      Group typeGroup = match.Groups[ "type" ];
      Group nameGroup = match.Groups[ "name" ];

      // Error
      if( ( !typeGroup.Success ) || ( !nameGroup.Success ) )
        return null;

      string nameString;

      // If date and time are present, store the item and return the previous one
      if( sizeGroup.Success &&
        monthGroup.Success &&
        dayGroup.Success &&
        yearGroup.Success &&
        timeGroup.Success )
      {
        FtpItemInfo entryParsed = this.CreateItem();

        // NumberStyles.None accepts digits only; the regex already limits these groups to digits.
        entryParsed.Size = Int64.Parse( sizeGroup.Value, NumberStyles.None, CultureInfo.InvariantCulture );

        int month = Int32.Parse( monthGroup.Value, NumberStyles.None, CultureInfo.InvariantCulture );
        int day = Int32.Parse( dayGroup.Value, NumberStyles.None, CultureInfo.InvariantCulture );
        int year = Int32.Parse( yearGroup.Value, NumberStyles.None, CultureInfo.InvariantCulture );

        // Switch day and month if necessary
        if( month > 12 )
        {
          int temp = day;
          day = month;
          month = temp;
        }

        // Two-digit years: 00 to 69 become 2000s and 70 to 99 become 1900s, so "85" gives 1985 and
        // "05" gives 2005.
        if( year < 70 )
          year += 2000;
        else if( year < 100 )
          year += 1900;

        // Throws when the date is impossible even after the swap, for example 13/13.
        DateTime dateTime = new DateTime( year, month, day );

        if( timeGroup.Success )
        {
          TimeSpan timeSpan = DateTime.Parse( timeGroup.Value, CultureInfo.InvariantCulture ).TimeOfDay;
          dateTime = dateTime.Add( timeSpan );
        }

        entryParsed.DateTime = dateTime;

        nameString = nameGroup.Value.TrimEnd( ' ' );
        // A trailing slash marks a folder and is removed from the name.
        if( nameString.EndsWith( "/" ) )
        {
          entryParsed.Type = FtpItemType.Folder;
          nameString = nameString.Substring( 0, nameString.Length - 1 );
        }
        entryParsed.Name = nameString;

        // If type is not set
        if( entryParsed.Type == FtpItemType.Unknown )
        {
          string typeString = typeGroup.Value.ToUpper( CultureInfo.InvariantCulture );
          // DIR, DDIR and FLR object types are treated as folders; every other type is treated as
          // a file.
          if( ( typeString == "DIR" ) ||
            ( typeString == "DDIR" ) ||
            ( typeString == "FLR" ) )
          {
            entryParsed.Type = FtpItemType.Folder;
          }
          else
          {
            entryParsed.Type = FtpItemType.File;
          }
        }

        // The new item is held back in case the next line carries the rest of its name; the
        // finally block stores it after the previous item has been chosen as the return value.
        try
        {
          // If a line is stored, return it, if not, return empty
          if( m_lastEntry != null )
            return m_lastEntry;
          else
            return FtpItemInfo.Empty;
        }
        finally
        {
          m_lastEntry = entryParsed;
        }
      }
      // Else, complete the stored item or return this one
      else
      {
        // Check if there is no previous item to complete,
        // if so, return the new item
        if( m_lastEntry == null )
        {
          FtpItemInfo entryParsed = this.CreateItem();

          nameString = nameGroup.Value.TrimEnd( ' ' );
          if( nameString.EndsWith( "/" ) )
          {
            entryParsed.Type = FtpItemType.Folder;
            nameString = nameString.Substring( 0, nameString.Length - 1 );
          }
          entryParsed.Name = nameString;

          // If type is not set
          if( entryParsed.Type == FtpItemType.Unknown )
          {
            string typeString = typeGroup.Value.ToUpper( CultureInfo.InvariantCulture );
            if( ( typeString == "DIR" ) ||
              ( typeString == "DDIR" ) ||
              ( typeString == "FLR" ) )
            {
              entryParsed.Type = FtpItemType.Folder;
            }
            else
            {
              entryParsed.Type = FtpItemType.File;
            }
          }
          return entryParsed;
        }
        // Else, complete the name and the type for previous item
        else
        {
          FtpItemInfo nextEntry = null;
          try
          {
            // The follow-up line replaces the held name only when it begins with that name; either
            // way the held item is returned. A line that does not begin with that name is an item
            // of its own and is held in its place.
            if( nameGroup.Value.StartsWith( m_lastEntry.Name ) )
            {
              nameString = nameGroup.Value.TrimEnd( ' ' );
              if( nameString.EndsWith( "/" ) )
              {
                m_lastEntry.Type = FtpItemType.Folder;
                nameString = nameString.Substring( 0, nameString.Length - 1 );
              }
              m_lastEntry.Name = nameString;
            }
            else
            {
              FtpItemInfo lastEntry = m_lastEntry;
              m_lastEntry = null;
              nextEntry = this.ParseLine( line );
              return lastEntry;
            }
            return m_lastEntry;
          }
          finally
          {
            m_lastEntry = nextEntry;
          }
        }
      }
    }

    #endregion Operations

    #region Private Members

    #region Private Fields

    /// <summary>
    /// Matches an optional owner, then an optional block of size, date and time, then an
    /// asterisk-prefixed object type and the name.
    /// </summary>
    const string expression = @"^(\S+)?\s+((?<size>\d+)\s+(?<month>\d{1,2})/(?<day>\d{1,2})/(?<year>\d{2}|\d{4})\s+(?<time>\d{1,2}:\d{2}(:\d{2})?)\s+)?\*(?<type>[A-Za-z0-9]+)\s+(?<name>.+)$";
    private static Regex mg_regex = new Regex( expression, RegexOptions.IgnoreCase | RegexOptions.Compiled );

    /// <summary>
    /// State kept between calls, so one parser instance must not read two listings at the same
    /// time.
    /// </summary>
    FtpItemInfo m_lastEntry;
    #endregion Private Fields

    #endregion Private Members
  }
}
