/*
 * Listing method choices Standard, MachineFormat and Automatic, numbered 0 to 2.
 */
namespace Xceed.Ftp
{
  public enum ListingMethod
  {
    Standard,
    MachineFormat,
    Automatic
  }
}
