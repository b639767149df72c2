/*
 * Form layout settings that add no properties; only the ToString label differs from the base.
 */
using System;
using System.ComponentModel;

namespace Priletra.life.Configurator
{
	[Serializable, DisplayName("Formularlayouteinstellungen")]
	public class FormLayoutSettings : LayoutSettings
	{
		public override string ToString()
		{
			return "n/a";
		}
	}
}
