/*
 * Wraps an AblaufplanTemplate built from a plan view model, mapping Id, Bezeichnung and Notes and
 * turning each LehrplanInhaltViewModel into one AbschnittTemplate in array order.
 */
using Priletra.life.Content.Ablaufpläne;

namespace Priletra.life.Content.Ziele;

public class AblaufplanungTnTemplate
{
	public AblaufplanungTnTemplate()
	{
	}

	public AblaufplanungTnTemplate(IAblaufplanViewModel item, LehrplanInhaltViewModel[] inhalte)
	{
		Ablaufplan = new AblaufplanTemplate
		{
			Id = item.Id,
			Name = item.Bezeichnung,
			Description = item.Notes,
			Abschnitte = [.. inhalte.Select(x => new AbschnittTemplate(x))]
		};
	}

	public AblaufplanTemplate? Ablaufplan { get; set; }
}
