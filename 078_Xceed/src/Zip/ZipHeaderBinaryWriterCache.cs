using System.IO;
using System.Text;
using Xceed.Utils.Collections;

namespace Xceed.Zip
{
  internal class ZipHeaderBinaryWriterCache : ObjectCache<BinaryWriter>
  {
    /// <summary>
    /// Each writer wraps a fixed, writable 64 KB memory stream whose buffer is exposed so callers
    /// can read the header bytes straight from it.
    /// </summary>
    protected override BinaryWriter CreateObject()
    {
      // 64k should be enough for any header. We assigned the whole buffer to the stream so it doesn't have
      // to resize
      var buffer = new byte[ 1024 * 64 ];

      var stream = new MemoryStream( buffer, 0, buffer.Length, true /*writable*/, true /*bufferIsPubliclyVisible*/ );
      return new BinaryWriter( stream, Encoding.UTF8 );
    }

    protected override void ResetObject( BinaryWriter writer )
    {
      // Rewinding is enough to reuse the writer because the length of the stream stays fixed at
      // the buffer size; callers must track how many bytes they wrote.
      writer.BaseStream.Position = 0;
    }
  }
}
