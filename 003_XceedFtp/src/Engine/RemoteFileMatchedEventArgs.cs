/*
 * Pairs a remote listing item with the local file it maps to; both are required, and a null for
 * either throws ArgumentNullException.
 */
using System;
using Xceed;
using Xceed.FileSystem;

namespace Xceed.Ftp.Engine
{
	internal class RemoteFileMatchedEventArgs : EventArgs
	{
		public RemoteFileMatchedEventArgs(FtpItemInfo remoteFile, AbstractFile localFile)
		{
			if (remoteFile == null)
				throw new ArgumentNullException("remoteFile");
			if (localFile == null)
				throw new ArgumentNullException("localFile");

			m_remoteFile = remoteFile;
			m_localFile = localFile;
		}

		public FtpItemInfo RemoteFile
		{
			get { return m_remoteFile; }
		}

		public AbstractFile LocalFile
		{
			get { return m_localFile; }
		}

		private FtpItemInfo m_remoteFile;
		private AbstractFile m_localFile;
	}
}
