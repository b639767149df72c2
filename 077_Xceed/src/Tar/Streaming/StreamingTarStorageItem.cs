/*
 * Skipping an entry reports its full block span, DataBlockCount times BlockSize, without reading
 * the source.
 */
using System.IO;

using Xceed.Utils.Storage;

namespace Xceed.Tar.Streaming
{
    internal class StreamingTarStorageItem : TarStorageItem
    {
        public override long SkipData( ReadItemsSession readItemsSession, Stream source )
        {
            return ( long )TarStorageHandler.BlockSize * ( long )this.DataBlockCount;
        }
    }
}
