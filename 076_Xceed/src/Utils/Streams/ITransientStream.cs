/*
 * Adds a settable Transient flag to a stream implementation.
 */
namespace Xceed.Utils.Streams
{
  internal interface ITransientStream
  {
    bool Transient { get; set; }
  }
}
