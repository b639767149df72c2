/*
 * Channels an invoice is sent through; Post, ePost and eMail carry Display names and icons, while
 * Papierform and Unbekannt carry none. Post, at 0, is the default.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;
public enum RechnungVersandarten
{
	[Display(ShortName = "P", Name = "Post"), 
	 EnumIcon("mail-front-filled-small", IconBrushRessourceKey = "QlYellowDark")]
	Post = 0,
	[Display(ShortName = "eP", Name = "E-Post"), 
	 EnumIcon("certtificate-mail-filled-small", IconBrushRessourceKey = "QlGreenDark")]
	ePost = 1,
	[Display(ShortName = "eM", Name = "E-Mail"), 
	 EnumIcon("mail-small", IconBrushRessourceKey = "QlBlueDark")]
	eMail = 2,
	Papierform = 3,
	Unbekannt = 4
}
