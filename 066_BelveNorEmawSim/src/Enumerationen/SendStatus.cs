/*
 * Marks an event as incoming, outgoing or outgoing-and-waiting. Each member has a description, an
 * icon and labels from the standard DataAnnotations Display attribute rather than Display2.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Raldero.Types.Attributes;


namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// SendStatus
/// </summary>
[SuppressMessage("Interoperability", "CA1416:Plattformkompatibilität überprüfen", Justification = "<Ausstehend>")]
public enum SendStatus { 
	/// <summary>
	/// The only member without an IconBrushRessourceKey.
	/// </summary>
	[Description("Eingehendes Ereignis")]
	[Display(Name = "Eingehendes Ereignis", ShortName = "Eingehend")]
	[EnumIcon("QlLogo14")]
	Eingehend = 0,

	[Description("Ausgehendes Ereignis")]
	[Display(Name = "Ausgehendes Ereignis", ShortName = "Ausgehend")]
	[EnumIcon("BaLogoRedIcon", IconBrushRessourceKey = "QlRedDark")]
	Ausgehend = 1,

	/// <summary>
	/// Uses the same icon and red brush as Ausgehend (1), so only the labels mark it as waiting.
	/// </summary>
	[Description("Ausgehendes Ereignis (Wartend)")]
	[Display(Name = "Ausgehendes Ereignis (Wartend)", ShortName = "Ausgehend (Wartend)")]
	[EnumIcon("BaLogoRedIcon", IconBrushRessourceKey = "QlRedDark")]
	AusgehendWartend = 2,
}
