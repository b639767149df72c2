/*
 * A plain data holder that links a person id to an address and a communication entry, each with
 * its own flag.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Pages.Mandant.Models;

public class AnschriftKommunikationModel
{
	public int PersonId { get; set; }

	public bool IstHA { get; set; }

	public AdressenType Anschrift { get; set; }

	public bool IstKA { get; set; }

	public KommunikationType Kommunikation { get; set; }
}
