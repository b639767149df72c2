/*
 * Lists horizontal alignment choices with German display names, some with icon keys; Default and
 * General are both 0, so they are one and the same value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.Content.Library.Templates;

public enum HorizontalAlignments
{
	[Raldero.Types.Attributes.EnumIcon("symbol-forbidden-small")]
	[Display(Name="Vorgabe")]
    Default = 0,
	/// <summary>
	/// General shares 0 with Default, so a stored or compared 0 cannot tell the two apart, and
	/// converting 0 back to a name yields only one of them.
	/// </summary>
	[Display(Name="Standard")]
	General = 0,
	[Raldero.Types.Attributes.EnumIcon("text-align-left-small")]
	[Display(Name="Links (Einzug)")]
	Left = 1,
	[Raldero.Types.Attributes.EnumIcon("text-align-center-small")]
	[Display(Name="Zentriert")]
	Center = 2,
	[Raldero.Types.Attributes.EnumIcon("text-align-right-small")]
	[Display(Name="Rechts (Einzug)")]
	Right = 3,
	[Display(Name="Ausfüllen")]
	Fill = 4,
	[Raldero.Types.Attributes.EnumIcon("text-align-justified-small")]
	[Display(Name="Blocksatz")]
	Justify = 5,
	[Display(Name="Über Auswahl zentrieren")]
	CenterContinuous = 6,
	[Display(Name="Verteilt (Einzug)")]
	Distributed = 7
}
