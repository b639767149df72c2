/*
 * Contract pairing an int FilterfeldID with an Eintrag typed as object, so it can hold a value of
 * any type, with value types boxed.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels;

public interface IFilterFieldViewModel
{
	object Eintrag { get; set; }
	int FilterfeldID { get; set; }
}
