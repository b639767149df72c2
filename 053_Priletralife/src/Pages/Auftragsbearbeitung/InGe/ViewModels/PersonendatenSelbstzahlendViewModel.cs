/*
 * Pairs self-payer person data with the participant and the participation record. Derives a
 * comma-separated nationality list and the participant's age as of the exam date fixed in the
 * constructor.
 */
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.Infrastructure.Extensions;

using Priletra.life.data.EntityClasses;

using static Priletra.life.Enumerations.Listings;

namespace Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels
{
  public class PersonendatenSelbstzahlendViewModel
  {
    private readonly DateTime Prüfungstag;

    public PersonendatenSelbstzahlend Data { get; set; } = new();

    public string? Name { get; set; }
    public PersonenBase? Tn { get; set; }
    public Teilnahmeverlauf? Tnv { get; set; }

    /// <summary>
    /// Each citizenship is looked up in the country list by ID and repeated adjectives are dropped.
    /// An unmatched ID yields null, which string.Join writes as an empty item.
    /// </summary>
    public string Staatsangehörigkeit => Tn is null ? string.Empty : string.Join(", ", Tn.Staatsangehörigkeiten.Select(x => Länder.SingleOrDefault(l => x.LandID == l.ID)?.Adjektiv).Distinct());

    public PersonendatenSelbstzahlendViewModel(DateTime Prüfungstag)
    {
      this.Prüfungstag = Prüfungstag;
    }

    /// <summary>
    /// Age is measured at the exam date, not today. With no participant or no birth date the result
    /// is null.
    /// </summary>
    public int? Alter => Tn?.Geburtsdatum is DateTime _x ? _x.ToAge(Prüfungstag) : null;
  }
}
