using System;

namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// Values combine as flags; ShowField is 0 and so only applies when no other flag is set.
/// </summary>
[Flags]
public enum FieldDisplay
{
	ShowField = 0, // Normal anzeigen
	HideField = 1, //Ausblenden, aber in Datenstruktur
	ReadOnly = 2, // Nur lesbar, jedoch auch in Datenstruktur
	/// <summary>
	/// DontShowField excludes the field from the data structure and overrides HideField or ReadOnly
	/// when combined.
	/// </summary>
	DontShowField = 4, //nicht in Datenstruktur holen, auch Ausgeblendet wenn ein anderer Enum-Wert gesetzt ist
	IgnoreColumns = 8, // keine eigene Spalte im Raster
	HoldValue = 16, // ein Wert für alle Ereignisse (FixedValue)
	NotSelectable = 32, // Abschnitt, der nicht an- oder abgewählt wird
	Default = ShowField,
	Hidden = HideField,
}
