/*
 * Serializable base for the layout settings types; subclasses inherit its disabled change
 * tracking.
 */
using System;

namespace Priletra.life.Configurator
{
	[Serializable]
	public class LayoutSettings : Raldero.Components.UI.ViewModelBase
	{
		public override string ToString()
		{
			return "Einstellungen";
		}

		protected override bool ChangeTrackingEnabled => false;
	}
}
