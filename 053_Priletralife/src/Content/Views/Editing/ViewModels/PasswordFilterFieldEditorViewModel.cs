/*
 * Password editor that exposes the base value as a string; null stays null, and a non-string value
 * makes the cast throw.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels;



public class PasswordFilterFieldEditorViewModel : FilterFieldEditorViewModel
{
	public PasswordFilterFieldEditorViewModel() { }
	public PasswordFilterFieldEditorViewModel(FilterFieldViewModel feld) : base(feld) { }
	public string Value
	{
		get { return (string)base.Value; }
		set { base.Value = value; }
	}
}
