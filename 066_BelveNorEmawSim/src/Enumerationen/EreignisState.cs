/*
 * Names the states a message can be in, each with a German description, a long and short display
 * label, and an icon with a background resource key. Two of the states also set a foreground brush
 * key. Only Empfangen has an explicit value; the rest count on from it, 0 to 11 in declaration
 * order.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Raldero.Types.Attributes;


namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// Ereigniszustände
/// </summary>
[SuppressMessage("Interoperability", "CA1416:Plattformkompatibilität überprüfen", Justification = "<Ausstehend>")]
public enum EreignisState
{
	/// <summary>
	/// Value 0, and so the default of an unset EreignisState.
	/// </summary>
	[Description("Die Nachricht wurde von Priletra empfangen, jedoch noch nicht verarbeitet.")]
	[Display2(Name = "Nachricht empfangen", ShortName = "Empfangen ")]
	[EnumIcon("symbol-ok", IconBackgroundRessourceKey = "QlGrayMedium")]
	Empfangen = 0,

	/// <summary>
	/// Gelesen gets 1 implicitly; inserting a member above it would shift this value and every
	/// later one.
	/// </summary>
	[Description("Diese Nachricht wurde von Priletra empfangen und gelesen.")]
	[Display2(Name = "Nachricht empfangen und gelesen", ShortName = "Gelesen ")]
	[EnumIcon("symbol-ok", IconBackgroundRessourceKey = "QlBlueDark")]
	Gelesen,

	[Description("Diese Nachricht wurde von Priletra empfangen und bereits verarbeitet.")]
	[Display2(Name = "Nachricht empfangen und verarbeitet", ShortName = "Verarbeitet ")]
	[EnumIcon("symbol-ok", IconBackgroundRessourceKey = "QlGreenDark")]
	Verarbeitet,

	/// <summary>
	/// Senden (3) and Gesendet (4) share the same icon and yellow background; only the labels and
	/// descriptions separate them.
	/// </summary>
	[Description("Diese Nachricht wurde von Priletra gesendet, jedoch noch nicht vom Server abgeholt.")]
	[Display2(Name = "Nicht abgeholte Nachricht", ShortName = "Senden")]
	[EnumIcon("HelpIcon", IconBackgroundRessourceKey = "QlYellowDark")]
	Senden,

	[Description("Die Nachricht wurde von Priletra gesendet, es liegt jedoch noch keine Empfangsbestätigung vor.")]
	[Display2(Name = "Nachricht gesendet, keine Empfangsbestätigung", ShortName = "Gesendet")]
	[EnumIcon("HelpIcon", IconBackgroundRessourceKey = "QlYellowDark")]
	Gesendet,

	/// <summary>
	/// Shares the ShortName 'Gesendet' with value 4, so only the Name, the icon or the value tell
	/// the two apart.
	/// </summary>
	[Description("Die Nachricht wurde von Priletra gesendet und eine Empfangsbestätigung liegt vor.")]
	[Display2(Name = "Nachricht gesendet", ShortName = "Gesendet")]
	[EnumIcon("symbol-ok", IconBackgroundRessourceKey = "QlGreenDark")]
	Erfolgreichgesendet,

	[Description("Die Anlage in dieser Nachricht ist nicht signiert. Deshalb wird sie nicht an die BA gesendet.")]
	[Display2(Name = "Nachricht mit nicht signierter Anlage", ShortName = "Unsigniert")]
	[EnumIcon("WarningSimpleIcon", IconBackgroundRessourceKey = "QlRedDark")]
	Unsigniert,

	/// <summary>
	/// Fehler (7) uses the same icon and background as Unsigniert (6).
	/// </summary>
	[Description("Die Nachricht wurde von der BA aufgrund eines Fehlers abgelehnt (NOK).")]
	[Display2(Name = "Abgelehnte Nachricht", ShortName = "Fehler")]
	[EnumIcon("WarningSimpleIcon", IconBackgroundRessourceKey = "QlRedDark")]
	Fehler,

	/// <summary>
	/// Teilnehmer and Maßnahme are the only states that set IconBrushRessourceKey.
	/// </summary>
	[Description("Die Nachricht kann keinem Tn zugeordnet werden.")]
	[Display2(Name = "Nicht zugeordnete Teilnehmer", ShortName = "Teilnehmer ")]
	[EnumIcon("PersonAssistent", IconBrushRessourceKey = "White", IconBackgroundRessourceKey = "QlGrayMedium")]
	Teilnehmer,

	[Description("Die Nachricht kann keiner Maßnahme zugeordnet werden.")]
	[Display2(Name = "Nicht zugeordnete Maßnahme", ShortName = "Maßnahme ")]
	[EnumIcon("MaßnahmeSimpleIcon", IconBrushRessourceKey = "White", IconBackgroundRessourceKey = "QlGrayMedium")]
	Maßnahme,

	[Description("Diese Nachricht wurde gelöscht.")]
	[Display2(Name = "Gelöschte Nachricht", ShortName = "Gelöscht")]
	[EnumIcon("symbol-cancel", IconBackgroundRessourceKey = "QlRedDark")]
	Gelöscht,

	/// <summary>
	/// Wartend ends the list with implicit value 11; a new state appended after it gets 12.
	/// </summary>
	[Description("Die Nachricht wird beim nächsten Verarbeitungs-Prozess an Priletra gesendet.")]
	[Display2(Name = "Nachricht wird gesendet", ShortName = "Wird gesendet ")]
	[EnumIcon("WarningSimpleIcon", IconBackgroundRessourceKey = "QlGrayMedium")]
	Wartend,
}
