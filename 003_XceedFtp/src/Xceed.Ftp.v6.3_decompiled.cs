/*
 * Turns FTP server output into typed data: each listing line becomes an FtpItemInfo, and each
 * block of reply lines becomes a classified FtpReply. The DOS, Unix, VMS and machine-listing
 * parsers share one contract for each line: they return a filled item, return null when the line
 * is not in their format, or return the shared FtpItemInfo.Empty to mean the line is recognized
 * but should be dropped. FtpListingParserList sends every line through all of its parsers, keeps
 * the best result, and drops parsers that keep failing. It also lets event handlers accept or
 * reject each item, then freezes the resulting FtpItemInfoList. The VMS parser keeps state from
 * one call to the next, so the order of lines matters.
 */
namespace Xceed.Ftp { 
	/// <summary>
	/// Holds only bit constants. The private constructor stops instances from being made.
	/// </summary>
	internal class FtpClientStateFlags { 
		// Flags that can be combined 
		public const int ConnectedFlag = 0x0001; 
		/// <summary>
		/// Each flag has its own bit, so OR-ing them works: 0x0001 | 0x0002 = 0x0003 means both
		/// connected and busy.
		/// </summary>
		public const int BusyFlag = 0x0002; 
		// Cannot create instance. 
		private FtpClientStateFlags() { 
		} 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Reads DOS/IIS-style lines such as "03-15-07  02:45PM  1234 report.txt" or "03-15-07  02:45PM
	/// &lt;DIR&gt; docs". It returns null for any line the pattern rejects, so the parser list
	/// counts that line as a failure for this parser.
	/// </summary>
	public class FtpDosListingParser: FtpListingParser { 
		public FtpDosListingParser() { 
		} 

