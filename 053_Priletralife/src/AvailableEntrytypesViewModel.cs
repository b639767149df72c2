/*
 * Wraps an Eintragstypen value for binding and exposes its display name.
 */
using Raldero.Types.Enums;
using System;
using System.Text;
using seltania.controlsWPF;

namespace Priletra.life
{
	public class AvailableEntrytypesViewModel
	{
		private Eintragstypen _Type;

		public AvailableEntrytypesViewModel(Eintragstypen Type)
		{
			_Type = Type;
		}

		public Eintragstypen Type
		{
			get { return _Type; }
			set 
			{ 
				_Type = value;
			}
		}

		/// <summary>
		/// Computed on each read by passing Type through EnumToDiscriptionAttributeConverter.
		/// </summary>
		public string Name
		{
			get { return seltania.controlsWPF.ValueConverter.EnumToDiscriptionAttributeConverter.Instance.Convert(Type, null, typeof(Eintragstypen), null).ToString(); }
		}
	}
}
