/*
 * Tracks tar progress for one events session using three counters: current file bytes, all file
 * bytes and all items. It raises the reading-item progress event through TarEvents with one reused
 * args object. The Initialize methods set totals and reset the processed counts.
 * OnReadingTarItemProgression reports each item as it is read, and OnReadingTarItemCompletion
 * sends one final report.
 */
using System;
using System.Reflection;
using Xceed.FileSystem;

namespace Xceed.Tar
{
	public class TarEventsSession : FileSystemEventsSession
	{
		#region CONSTRUCTORS
		protected internal TarEventsSession( TarEvents events, object sender, object userData )
			: base( events, sender, userData )
		{
			m_tarEvents = events;

			m_tarCurrentFileBytes = new ProgressionInfo();
			m_tarAllFilesBytes = new ProgressionInfo();
			m_tarAllItems = new ProgressionInfo();

			// The args are built over m_tarAllItems, the same counter that
			// OnReadingTarItemProgression increments.
			m_readingTarItemProgressionArgs = new ItemProgressionEventArgs( m_tarAllItems );
		}
		#endregion

		#region PROPERTIES
		public TarEvents Events
		{
			get
			{
				return m_tarEvents;
			}
		}

		public ProgressionInfo TarAllItems
		{
			get
			{
				return m_tarAllItems;
			}
		}

		public ProgressionInfo TarAllFileBytes
		{
			get
			{
				return m_tarAllFilesBytes;
			}
		}

		public ProgressionInfo TarCurrentFileBytes
		{
			get
			{
				return m_tarCurrentFileBytes;
			}
		}
		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// Resets the count before a run; for example, InitializeTotalItems(10) gives 0 of 10.
		/// </summary>
		public void InitializeTotalItems( long totalItems )
		{
			m_tarAllItems.Processed = 0;
			m_tarAllItems.Total = totalItems;
		}

		public void InitializeTotalBytes( long totalBytes )
		{
			m_tarAllFilesBytes.Processed = 0;
			m_tarAllFilesBytes.Total = totalBytes;
		}

		public void InitializeCurrentTotalBytes( long totalBytes )
		{
			m_tarCurrentFileBytes.Processed = 0;
			m_tarCurrentFileBytes.Total = totalBytes;
		}

		public void OnReadingTarItemProgression( FileSystemItem currentItem )
		{
			// Nothing is raised or counted when no handler wants the event.
			if( m_tarEvents.WantsReadingTarItemProgression )
			{
				m_readingTarItemProgressionArgs.CurrentItem = currentItem;
				m_readingTarItemProgressionArgs.UserData = m_userData;

				try
				{
					m_tarEvents.OnReadingTarItemProgression( m_sender, m_readingTarItemProgressionArgs );
				}
				catch( Exception ex )
				{
					// Any handler exception is rethrown wrapped in TargetInvocationException.
					throw new TargetInvocationException( ex );
				}

				// Takes back user data the handler may have replaced, so it carries over to later
				// events.
				m_userData = m_readingTarItemProgressionArgs.UserData;

				// Counted after the event, so the handler sees the items processed before this
				// one; after three items, Processed is 3.
				m_tarAllItems.Processed++;
			}
		}

      public void OnReadingTarItemCompletion()
      {
         // Sends the final report only if at least one item was counted, then clears the item
         // references so the reused args hold no stale item.
         if ( this.m_tarEvents.WantsReadingTarItemProgression && m_readingTarItemProgressionArgs.AllItems.Processed > 0 )
         {
            m_readingTarItemProgressionArgs.UserData = m_userData;

            try
            {
               m_tarEvents.OnReadingTarItemProgression( m_sender, m_readingTarItemProgressionArgs );
            }
            catch( Exception ex )
            {
               throw new TargetInvocationException( ex );
            }

            m_readingTarItemProgressionArgs.CurrentItem = null;
            m_readingTarItemProgressionArgs.TargetItem = null;

            m_userData = m_readingTarItemProgressionArgs.UserData;
         }
      }
		#endregion

		#region PROTECTED FIELDS
		protected ItemProgressionEventArgs m_readingTarItemProgressionArgs;

		protected TarEvents m_tarEvents;

		protected ProgressionInfo m_tarCurrentFileBytes;
		protected ProgressionInfo m_tarAllFilesBytes;
		protected ProgressionInfo m_tarAllItems;
		#endregion
	}
}
