using System.ComponentModel;
using System.Xml.Serialization;
using Raldero.Types.Attributes;

namespace BelveNor.EmawSim.Enumerationen
{
	/// <summary>
	/// Rechtskreis
	/// </summary>
	public enum Rechtskreis
	{
		/// <summary>
		/// Grundsicherung für Arbeitsuchende
		/// </summary>
		[XmlEnum("SGB II")]
		[Display2(Name = "SGB II", ShortName = "SGB II")]
		[Description("SGB II")]
		SGBII = 0,

		/// <summary>
		/// Arbeitsförderung
		/// </summary>
		[XmlEnum("SGB III")]
		[Display2(Name = "SGB III", ShortName = "SGB III")]
		[Description("SGB III")]
		SGBIII = 1,
	}
}
