/*
 * Library archives and cache archives are each handled with their own inherited password. The XML
 * extraction passes a pattern for names ending in .xml in any letter case, while the other
 * decompress calls pass no pattern. All compression goes through one private overload that adds a
 * text carrying the application version.
 */
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace Priletra.life.Managers.FileSystem;

public class CompressionHelper : Raldero.Components.Helpers.CompressionHelper
{
	private static readonly Regex EmawXmlRegEx = new Regex(@"\.xml$", RegexOptions.Compiled | RegexOptions.IgnoreCase);

    public static MemoryStream ExtractEmawXmlFile(Stream InputStream)
    {
        return DecompressZipStream(InputStream, LibEncryptionPass, EmawXmlRegEx);
    }

    public static MemoryStream DecompressLibZipStream(Stream CompressedStream)
	{
		return DecompressZipStream(CompressedStream, LibEncryptionPass, null);
	}

    public static MemoryStream DecompressCacheZipStream(Stream CompressedStream)
    {
        return DecompressZipStream(CompressedStream, CacheEncryptionPass, null);
    }

    public static MemoryStream CompressLibZipStream(Stream InputStream)
	{
		// Without a name the entry is called "file"; the two-argument overload lets the caller
		// choose it.
		return CompressZipStream(InputStream, LibEncryptionPass, "file");
	}

	public static MemoryStream CompressLibZipStream(Stream InputStream, string FileName)
	{
		return CompressZipStream(InputStream, LibEncryptionPass, FileName);
	}

    public static MemoryStream CompressCacheZipStream(Stream InputStream)
    {
        return CompressZipStream(InputStream, CacheEncryptionPass, "cache");
    }

	private static MemoryStream CompressZipStream(Stream inputStream, string cacheEncryptionPass, string fileName)
	{
		return CompressZipStream(inputStream, cacheEncryptionPass, fileName, $"created by Priletra.life {App.Info.Version}");
	}
}
