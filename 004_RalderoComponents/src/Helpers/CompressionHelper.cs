/*
 * Wraps streams in password-protected ZIP archives and unpacks them. Each method hands back a new
 * MemoryStream rewound to position zero, and the caller owns it. Derived classes pick the
 * password, usually one of the two stored ones.
 */
using Aspose.Zip;
using Aspose.Zip.Saving;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Raldero.Components.Helpers
{
	public class CompressionHelper
	{
		protected static readonly string CacheEncryptionPass = "<cache-encryption-password>";
		protected static readonly string LibEncryptionPass = "<lib-encryption-password>";
		/// <summary>
		/// Returns the content of only the first entry whose name matches FileFilter, or of the
		/// first entry when no filter is given. Later entries are never read.
		/// </summary>
		protected static MemoryStream DecompressZipStream(Stream CompressedStream, string EncryptionString, Regex FileFilter = null)
		{
			using (Archive archive = new Archive(CompressedStream))
			{
				foreach (var Item in archive.Entries)
				{
					if (FileFilter != null && !FileFilter.IsMatch(Item.Name))
						continue;
					MemoryStream OutputStream = new MemoryStream();
					Item.Open(EncryptionString).CopyTo(OutputStream);
					OutputStream.Seek(0, SeekOrigin.Begin);
					return OutputStream;
				}
			}
			// Reached both for an archive with no entries and for one where no entry name matches
			// the filter.
			throw new InvalidOperationException("The compressed data stream is empty.");
		}
		/// <summary>
		/// Builds an archive with one Deflate entry named FileName, protected with traditional ZIP
		/// encryption using EncryptionString, and sets ArchiveComment on the archive.
		/// </summary>
		protected static MemoryStream CompressZipStream(Stream InputStream, string EncryptionString, string FileName, string ArchiveComment)
		{
			DeflateCompressionSettings compressionSettings = new DeflateCompressionSettings();
			TraditionalEncryptionSettings encryption = new TraditionalEncryptionSettings();
			encryption.Password = EncryptionString;
			using (Archive archive = new Archive(new ArchiveEntrySettings(compressionSettings, encryption)))
			{
				using (MemoryStream Stream1 = new MemoryStream())
				{
					// The input is copied into a buffer so the entry reads from position zero,
					// whatever the input's position was. Save runs inside this using block, so the
					// buffer is still open when the entry is written.
					InputStream.CopyTo(Stream1);
					Stream1.Seek(0, SeekOrigin.Begin);
					archive.CreateEntry(FileName, Stream1);
					MemoryStream OutputStream = new MemoryStream();
					archive.Save(OutputStream, new ArchiveSaveOptions() { ArchiveComment = ArchiveComment });
					OutputStream.Seek(0, SeekOrigin.Begin);
					return OutputStream;
				}
			}
		}
	}
}
