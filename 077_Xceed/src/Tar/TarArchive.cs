using System;
using Xceed.FileSystem;
using Xceed.GZip;
using Xceed.Utils.Storage;

namespace Xceed.Tar
{
	/// <summary>
	/// Represents a Tar archive.
	/// </summary>
	/// <example>
	/// <code>
	/// 
	/// using Xceed.FileSystem;
	/// using Xceed.Tar;
	/// 
	/// // Create the TarArchive object from the file that exists on the drive.
	/// AbstractFile file = new DiskFile( @"c:\out.taz" );
	/// TarArchive tarArchive = new TarArchive( file );
	/// 
	/// FileSystemItem [] files = tarArchive.GetFiles( "*.txt" );
	/// Console.WriteLine( files.Length );
	/// 
	/// </code>
	/// </example>
	public partial class TarArchive : TarredFolder, IBatchUpdateable
	{
		#region CONSTRUCTORS

		/// <summary>
		/// Initializes a new instance of a TarArchive class.
		/// </summary>
		/// <param name="tarFile">The file where the archive is located or will be located. An ArgumentNullException is thrown if this parameter is null.</param>
		public TarArchive( AbstractFile tarFile )
			: this( FileSystemEvents.Empty, null, tarFile )
		{
		}
		#endregion

		#region PROPERTIES

		/// <summary>
		/// Static and process-wide, forwarded to StorageHandler, so it affects every archive.
		/// </summary>
		public static AbstractFolder DefaultTempFolder
		{
			get
			{
				return StorageHandler.DefaultTempFolder;
			}
			set
			{
				StorageHandler.DefaultTempFolder = value;
			}
		}

		/// <summary>
		/// Process-wide setting held on TarStorageHandler.
		/// </summary>
		public static bool IgnoreEndingHeaders
		{
			get
			{
				return TarStorageHandler.IgnoreEndingHeaders;
			}
			set
			{
				TarStorageHandler.IgnoreEndingHeaders = value;
			}
		}

		/// <summary>
		/// Per-archive temp folder, stored on this archive's storage handler.
		/// </summary>
		public AbstractFolder TempFolder
		{
			get
			{
				return this.TarHandler.TempFolder;
			}
			set
			{
				this.TarHandler.TempFolder = value;
			}
		}

		/// <summary>
		/// Gets the number of pending Add/Update/Move action.
		/// </summary>
		/// <value>A positive number if the file should be updated, zero is there are no pending actions.</value>
		public long PendingActionCount
		{
			get
			{
				// Reports the handler's reference count as the number of pending actions.
				return this.TarHandler.ReferenceCount;
			}
		}
		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Clears all cached static TarStorageHandler objects.
		/// </summary>
		/// <remarks>
		/// TarStorageHandlers objects are cached to save memory and improve speed.
		/// This feature is useful if you need to free memory by clearing the cached objects.
		/// </remarks>
		public static void ClearCachedTarHandlers()
		{
			// Handlers are cached across archives. Clearing them frees memory, and new ones are
			// created when needed.
			TarStorageHandler.ClearStorageHandlers();
		}

		#endregion

		#region PRIVATE PROPERTIES

		/// <summary>
		/// Gets the IBatchUpdateable that represents this archive.
		/// </summary>
		/// <value>A reference to this TarArchive object.</value>
		protected override IBatchUpdateable BatchUpdateable
		{
			get
			{
				return this;
			}
		}

		#endregion

		#region IBatchUpdateable Members

		/// <summary>
		/// Starts a batch update.
		/// </summary>
		public void BeginUpdate()
		{
			// With no events session, this batch raises no progress events.
			this.TarHandler.BeginUpdate( null );
		}

		/// <summary>
		/// Starts a batch update.
		/// </summary>
		/// <param name="events">FileSystemEvents that are used to receive progression events.</param>
		/// <param name="userData">Data used by the client.</param>
		public void BeginUpdate( FileSystemEvents events, object userData )
		{
			if ( events == null )
			{
				throw new ArgumentNullException( "events" );
			}

			// A new session is created per call, so Begin and End report through separate
			// sessions.
			this.TarHandler.BeginUpdate( events.CreateSession( this, userData ) );
		}

		/// <summary>
		/// Ends a batch update.
		/// </summary>
		public void EndUpdate()
		{
			this.TarHandler.EndUpdate( null );
		}

		/// <summary>
		/// Ends a batch update.
		/// </summary>
		/// <param name="events">FileSystemEvents that are used to receive progression events.</param>
		/// <param name="userData">Data used by the client.</param>
		public void EndUpdate( FileSystemEvents events, object userData )
		{
			if ( events == null )
			{
				throw new ArgumentNullException( "events" );
			}

			// Pending changes are written out when the batch ends.
			this.TarHandler.EndUpdate( events.CreateSession( this, userData ) );
		}
		#endregion
	}
}