		public override FtpItemInfo ParseLine( string line ) { 
			if( line == null ) { 
				return null; 
			} 

			// The match is against the whole line because of ^...$, so any line with extra text
			// before the date fails.
			System.Text.RegularExpressions.Match match = mg_regex.Match(line); 

			if( ! match.Success ) { 
				return null; 
			} 

			System.Text.RegularExpressions.Group group_date1 = match.Groups["date1"]; 
			System.Text.RegularExpressions.Group group_date2 = match.Groups["date2"]; 
			System.Text.RegularExpressions.Group group_year  = match.Groups["year"]; 
			System.Text.RegularExpressions.Group group_time  = match.Groups["time"]; 
			System.Text.RegularExpressions.Group group_dir   = match.Groups["dir"]; 
			System.Text.RegularExpressions.Group group_size  = match.Groups["size"]; 
			System.Text.RegularExpressions.Group group_name  = match.Groups["name"]; 

			// If any group that builds the item is missing, the line is rejected. Either <DIR> or
			// a size must be present, never both, because the pattern makes them alternatives.
			if( !( group_date1.Success && 
				   group_date2.Success && 
				   group_time.Success  && 
				   ( group_dir.Success || group_size.Success ) && 
				   group_name.Success ) ) { 
				return null; 
			} 

			FtpItemInfo item = this.CreateItem(); 

			// NumberStyles.None accepts plain digits only. The regex already guarantees digits
			// here, so these parses do not see signs or spaces.
			int month1 = int.Parse( group_date1.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 
			int month2 = int.Parse( group_date2.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 
			int year = int.Parse( group_year.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 

			// Two-digit years use a window: 00–79 become 2000–2079 and 80–99 become 1980–1999. So
			// "07" gives 2007 and "95" gives 1995. Four-digit years are left as they are.
			if( year < 80 ) { 
				year += 2000; 
			} 
			else if( year < 100 ) { 
				year += 1900; 
			} 

			System.DateTime date; 

			// A first number above 12 cannot be a month, so the line is read as day-first:
			// "25-03-07" gives March 25. Otherwise it is read as month-first, so an ambiguous
			// "03-04-07" gives March 4.
			if( month1 > 12 ) { 
				date = new System.DateTime( year, month2, month1 ); 
			} 
			else { 
				date = new System.DateTime( year, month1, month2 ); 
			} 

			// Only TimeOfDay is used from the parsed value. For example, "02:45PM" adds 14 hours
			// 45 minutes to the date.
			System.DateTime time = 
				System.DateTime.Parse( group_time.Value, System.Globalization.CultureInfo.InvariantCulture ); 

			// Setting DateTime explicitly stops the item from falling back to LastWrite.
			item.DateTime = date.Add( time.TimeOfDay ); 

			// Folders get a size of 0 instead of the -1 that means "unknown" for a new item.
			if( group_dir.Success ) { 
				item.Type = FtpItemType.Folder; 
				item.Size = 0; 
			} 
			else { 
				item.Type = FtpItemType.File; 
				item.Size = long.Parse( group_size.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 
			} 

			// Leading whitespace was already consumed by \s+ before the name group. Only trailing
			// spaces are trimmed, so inner spaces in file names are kept.
			item.Name = group_name.Value.TrimEnd( ' ' ); 

			return item; 
		} 

		private const string expression = @"^(?<date1>\d{1,2})[-/](?<date2>\d{1,2})[-/](?<year>\d{2}|\d{4})\s+(?<time>\d{1,2}[-:hH]\d{2}([aApP][mM])?)\s+((?<dir>\<(dir|DIR)\>)|(?<size>\d+))\s+(?<name>.+)$"; 

		/// <summary>
		/// One compiled, case-insensitive instance is shared by all parser objects. Because of
		/// IgnoreCase, "&lt;dir&gt;", "am" and "pm" match in any letter case.
		/// </summary>
		private static System.Text.RegularExpressions.Regex mg_regex = new System.Text.RegularExpressions.Regex( 
			expression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled ); 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Describes one listing entry. A size of -1 means unknown, and the name defaults to an empty
	/// string. DateTime returns LastWrite until it is assigned directly.
	/// </summary>
	public class FtpItemInfo { 
		protected internal FtpItemInfo() { 
		} 

		/// <summary>
		/// Used only to build the single Empty sentinel. Passing false throws, so this constructor
		/// cannot make an ordinary item.
		/// </summary>
		private FtpItemInfo( bool empty ) { 
			if( ! empty ) { 
				throw new System.ArgumentException("This constructor can only be passed a \"true\" value."); 
			} 

			m_empty = true; 
		} 

		public string Name { 
			get { 
				return m_name; 
			} 

			set { 
				// Name is never null: the field starts as string.Empty and the setter rejects
				// null.
				if( value == null ) { 
					throw new System.ArgumentNullException( "Name" ); 
				} 

				m_name = value; 
			} 
		} 

		public System.DateTime LastWrite { 
			get { 
				return m_lastWriteDateTime; 
			} 

			set { 
				m_lastWriteDateTime = value; 
			} 
		} 

		public System.DateTime Created { 
			get { 
				return m_createdDateTime; 
			} 

			set { 
				m_createdDateTime = value; 
			} 
		} 

		/// <summary>
		/// The text parsers assign DateTime directly. The machine-listing parser sets only
		/// LastWrite, so for its items this getter returns LastWrite. Once DateTime is assigned, it
		/// no longer follows later changes to LastWrite.
		/// </summary>
		public System.DateTime DateTime { 
			get { 
				if( m_dateTime == null ) { 
					return m_lastWriteDateTime; 
				} 

				return m_dateTime.Value; 
			} 

			set { 
				m_dateTime = value; 
			} 
		} 

		public long Size { 
			get { 
				return m_size; 
			} 

			set { 
				// Zero and above are accepted, and so is -1, the default meaning "unknown".
				// Anything lower goes to the shared out-of-range helper.
				if( value < -1 ) { 
					Xceed.Utils.Exceptions.ThrowException.ThrowArgumentOutOfRangeException( "Size", value, "The size cannot be less than -1." ); 
				} 

				m_size = value; 
			} 
		} 

		public FtpItemType Type { 
			get { 
				return m_type; 
			} 

			set { 
				// Enum.IsDefined rejects integers cast to FtpItemType that do not name a declared
				// member.
				if( ! System.Enum.IsDefined( typeof( FtpItemType ), value ) ) { 
					throw new System.ArgumentException( "The item type is invalid.", "Type" ); 
				} 

				m_type = value; 
			} 
		} 

		/// <summary>
		/// Parsers return this one shared instance to mean "recognized, but discard this line". Its
		/// fields look like a new item's, so callers must test IsEmpty or compare references, not
		/// properties.
		/// </summary>
		public static FtpItemInfo Empty { 
			get { 
				return mg_empty; 
			} 
		} 

		public bool IsEmpty { 
			get { 
				return m_empty; 
			} 
		} 

		/// <summary>
		/// Created once by the static initializer through the private constructor that only accepts
		/// true.
		/// </summary>
		private static FtpItemInfo mg_empty = new FtpItemInfo( true ); 

		private string m_name = string.Empty; 
		private System.DateTime m_lastWriteDateTime = System.DateTime.MinValue; 
		private System.DateTime m_createdDateTime = System.DateTime.MinValue; 
		/// <summary>
		/// With no initializer, a new item starts at FtpItemType's zero value until Type is set.
		/// </summary>
		private FtpItemType m_type; 
		private long m_size = -1; 
		private System.Nullable<System.DateTime> m_dateTime; 
		private bool m_empty; 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// A list of FtpItemInfo objects typed over ListBase. The fixed-size and read-only states are
	/// per-instance fields, and the list reports them to the base class through the IsFixedSize and
	/// IsReadOnly overrides.
	/// </summary>
	public class FtpItemInfoList: Xceed.Utils.Collections.ListBase { 
		internal FtpItemInfoList() { 
		} 

		internal FtpItemInfoList( bool fixedSize, bool readOnly ) { 
			mg_fixedSize = fixedSize; 
			mg_readOnly = readOnly; 
		} 

		/// <summary>
		/// The flags are set after AddRange. While the values are being added, the list still
		/// reports itself as neither fixed-size nor read-only.
		/// </summary>
		internal FtpItemInfoList( FtpItemInfo [] values, bool fixedSize, bool readOnly ) { 
			AddRange( values ); 
			mg_fixedSize = fixedSize; 
			mg_readOnly = readOnly; 
		} 

		/// <summary>
		/// Only the base class receives the template. The two flags are not copied, so the new list
		/// starts out neither fixed-size nor read-only.
		/// </summary>
		internal FtpItemInfoList( FtpItemInfoList template ): base( template ) { 
		} 

		public override bool IsFixedSize { 
			get {
					return mg_fixedSize;
			} 
		} 

		public override bool IsReadOnly { 
			get {
					return mg_readOnly;
			} 
		} 

		public bool Contains( FtpItemInfo value ) { 
			return this.ListContains( value ); 
		} 

		public int IndexOf( FtpItemInfo value ) { 
			return this.ListIndexOf( value ); 
		} 

		public FtpItemInfo this [ int index ] {
			get {
				return (FtpItemInfo)ListGetItem( index );
			}
			set {
				this.ListSetItem( index, value );
			} 
		} 

		public void RemoveAt( int index ) { 
			this.ListRemoveAt( index ); 
		} 

		public void Insert( int index, FtpItemInfo value ) { 
			this.ListInsert( index, value ); 
		} 

		public void Remove( FtpItemInfo value ) { 
			this.ListRemove( value ); 
		} 

		/// <summary>
		/// A fixed-size list must keep its Count. Clearing it therefore replaces every slot with
		/// the Empty sentinel instead of removing entries.
		/// </summary>
		public void Clear() { 
			if( this.IsFixedSize ) 
			{ 
				for( int i = 0; i < this.Count; i++ ) { 
					this[ i ] = FtpItemInfo.Empty; 
				} 
			} 
			else 
			{ 
				this.ListClear(); 
			} 
		} 

		public int Add( FtpItemInfo value ) { 
			return this.ListAdd( value ); 
		} 

		public void AddRange( FtpItemInfo [] values ) { 
			foreach( FtpItemInfo item in values ) { 
				this.Add( item ); 
			} 
		} 

		/// <summary>
		/// ParseListing calls this after filling the result. There is no matching method to undo
		/// it.
		/// </summary>
		internal void Freeze() { 
			mg_fixedSize = true; 
			mg_readOnly = true; 
		} 

		protected override void OnValidate( object value ) { 
			base.OnValidate( value ); 

			// `is` is false for null, so null values are rejected here along with items of other
			// types.
			if( value is FtpItemInfo == false ) { 
				throw new System.ArgumentException("Only FtpItemInfo types can be added to an FtpItemInfoList.", "value"); 
			} 
		} 

		private bool mg_fixedSize; 
		private bool mg_readOnly; 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Builds the license object for this assembly. It reports three accepted product entries, each
	/// with the same lower version and a minimum taken from a shared constant.
	/// </summary>
	internal class FtpLicense: Xceed.Utils.Licensing.XceedLicense { 
		public static Xceed.Utils.Licensing.XceedLicense CreateLicense( string licenseKey, System.Type licenserType ) { 
			Xceed.Utils.Licensing.XceedLicense license = new FtpLicense(); 
			license.Initialize( licenseKey, licenserType ); 

			// If Initialize leaves no key, or an empty one, the method returns null instead of the
			// license, so callers must check for null.
			if( ( license.LicenseKey == null ) || ( license.LicenseKey.Length == 0 ) ) { 
				return null; 
			} 

			return license; 
		} 

		private FtpLicense() { 
		} 

		protected override Xceed.Utils.Licensing.XceedLicense.ProductVersion [] AllowedVersions { 
			get { 
				return new Xceed.Utils.Licensing.XceedLicense.ProductVersion[] 
					{ 
						new Xceed.Utils.Licensing.XceedLicense.ProductVersion( Xceed.Utils.Licensing.LicenseProduct.XceedFtpNET, new Xceed.Utils.Licensing.XceedLicense.VersionNumber( "6.3" ), new Xceed.Utils.Licensing.XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ), 
						new Xceed.Utils.Licensing.XceedLicense.ProductVersion( Xceed.Utils.Licensing.LicenseProduct.XceedZipNET, new Xceed.Utils.Licensing.XceedLicense.VersionNumber( "6.3" ), new Xceed.Utils.Licensing.XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ), 
						new Xceed.Utils.Licensing.XceedLicense.ProductVersion( Xceed.Utils.Licensing.LicenseProduct.XceedZipNETSfx, new Xceed.Utils.Licensing.XceedLicense.VersionNumber( "6.3" ), new Xceed.Utils.Licensing.XceedLicense.VersionNumber( _XceedVersionInfo.DMSMinVersion ) ), 
					};
			} 
		} 

		protected override System.Type LicenseeType { 
			get { 
				// Tells the base license class which type to inspect as the licensee.
				return typeof( Licenser ); 
			} 
		} 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Defines the contract for parsing one line, which every concrete parser follows. CreateItem
	/// is virtual so a subclass can supply its own FtpItemInfo subtype. The DOS, Unix and VMS
	/// parsers call it, but the machine-listing parser creates its item directly.
	/// </summary>
	public abstract class FtpListingParser { 
		internal bool IsDefaultParser { 
			get { 
				return m_isDefaultParser; 
			} 

			set { 
				// Only stored here. Nothing in this class reads the flag.
				m_isDefaultParser = value; 
			} 
		} 

		public virtual FtpItemInfo CreateItem() { 
			return new FtpItemInfo(); 
		} 

		public abstract FtpItemInfo ParseLine( string line ); 

		protected FtpListingParser() { 
		} 

		private bool m_isDefaultParser; 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// A typed list of parsers that also runs them. ParseListing treats the parser at the highest
	/// index as the first one to try on each line.
	/// </summary>
	public class FtpListingParserList: Xceed.Utils.Collections.ListBase { 
		internal FtpListingParserList() { 
		} 

		internal FtpListingParserList( bool fixedSize, bool readOnly ) { 
			m_fixedSize = fixedSize; 
			m_readOnly = readOnly; 
		} 

		internal FtpListingParserList( FtpListingParser [] values, bool fixedSize, bool readOnly ) { 
			AddRange( values ); 
			m_fixedSize = fixedSize; 
			m_readOnly = readOnly; 
		} 

		internal FtpListingParserList( FtpListingParserList template ): base( template ) { 
		} 

		public override bool IsFixedSize { 
			get {
					return m_fixedSize;
			} 
		} 

		public override bool IsReadOnly { 
			get {
					return m_readOnly;
			} 
		} 

		public bool Contains( FtpListingParser value ) { 
			return this.ListContains( value ); 
		} 

		public int IndexOf( FtpListingParser value ) { 
			return this.ListIndexOf( value ); 
		} 

		public FtpListingParser this [ int index ] {
			get {
				return (FtpListingParser)ListGetItem( index );
			}
			set {
				this.ListSetItem( index, value );
			} 
		} 

		public void RemoveAt( int index ) { 
			this.ListRemoveAt( index ); 
		} 

		public void Insert( int index, FtpListingParser value ) { 
			this.ListInsert( index, value ); 
		} 

		public void Remove( FtpListingParser value ) { 
			this.ListRemove( value ); 
		} 

		public void Clear() { 
			this.ListClear(); 
		} 

		public int Add( FtpListingParser value ) { 
			return this.ListAdd( value ); 
		} 

		public void AddRange( FtpListingParser [] values ) { 
			foreach( FtpListingParser item in values ) { 
				this.Add( item ); 
			} 
		} 

		/// <summary>
		/// Wraps the array in a StringList, built with both constructor flags set to true, then
		/// uses the StringList overload.
		/// </summary>
		public FtpItemInfoList ParseListing( string [] lines ) { 
			StringList list = new StringList( lines, true, true ); 
			return ParseListing( list ); 
		} 

		/// <summary>
		/// Builds a new FtpItemInfoList and freezes it. The same parser list can run any number of
		/// times, because the failure counts live only in this call's selectors.
		/// </summary>
		public FtpItemInfoList ParseListing( StringList lines ) { 
			//Create a private collection of FtpListingParsers 
			// So that can be modified while enumerating 
			System.Collections.ArrayList selectors = new System.Collections.ArrayList(); 

			foreach( FtpListingParser parser in this ) { 
				// Each parser gets a new ParserSelector, so failure counts start at zero on every
				// call, and removing a selector never changes this collection.
				selectors.Add( new ParserSelector( parser ) ); 
			} 

			FtpItemInfoList items = new FtpItemInfoList(); 
			bool successfullAtLeastOnce = false; 
			int lineCount = lines.Count; 

			//loop one extra time in order to get a last call with a null line 
			// in case the parser needs to do a last adjustment to the current parsed item when listing has ended 
			for( int lineIndex = 0; lineIndex <= lineCount; lineIndex++ ) { 
				// The extra pass sends null to every parser. Stateless parsers return null for it,
				// which counts as one more failure for each.
				string currentLine = ( lineIndex == lineCount ) ? null : lines[ lineIndex ]; 

				//Choose a type of ListingParser from selectors 
				FtpItemInfo selectedItem = null; 

				// Walking backwards keeps RemoveAt from skipping the next selector, and it means
				// later-added parsers are asked first. With [Unix, DOS] and a DOS-format line, DOS
				// answers first and its item is kept, while Unix returns null and its failure
				// count rises.
				for( int selectorIndex = selectors.Count - 1; selectorIndex >= 0; selectorIndex-- ) { 
					ParserSelector selector = selectors[ selectorIndex ] as ParserSelector; 

					FtpItemInfo parsedItem = selector.ParseLine( currentLine ); 

					if( parsedItem == null ) { 
						// A parser is pruned only after some parser has parsed at least one line,
						// only while another selector remains, and only once its total (not
						// consecutive) null count is above 4. That means on its fifth failure.
						if( successfullAtLeastOnce && selectors.Count > 1 && selector.FailureCount > 4 ) { 
							selector = null; 
							selectors.RemoveAt( selectorIndex ); 
						} 
					} 
					else if( ! parsedItem.IsEmpty ) { 
						//one of the parsers was able to parse the line 
						successfullAtLeastOnce = true; 
					} 

					if( parsedItem != null ) { 
						//as soon as a parsed item is found return that one. 
						if( ( selectedItem == null ) || selectedItem.IsEmpty ) { 
							selectedItem = parsedItem; 
						} 
					} 
				} 

				//A parser can report a line to be discarded by returning an empty FtpItemInfo. 
				bool validLine = ( selectedItem != null ) && ( ! selectedItem.IsEmpty ); 

				//If no parser was successfull at parsing the line. 
				//Return an item with default settings. in this case item.name = "". 
				if( ( ! validLine ) && ( currentLine != null ) ) { 
					// A line no parser matched still produces a blank item (name "", size -1) that
					// goes to the event with valid set to false. A handler can fill it in and set
					// Valid to keep it.
					selectedItem = new FtpItemInfo(); 
				} 

				if( ( selectedItem != null ) && ( ! selectedItem.IsEmpty ) ) { 
					// This runs only for real items, including one returned on the final null
					// pass, which is reported with string.Empty as its line text.
					this.OnParsingListingLine( selectedItem, ( currentLine == null ) ? string.Empty : currentLine, ref validLine ); 
				} 

				if( validLine ) { 
					// Only lines marked valid after the event are added. Empty sentinels never
					// reach the result.
					items.Add( selectedItem ); 
				} 
			} 

			// Callers receive a result they cannot change.
			items.Freeze(); 
			return items; 
		} 

		public event ParsingListingLineEventHandler ParsingListingLine; 

		protected virtual void OnParsingListingLine( FtpItemInfo item, string line, ref bool valid ) { 
			// Copying the delegate to a local means a handler that unsubscribes while this runs
			// cannot turn the field null between the check and the call.
			ParsingListingLineEventHandler eventListeners = this.ParsingListingLine; 

			if( eventListeners != null ) { 
				ParsingListingLineEventArgs args = new ParsingListingLineEventArgs( item, line, valid ); 

				eventListeners.Invoke( this, args ); 

				// All handlers share one args object. The value left after the last handler
				// decides whether the item is kept.
				valid = args.Valid; 
			} 
		} 

		protected override void OnValidate( object value ) { 
			base.OnValidate( value ); 

			if( value is FtpListingParser == false ) { 
				throw new System.ArgumentException("Only FtpListingParser types can be added to an FtpListingParserList.", "value"); 
			} 
		} 

		/// <summary>
		/// Pairs a parser with the number of times it returned null during one ParseListing call.
		/// The list uses that count to prune parsers.
		/// </summary>
		private class ParserSelector { 
			public ParserSelector( FtpListingParser parser ) { 
				if( parser == null ) { 
					throw new System.ArgumentNullException( "parser" ); 
				} 

				mg_parser = parser; 
			} 

			public FtpItemInfo ParseLine( string line ) { 
				FtpItemInfo item = mg_parser.ParseLine( line ); 

				if( item == null ) 
				{ 
					// Only null counts as a failure. An Empty result is treated as "recognized"
					// and does not raise the count.
					mg_failureCount++; 
				} 

				return item; 
			} 

			public int FailureCount { 
				get { 
					return mg_failureCount; 
				} 
			} 

			private FtpListingParser mg_parser; 
			private int mg_failureCount = 0; 
		} // EndOf Class ParserSelector 

		private bool m_fixedSize; 
		private bool m_readOnly; 
	} // EndOf Class FtpListingParserList 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Reads machine-format listing lines: semicolon-terminated name=value facts, one space, then
	/// the path, such as "type=file;size=1024; report.txt". Fact names are looked up without regard
	/// to case.
	/// </summary>
	public class FtpMachineListingParser: FtpListingParser { 
		public static readonly string Size = "Size"; 
		public static readonly string Modify = "Modify"; 
		public static readonly string Create = "Create"; 
		public static readonly string Type = "Type"; 
		public static readonly string Unique = "Unique"; 
		public static readonly string Perm = "Perm"; 
		public static readonly string Lang = "Lang"; 
		public static readonly string MediaType = "Media-Type"; 
		public static readonly string CharSet = "CharSet"; 

		public FtpMachineListingParser() : base() { 
		} 

		public override FtpItemInfo ParseLine( string line ) { 
			if( line == null ) { 
				return null; 
			} 

			// Leading spaces are trimmed, then the first space ends the facts, so paths may
			// contain spaces. A line with no space throws instead of returning null, and that
			// exception leaves ParseListing.
			line = line.TrimStart(' '); 

			int separatorIndex = line.IndexOf( ' ', 0 ); 

			if( separatorIndex == -1 ) { 
				throw new System.ArgumentException("line is not a valid maching listing line. Missing path space separator"); 
			} 

			string factsString = line.Substring( 0, separatorIndex ); 
			string pathString = line.Substring( ( separatorIndex + 1 ) ); 

			System.Collections.Generic.Dictionary< string, string > factsDictionary = 
				new System.Collections.Generic.Dictionary< string, string >( new StringInsensitiveComparer() ); 

			if( factsString.Length > 0 ) { 
				// StrictSplit keeps empty tokens. "type=file;size=10;" gives ["type=file",
				// "size=10", ""], and the empty last token is dropped below.
				System.Collections.Generic.List< string > facts = FtpMachineListingParser.StrictSplit( factsString, ';' ); 

				//remove the last since it will always be empty 
				facts.RemoveAt( facts.Count - 1 ); 

				foreach( string fact in facts ) { 
					// Only the first two '=' tokens are used. A fact with no '=' makes
					// tokenList[1] throw, and a fact name that appears twice makes Dictionary.Add
					// throw.
					System.Collections.Generic.List< string > tokenList = FtpMachineListingParser.StrictSplit( fact, '=' ); 
					factsDictionary.Add( tokenList[0], tokenList[1] ); 
				} 
			} 

			//Parse the facts into an FtpItemInfo 
			System.Nullable< System.DateTime > modify = null; 
			System.Nullable< System.DateTime > create = null; 
			System.Nullable< long > size = null; 

			// Without a Type fact the line cannot be classified, so the method throws instead of
			// returning null.
			if( ! factsDictionary.TryGetValue( FtpMachineListingParser.Type, out string factValue ) ) { 
				throw new System.InvalidOperationException("The \"Type\" fact must be present when using the machine listing method."); 
			} 

			FtpItemType type; 

			// "dir" and "file" are compared without regard to case. Any other type value returns
			// Empty, so the parser list drops the line without counting a failure.
			if( string.Compare( "dir", factValue, true ) == 0 ) { 
				type = FtpItemType.Folder; 
			} 
			else if( string.Compare( "file", factValue, true ) == 0 ) { 
				type = FtpItemType.File; 
			} 
			else { 
				//Facts that do not reference files or folders will be ignored 
				return FtpItemInfo.Empty; 
			} 

			// Only the last path segment is kept as the name. Directory parts are removed.
			string fileName = System.IO.Path.GetFileName( pathString ); 

			if( factsDictionary.TryGetValue( FtpMachineListingParser.Modify, out factValue ) ) { 
				modify = FtpMachineListingParser.ParseDateTime( factValue ); 
			} 

			if( factsDictionary.TryGetValue( FtpMachineListingParser.Create, out factValue ) ) { 
				create = FtpMachineListingParser.ParseDateTime( factValue ); 
			} 

			if( factsDictionary.TryGetValue( FtpMachineListingParser.Size, out factValue ) ) { 
				// The default integer style allows surrounding whitespace and a sign. A value
				// below -1 is then rejected by the Size setter.
				size = long.Parse( factValue, System.Globalization.CultureInfo.InvariantCulture ); 
			} 


			// Built directly, not through CreateItem, so an override of CreateItem does not affect
			// this parser.
			FtpItemInfo result = new FtpItemInfo(); 

			result.Type = type; 
			result.Name = fileName; 

			if( modify != null ) { 
				// Only LastWrite is set. Because DateTime is never assigned, the item's DateTime
				// returns this value.
				result.LastWrite = (System.DateTime)modify; 
			} 

			if( create != null ) { 
				result.Created = (System.DateTime)create; 
			} 

			if( size != null ) { 
				result.Size = (long)size; 
			} 

			return result; 
		} 

		/// <summary>
		/// Looks for a fact in a feature list such as "Type*;Size;Modify*;". A '*' after a name
		/// means the fact is active. Available stays false when the fact is not listed.
		/// </summary>
		internal static void ExtractFactInfo(string factsFeatureString, string fact, out bool available, out bool active) { 
			if(factsFeatureString == null ) { 
				throw new System.ArgumentNullException("factsFeatureString"); 
			} 

			if(fact == null) { 
				throw new System.ArgumentNullException("fact"); 
			} 

			factsFeatureString = factsFeatureString.TrimStart(' '); 

			// Putting ';' first lets the first fact match the same ";name;" pattern as the others.
			// A fact matches only when a ';' follows it.
			factsFeatureString = ";" + factsFeatureString; 

			string substring = ";" + fact + "*;"; 

			// Example: with features "Type*;Size;" and fact "size", the starred search fails. The
			// plain search then finds ";size;" ignoring case, so available is true and active is
			// false.
			if(factsFeatureString.IndexOf( substring, System.StringComparison.InvariantCultureIgnoreCase ) >= 0) { 
				available = true; 
				active = true; 
				return; 
			} 

			substring = ";" + fact + ";"; 

			if(factsFeatureString.IndexOf( substring, System.StringComparison.InvariantCultureIgnoreCase ) >= 0) { 
				available = true; 
				active = false; 
				return; 
			} 

			available = false; 
			active = false; 
		} 

		/// <summary>
		/// Splits on every separator and keeps empty tokens. "a;b;" gives ["a", "b", ""], and ""
		/// gives [""].
		/// </summary>
		private static System.Collections.Generic.List< string > StrictSplit( string str, char separator ) { 
			System.Collections.Generic.List< string > splitList = new System.Collections.Generic.List< string >(); 

			int beginIndex = 0; 
			int endIndex = 0; 

			// Using <= instead of < gives one more pass after a trailing separator, and that pass
			// produces the final empty token.
			while( beginIndex <= str.Length ) { 
				endIndex = str.IndexOf( separator, beginIndex ); 

				if( endIndex == -1 ) { 
					endIndex = str.Length; 
				} 

				string tokenString = str.Substring( beginIndex, endIndex - beginIndex ); 
				beginIndex = endIndex + 1; 

				splitList.Add( tokenString ); 
			} 

			return splitList; 
		} 

		/// <summary>
		/// Reads a 14-digit UTC timestamp, with optional fraction digits after position 15, and
		/// returns it in local time.
		/// </summary>
		private static System.DateTime ParseDateTime( string dateTime ) { 
			// Length 15 is rejected because it would mean a separator with no digits after it.
			// Shorter strings cannot hold all six fields.
			if( dateTime.Length < 14 || dateTime.Length == 15 ) { 
				throw new FtpInternalException("Unexpected date/time format for fact"); 
			} 

			//date/time has the form YYYYMMDDHHMMSS[.FFF] where 
			//FFF is optional decimal digits 
			try { 
				int year = int.Parse( dateTime.Substring( 0, 4 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int month = int.Parse( dateTime.Substring( 4, 2 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int day = int.Parse( dateTime.Substring( 6, 2 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int hour = int.Parse( dateTime.Substring( 8, 2 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int minute = int.Parse( dateTime.Substring( 10, 2 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int second = int.Parse( dateTime.Substring( 12, 2 ), System.Globalization.CultureInfo.InvariantCulture ); 
				int millisecond = 0; 

				if( dateTime.Length > 15 ) { 
					// The digits after position 15 are read as a fraction and floored to
					// milliseconds: "5" gives 500 and "1234" gives 123. The character at position
					// 14 is skipped and not checked.
					millisecond = System.Convert.ToInt32( System.Math.Floor( decimal.Parse("0." + dateTime.Substring(15), System.Globalization.CultureInfo.InvariantCulture) * 1000 ) ); 
				} 

				System.DateTime result = 
					new System.DateTime( year, month, day, hour, minute, second, millisecond, 
					  System.DateTimeKind.Utc ); 
				// The value is built as UTC and returned in local time, so results depend on the
				// machine's time zone.
				return result.ToLocalTime(); 
			} 
			catch( System.Exception ex ) { 
				// Any parse or range error, such as month 13, is wrapped in FtpInternalException
				// with the original as its inner exception.
				throw new FtpInternalException("Unexpected date/time format for fact", ex); 
			} 
		} 

		/// <summary>
		/// Hashes by length only, so keys of equal length share a bucket. null hashes to 0.
		/// </summary>
		private class StringInsensitiveComparer : System.Collections.Generic.IEqualityComparer<string> { 
			public bool Equals( string x, string y ) { 
				return string.Equals(x, y, System.StringComparison.InvariantCultureIgnoreCase); 
			} 

			public int GetHashCode( string obj ) { 
				if( obj == null ) { 
					return 0; 
				} 

				return obj.Length; 
			} 
		} 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Collects the lines of one server reply. A multi-line reply starts with a code such as "150-"
	/// and ends with the same code followed by a space. AddLine checks that Type is Incomplete, and
	/// nothing here sets the type before SetType, so a new reply depends on Incomplete being the
	/// type's default.
	/// </summary>
	public class FtpReply { 
		private FtpReplyType m_type; 
		private int m_replyCode; 
		private StringList m_lines = new StringList(); 
		private string m_lastLine = string.Empty; 

		internal FtpReply() { 
		} 

		public StringList Lines { 
			get { 
				// Callers get a frozen copy. Changing it cannot alter the reply's own lines.
				StringList result = new StringList( m_lines ); 
				result.Freeze(); 
				return result; 
			} 
		} 

		public string Message { 
			get { 
				return m_lastLine; 
			} 
		} 

		public int ReplyCode { 
			get { 
				return m_replyCode; 
			} 
		} 

		public FtpReplyType Type { 
			get { 
				return m_type; 
			} 
		} 

		public override string ToString() { 
			return m_lines.ToString(); 
		} 

		internal void AddLine( string line ) { 
			this.CheckType( FtpReplyType.Incomplete ); 

			// Null and empty lines are ignored and do not change the reply.
			if( string.IsNullOrEmpty( line ) ) { 
				return; 
			} 

			//Check if the line is the last line of the reply 
			int replyCode = -1; 
			bool isFinalLine = false; 

			try { 
				// A line shorter than three characters throws IndexOutOfRangeException. The empty
				// catch absorbs it, leaving replyCode at -1 and the line marked as not final.
				if( char.IsDigit( line[0] ) && 
				    char.IsDigit( line[1] ) && 
				    char.IsDigit( line[2] ) ) { 
					replyCode = int.Parse( line.Substring( 0, 3 ), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 

					// "250 OK" and "250" are final lines. "250-Start" is a continuation.
					if( line.Length == 3 || line[3] == ' ' ) { 
						isFinalLine = true; 
					} 
				} 
			} 
			catch { 
			} 

			// The first line sets the reply code, even when it has no numeric code (-1). After
			// that, only a final line is checked, and it must repeat that code: "150-…" followed
			// by "226 …" throws.
			if( m_lines.Count == 0 ) { 
				m_replyCode = replyCode; 
			} 
			else if( isFinalLine ) { 
				if( m_replyCode != replyCode ) { 
					throw new System.ArgumentException( System.String.Format( "This final line's reply code ({0}) does not match the first line's reply code ({1}).", replyCode, m_replyCode ) ); 
				} 
			} 

			// The line is stored first. Once the final line sets a type, any later AddLine fails
			// the Incomplete check.
			m_lines.AddOne( line ); 

			if( isFinalLine ) { 
				// "226 Done" gives Message "Done". A bare "226" gives an empty Message.
				if( line.Length > 4 ) { 
					m_lastLine = line.Substring( 4, line.Length - 4 ); 
				} 
				else { 
					m_lastLine = string.Empty; 
				} 

				SetType(); 
			} 
		} 

		private void CheckType( FtpReplyType expectedType ) { 
			if( m_type != expectedType ) { 
				throw new FtpInvalidStateException( System.String.Format( "FtpReply type is not as expected for this operation. Expected '{0}'. Got '{1}'", expectedType, m_type ) ); 
			} 
		} 

		private void SetType() { 
			this.CheckType( FtpReplyType.Incomplete ); 

			// The first digit picks the class and the second must be 0–5. So 550 is
			// PermanentNegativeCompletion and 226 is PositiveCompletion, while 560, 600 and -1 are
			// all Invalid.
			if( m_replyCode >= 500 && m_replyCode <= 559 ) { 
				m_type = FtpReplyType.PermanentNegativeCompletion; 
				return; 
			} 
			else if( m_replyCode >= 400 && m_replyCode <= 459 ) { 
				m_type = FtpReplyType.TransientNegativeCompletion; 
				return; 
			} 
			else if( m_replyCode >= 300 && m_replyCode <= 359 ) { 
				m_type = FtpReplyType.PositiveIntermediate; 
				return; 
			} 
			else if( m_replyCode >= 200 && m_replyCode <= 259 ) { 
				m_type = FtpReplyType.PositiveCompletion; 
				return; 
			} 
			else if( m_replyCode >= 100 && m_replyCode <= 159 ) { 
				m_type = FtpReplyType.PositivePreliminary; 
				return; 
			} 

			m_type = FtpReplyType.Invalid; 
			return; 
		} 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Reads "ls -l" style lines: a type character, three permission triples, one to three fields,
	/// size, month name, day, then either a year or a time, then the name. Lines that do not match
	/// give null.
	/// </summary>
	public class FtpUnixListingParser: FtpListingParser { 
		private const string Months = @"JANFEBMARAPRMAYJUNJULAUGSEPOCTNOVDEC"; 
		private const string Expression = @"^(?<type>[-dl])([-rA][-w][-xsStT]){3}\s+(.+\s+){1,3}(?<size>\d+)\s+(?<month>Jan|Feb|Mar|Apr|May|Jun|Jul|Aug|Sep|Oct|Nov|Dec)\s+(?<day>\d{1,2})\s+((?<year>\d{4})|(?<time>\d{1,2}:\d{2}))\s+(?<name>.+)$"; 
		private static System.Text.RegularExpressions.Regex mg_regex = new System.Text.RegularExpressions.Regex( Expression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled ); 

		public FtpUnixListingParser() { 
		} 

		public override FtpItemInfo ParseLine( string line ) { 
			if( line == null ) { 
				return null; 
			} 

			System.Text.RegularExpressions.Match match = mg_regex.Match( line ); 

			if( ! match.Success ) { 
				return null; 
			} 

			System.Text.RegularExpressions.Group group_type  = match.Groups["type"]; 
			System.Text.RegularExpressions.Group group_size  = match.Groups["size"]; 
			System.Text.RegularExpressions.Group group_month = match.Groups["month"]; 
			System.Text.RegularExpressions.Group group_day   = match.Groups["day"]; 
			System.Text.RegularExpressions.Group group_year  = match.Groups["year"]; 
			System.Text.RegularExpressions.Group group_time  = match.Groups["time"]; 
			System.Text.RegularExpressions.Group group_name  = match.Groups["name"]; 

			if( !( group_type.Success && 
				   group_size.Success && 
				   group_month.Success && 
				   group_day.Success && 
				   ( group_year.Success || group_time.Success ) && 
				   group_name.Success ) ) { 
				return null; 
			} 

			FtpItemInfo item = this.CreateItem(); 

			int currentDay = System.DateTime.Now.Day; 
			int currentMonth = System.DateTime.Now.Month; 
			// The month comes from its position in Months: "Mar" becomes "MAR", found at index 6,
			// and 6 / 3 + 1 = 3.
			int month = FtpUnixListingParser.Months.IndexOf( group_month.Value.ToUpper( System.Globalization.CultureInfo.InvariantCulture ) ) / 3 + 1; 
			int day = int.Parse( group_day.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 
			int year = System.DateTime.Now.Year; 

			System.DateTime date = System.DateTime.MinValue; 

			if( group_year.Success ) { 
				//Year available, use it 
				try { 
					// An impossible date such as "Feb 30 2010" throws inside the try, and the item
					// gets DateTime.MinValue.
					date = new System.DateTime( int.Parse( group_year.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ), month, day ); 
				}			 
				catch( System.Exception ) { 
					date = System.DateTime.MinValue; 
				} 
			} 
			else { 
				//No year available, us the current year 

				//If the month is greater than the current month 
				// Or if equal months with greater day 
				// Use previous year 
				if( currentMonth < month ) { 
					year--; 
				} 
				else if( currentMonth == month && currentDay < day ) { 
					year--; 
				} 

				try { 
					date = new System.DateTime( year, month, day ); 

					// as a last check, if the current date is more the 1 month after 
					// consider the date corresponds to a file ending in the previous year 
					if( date > System.DateTime.Now.AddMonths( 1 ) ) { 
						date = date.AddYears( -1 ); 
					} 
				
					// group_time must have matched here, because the pattern requires either a
					// year or a time.
					date = date.Add( System.DateTime.Parse( group_time.Value, System.Globalization.CultureInfo.InvariantCulture ).TimeOfDay ); 
				}			 
				catch( System.Exception ) { 
					date = System.DateTime.MinValue; 
				} 
			} 

			// Dates that could not be built are stored as MinValue instead of rejecting the line.
			item.DateTime = date; 
			item.Name = group_name.Value.TrimEnd( ' ' ); 
			item.Size = long.Parse( group_size.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 

			switch( group_type.Value ) { 
				case "d": 
					item.Type = FtpItemType.Folder; 
					break; 

				case "-": 
					item.Type = FtpItemType.File; 
					break; 

				case "l": { 
					// For links the name is cut at " -> ": "lib -> /usr/lib" becomes "lib". If the
					// arrow is missing, the whole name is kept.
					item.Type = FtpItemType.Link; 

					//extract the linked to name from the listing line 
					int index = item.Name.IndexOf(" -> "); 

					if( index == -1 ) { 
						break; 
					} 

					item.Name = item.Name.Substring( 0, index ); 
					break; 
				} 

				default: 
					item.Type = FtpItemType.Unknown; 
					break; 
			} 

			return item; 
		} 
	} 
}

namespace Xceed.Ftp { 
	/// <summary>
	/// Reads VMS listings, where one entry may cover two lines: the name with ";version", and then
	/// size, date and time. m_incompleteEntry carries a named entry to the next matching line, so
	/// each instance has state and the order of calls matters.
	/// </summary>
	public class FtpVmsListingParser: FtpListingParser { 
		public FtpVmsListingParser() { 
		} 

		public override FtpItemInfo ParseLine( string line ) { 
			if( line == null ) { 
				return null; 
			} 

			// Every part of the pattern is optional, so a blank or whitespace-only line also
			// matches, with neither a name nor details.
			System.Text.RegularExpressions.Match match = FtpVmsListingParser.mg_regex.Match( line ); 

			if( ! match.Success ) { 
				return null; 
			} 

			System.Text.RegularExpressions.Group group_name  = match.Groups["name"]; 
			System.Text.RegularExpressions.Group group_size  = match.Groups["size"]; 
			System.Text.RegularExpressions.Group group_day   = match.Groups["day"]; 
			System.Text.RegularExpressions.Group group_month = match.Groups["month"]; 
			System.Text.RegularExpressions.Group group_year  = match.Groups["year"]; 
			System.Text.RegularExpressions.Group group_time  = match.Groups["time"]; 

			//If there is no name available, it is most probably the second 
			//line of a VMS listing 
			FtpItemInfo item = null; 

			if( ! group_name.Success ) { 
				// A line with no name continues the pending entry, if there is one.
				item = m_incompleteEntry; 
			} 
			else { 
				item = this.CreateItem(); 
				item.Name = group_name.Value.TrimEnd( ' ' ); 
			} 

			// The pending entry is cleared on every matching line. A non-matching line returns
			// null earlier and leaves it in place.
			m_incompleteEntry = null; 

			//If current item is not null, validate other fields 
			if( item == null ) { 
				// Details with no name and no pending entry are rejected as a failure.
				return null; 
			} 

			if( ! ( group_size.Success && group_day.Success && group_month.Success && group_year.Success && group_time.Success ) ) { 
				// When the name is known but the details are not, the entry waits for the next
				// line. Empty tells the list to drop this line without counting a failure. A blank
				// line keeps the entry waiting.
				m_incompleteEntry = item; 
				return FtpItemInfo.Empty; 
			} 

			//All data needed to complete item is available, set these other properties. 
			long size = long.Parse( group_size.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ) * 512; 
			int month = FtpVmsListingParser.Months.IndexOf( group_month.Value.ToUpper( System.Globalization.CultureInfo.InvariantCulture ) ) / 3 + 1 ; 
			int day = int.Parse( group_day.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 
			int year = int.Parse( group_year.Value, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture ); 

			// Two-digit years below 70 become 2000s and 70–99 become 1900s, so "69" gives 2069 and
			// "70" gives 1970.
			if( year < 70 ) { 
				year += 2000; 
			} 
			else if( year < 100 ) { 
				year += 1900; 
			} 

			// An invalid day for the month throws here. This method does not catch it.
			System.DateTime date = new System.DateTime( year, month, day ); 

			if( group_time.Success ) { 
				date = date.Add( System.DateTime.Parse( group_time.Value, System.Globalization.CultureInfo.InvariantCulture ).TimeOfDay ); 
			} 

			item.Size = size; 
			item.DateTime = date; 

			return item; 
		} 

		private const string Months = @"JANFEBMARAPRMAYJUNJULAUGSEPOCTNOVDEC"; 
		private const string expression = @"^((?<name>\S+);\d+)?\s*((?<size>\d+)(/\d+)?\s+(?<day>\d{1,2})[-/](?<month>JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)[-/](?<year>\d{2}|\d{4})\s+(?<time>\d{1,2}:\d{2}(:\d{2}(\.\d{2})?)?)(\s+\[\S+\]\s+\(\S*\))?\s*)?$"; 
		private static System.Text.RegularExpressions.Regex mg_regex = new System.Text.RegularExpressions.Regex( expression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled ); 
		/// <summary>
		/// Stores the named entry that is still waiting for its details line. It is set only when a
		/// name arrives without details.
		/// </summary>
		private FtpItemInfo m_incompleteEntry = null; 
	} 
}
