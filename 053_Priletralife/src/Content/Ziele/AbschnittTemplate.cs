/*
 * Section template mapped from a LehrplanInhaltViewModel, where Thema takes the item's Kategorie
 * and Inhalt takes its Thema.
 */
namespace Priletra.life.Content.Ziele;

public class AbschnittTemplate
{
	public AbschnittTemplate()
	{
	}

	public AbschnittTemplate(LehrplanInhaltViewModel item)
	{
		Id = item.ID;
		Thema = item.Kategorie;
		Inhalt = item.Thema;
		IsInLuvSichtbar = item.Properties.IsInLuvSichtbar;
	}

	public int Id { get; set; }

	public string? Thema { get; set; }

	public string? Inhalt { get; set; }

	public bool IsInLuvSichtbar { get; set; }
}
