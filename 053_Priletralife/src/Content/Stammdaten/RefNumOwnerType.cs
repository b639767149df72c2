/*
 * Eleven owner kinds with implicit values 0 to 10; Unknown is 0, so an unset value reads as
 * Unknown.
 */
namespace Priletra.life.Content.Stammdaten;

public enum RefNumOwnerType
{
	Unknown,
	Angebot,
	Auftrag,
	Ausschreibung,
	Kontakt,
	AktMandant,
	Lehrplan,
	Person,
	Invoice,
	Adresse,
	Akquise
}
