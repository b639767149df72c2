using System;
using System.Collections;

namespace Xceed.Ftp
{
    /// <summary>
    /// When the application navigates through a folder on the remote FTP server, the GetFolderContents command is issued. 
    /// This command has two effects: query the remote FTP server for the folder contents on every FolderItem instance (like the Delete method) and
    /// change the FTP current folder (like ChangeCurrentFolder). This class allows caching of folders info in order
    /// to resolve these two issues :
    /// -querying the remote FTP server is expensive. The information for the folder can be cached and
    /// -if items needs to be retrieved (because of the caching mechanism) and the working folder is changed by the GetFolderContents command, the actual files or folder cannot be accessed.
    /// </summary>
    internal class VolatileFtpFolderInfo
    {
        public VolatileFtpFolderInfo( FtpItemInfoList items, TimeSpan duration )
        {
            this.Update( items, duration );
        }

        /// <summary>
        /// Discard sets the expiration to DateTime.MinValue, so the entry reads as expired at once.
        /// </summary>
        public bool Expired
        {
            get
            {
                return ( this.m_expiration <= DateTime.Now );
            }
        }

        public FtpItemInfo GetItemInfo( string name )
        {
            if( name == null )
                throw new System.ArgumentNullException( "name" );

            // An empty name stands for the root and gets FtpItemInfo.Empty; callers treat that as
            // the root folder.
            if( name.Length == 0 )
                return FtpItemInfo.Empty;

            lock( this.m_lock )
            {
                if( this.m_itemInfos.Contains( name ) )
                    return this.m_itemInfos[ name ] as FtpItemInfo;
            }

            return null;
        }

        public void Update( FtpItemInfoList items, TimeSpan duration )
        {
            // A zero or negative duration would make the entry expire as soon as it is stored.
            if( duration <= TimeSpan.Zero )
                throw new ArgumentException( "The duration must be greater than zero.", "duration" );

            this.m_expiration = DateTime.Now.Add( duration );

            lock( this.m_lock )
            {
                // The previous listing is replaced, not merged, so deleted items disappear.
                this.m_itemInfos.Clear();

                if( items != null )
                {
                    foreach( FtpItemInfo item in items )
                    {
                        // Hashtable.Add throws on a duplicate key, so a listing that holds the
                        // same name twice makes the update fail.
                        this.m_itemInfos.Add( item.Name, item );
                    }
                }
            }
        }

        public void Discard()
        {
            this.m_expiration = DateTime.MinValue;
        }

        private object m_lock = new object();
        private Hashtable m_itemInfos = new Hashtable();
        private DateTime m_expiration = DateTime.MinValue;
    }

}
