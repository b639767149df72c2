/*
 * Binds one property of a data object for editing: Data is the instance, Path its dotted object
 * path, PropertyDescriptor the accessor, and PropertyActionCommand, wired in the constructor,
 * clears the value.
 */
using Raldero.Components.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Priletra.life.Configurator
{
	public class PropertyDefinitionDescriptor
	{
		public PropertyDefinitionDescriptor()
		{
			PropertyActionCommand = new RelayCommand(this.PropertyActionCommandExecuted, this.PropertyActionCommandCanExecute);
		}

		public bool PostOnEditValueChanged { get; set; }

		/// <summary>
		/// An object path of the Component property eg. "NachqualifikationTermin.ZeitVon"
		/// </summary>
		public string Path { get; set; }

		public object Data { get; set; }

		public PropertyDescriptor PropertyDescriptor { get; set; }

		public bool IsCollection { get; set; }

		public RelayCommand PropertyActionCommand { get; set; }

		public System.Collections.Generic.IEnumerable<object> AllowedValues { get; set; }

		private bool PropertyActionCommandCanExecute(object obj)
		{
			// Requires Data and Path; a null PropertyDescriptor still counts as writable because
			// null != true.
			if (Data != null && Path != null)
				return PropertyDescriptor?.IsReadOnly != true;

			return false;
		}

		private void PropertyActionCommandExecuted(object obj)
		{
			// Any other parameter is ignored; exceptions from the write are swallowed.
			if (obj?.ToString() == "RemoveValue")
			{
				try
				{
					PropertyDescriptor.SetValue(Data, null);
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
