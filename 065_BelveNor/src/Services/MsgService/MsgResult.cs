namespace BelveNor.Services.MsgService;

// ReSharper disable InconsistentNaming
public enum MsgResult
{
	/// <summary>
	/// Default oder noch nicht bestimmt
	/// </summary>
	MsgDefault = 0,

	/// <summary>
	/// Der Dialog wurde mit Ok geschlossen
	/// </summary>
	Ok = 1,

	/// <summary>
	/// wie Ok (Schreibweise des Navigator-Moduls)
	/// </summary>
	OK = Ok,

	/// <summary>
	/// Der Dialog wurde mit Cancel geschlossen
	/// </summary>
	Cancel = 2,

	/// <summary>
	/// Der Dialog wurde mit Ignorieren geschlossen
	/// </summary>
	Ignore = 3,

	/// <summary>
	/// Der Dialog wurde mit Ja geschlossen
	/// </summary>
	Yes = 4,

	/// <summary>
	/// Der Dialog wurde mit Nein geschlossen
	/// </summary>
	No = 5,

	/// <summary>
	/// Der Dialog wurde mit Annehmen geschlossen
	/// </summary>
	Accept = 6,

	/// <summary>
	/// Der Dialog wurde mit Ablehnen geschlossen
	/// </summary>
	Decline = 7,

	/// <summary>
	/// Der Dialog wurde mit Neu versuchen geschlossen
	/// </summary>
	Retry = 8,

	/// <summary>
	/// Der Dialog wurde mit Button 1 geschlossen
	/// </summary>
	MsgButton1 = 9,

	/// <summary>
	/// Der Dialog wurde mit Button 2 geschlossen
	/// </summary>
	MsgButton2 = 10,

	/// <summary>
	/// Der Dialog wurde mit Button 3 geschlossen
	/// </summary>
	MsgButton3 = 11,

	/// <summary>
	/// Standard-Button (Button 1)
	/// </summary>
	StandardChoice = 12,

	/// <summary>
	/// Kurznamen für Button 1-3 und kein Ergebnis (Schreibweise des Browser-Moduls)
	/// </summary>
	A = MsgButton1,
	B = MsgButton2,
	C = MsgButton3,
	None = MsgDefault,

	/// <summary>
	/// Ergebnis nach Nummer und kein Ergebnis (Schreibweise des EMAW-Simulators)
	/// </summary>
	id5 = No,
	Nothing = MsgDefault
}
