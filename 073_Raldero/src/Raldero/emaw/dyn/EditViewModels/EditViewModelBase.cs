/*
 * Base for the edit view models: Changed raises PropertyChanged with the calling member's name by
 * default, so a property setter can notify bindings without naming itself.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.EditViewModels;

public class EditViewModelBase : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler? PropertyChanged;
	protected void Changed([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new(propertyName));
	}
}
