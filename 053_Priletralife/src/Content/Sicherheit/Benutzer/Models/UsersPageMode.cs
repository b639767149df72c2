namespace Priletra.life.Content.Sicherheit.Benutzer.Models;

/// <summary>
/// Explicit values 0 to 3.
/// </summary>
public enum UsersPageMode
{
	Mitarbeiter = 0,
	Mitglieder = 1,
	Teilnehmer = 2,
	DeBeVAd = 3
}
