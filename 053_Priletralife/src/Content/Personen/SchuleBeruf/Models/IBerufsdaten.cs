/*
 * Contract for an entry with a name, remarks, a Zeitraum, TechDaten and its own and owner IDs,
 * plus HasChanges and RestoreOriginalValues. HasChanges is settable by callers, while
 * SupportsTechDaten is read-only.
 */
using Raldero.Types.Enums;
using Raldero.Types.Interfaces;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;

public interface IBerufsdaten
{
  public string Bezeichnung { get; set; }
  public bool HasChanges { get; set; }
  public bool SupportsTechDaten { get; }
  public int ID { get; set; }
  public string Bemerkungen { get; set; }
  public int BerufsdatenTeilnehmerID { get; set; }

  Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }

	TechDatenType TechDaten { get; set; }

	void RestoreOriginalValues();
}
