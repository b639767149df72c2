/*
 * Overrides the object cache's factory method so each newly created cached object is an empty
 * ItemHeader.TransientData.
 */
using Xceed.Utils.Collections;

namespace Xceed.Zip
{
  internal class TransientDataCache : ObjectCache<ItemHeader.TransientData>
  {
    protected override ItemHeader.TransientData CreateObject()
    {
      return new ItemHeader.TransientData();
    }
  }
}
