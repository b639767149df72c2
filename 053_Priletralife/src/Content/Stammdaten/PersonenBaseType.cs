namespace Priletra.life.Content.Stammdaten;

/// <summary>
/// Ist die Person ein Standard-Person oder ein Kontakt-Ansprechpartner oder ein Mitarbeiter?
/// </summary>
public enum PersonenBaseType : int
{
	/// <summary>
	/// Standard-Person
	/// </summary>
	PersonenBase = 0,

	/// <summary>
	/// Kontakte-Ansprechpartner
	/// </summary>
	KontakteAnsprechpartner = 1,

	/// <summary>
	/// Mitarbeiter
	/// </summary>
	Mitarbeiter = 2,

	/// <summary>
	/// Fälle = 3 has no summary, unlike the other members.
	/// </summary>
	Fälle = 3
}
