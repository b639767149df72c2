/*
 * Lets callers read and set a stream's Transient flag.
 */
namespace Xceed.Utils.Streams
{
  internal interface ITransientStream
  {
    bool Transient
    {
      get;
      set;
    }
  }
}
