/*
 * Contract exposing a settable ID and KategorieID, both plain ints.
 */
namespace Priletra.life.Content.SdKontakt.ViewModels.Items.Filter;

public interface IFilterRegViewModel
{
  int ID { get; set; }
  int KategorieID { get; set; }
}
