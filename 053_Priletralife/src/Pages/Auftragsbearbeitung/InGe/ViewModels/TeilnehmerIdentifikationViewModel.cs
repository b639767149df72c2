/*
 * Holds participant identification data next to the participant and the participation record.
 * Exposes the participant's age as of the exam day passed to the constructor.
 */
using Raldero.bamf.inge.Data;
using Raldero.Infrastructure.Extensions;

using Priletra.life.data.EntityClasses;

namespace Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels
{
  public class TeilnehmerIdentifikationViewModel
  {
    private readonly DateTime Prüfungstag;

    public TeilnehmerIdentifikation Data { get; set; } = new();

    public string? Name { get; set; }
    public PersonenBase? Tn { get; set; }
    public Teilnahmeverlauf? Tnv { get; set; }

    public TeilnehmerIdentifikationViewModel(DateTime Prüfungstag)
    {
      this.Prüfungstag = Prüfungstag;
    }

    /// <summary>
    /// Null when there is no participant or no birth date.
    /// </summary>
    public int? Alter => Tn?.Geburtsdatum is DateTime _x ? _x.ToAge(Prüfungstag) : null;
  }
}
