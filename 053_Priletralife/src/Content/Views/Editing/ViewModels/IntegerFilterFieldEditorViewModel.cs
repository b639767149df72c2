/*
 * Integer editor for a filter field: Value reads the base value as an int, giving 0 when it is
 * null.
 */
namespace Priletra.life.Content.Views.Editing.ViewModels
{
	public class IntegerFilterFieldEditorViewModel : FilterFieldEditorViewModel
	{
		public IntegerFilterFieldEditorViewModel(FilterFieldViewModel filterfelder)
			: base(filterfelder)
		{
		}

		public int Value
		{
			get { return (base.Value is null)? 0 : (int)base.Value; }
			set { base.Value = value; }
		}
	}
}
