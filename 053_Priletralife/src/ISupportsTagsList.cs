/*
 * Exposes the offered tags as a settable array of category view models.
 */
namespace Priletra.life
{
  public interface ISupportsTagsList
  {
    CategoryDisplayViewModel[] AvailableTags { get; set; }
  }
}
