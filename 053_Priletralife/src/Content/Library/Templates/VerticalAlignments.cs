/*
 * Lists vertical alignment choices with German display names and, for some, icon keys.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Library.Templates;

public enum VerticalAlignments
{
	[Raldero.Types.Attributes.EnumIcon("symbol-forbidden-small")]
	[Display(Name="Vorgabe")]
	Default = 0,
	/// <summary>
	/// Top shares 0 with Default, so a stored 0 reads as both; the remaining values run from 1 to
	/// 4.
	/// </summary>
	[Raldero.Types.Attributes.EnumIcon("text-vertical-align-top-small")]
	[Display(Name="Oben")]
	Top = 0,
	[Raldero.Types.Attributes.EnumIcon("text-vertical-align-center-small")]
	[Display(Name="Zentrieren")]
	Center = 1,
	[Raldero.Types.Attributes.EnumIcon("text-vertical-align-bottom-small")]
	[Display(Name="Unten")]
	Bottom = 2,
	[Display(Name="Blocksatz")]
	Justify = 3,
	[Display(Name="Verteilt")]
	Distributed = 4
}
