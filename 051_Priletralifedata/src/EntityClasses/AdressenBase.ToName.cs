using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
  public partial class AdressenBase
  {
    /// <summary>
    /// The display name that CommonEntityBase.ToName hands on to: a person's or company's address
    /// gives its own name; any other address its display name with postcode and town, as 023's
    /// AdressenBase.ToName gives it.
    /// </summary>
    public new string ToName(NameType.NameFormat nameFormat = NameType.NameFormat.TitelVornameNachname)
    {
      return this switch
      {
        PersonenAdressen pa => pa.ToName(nameFormat),
        FirmenAdressen fa => fa.ToName(nameFormat),
        _ => string.Concat(Anzeigename, " (", Anschrift?.Plz, " ", Anschrift?.Ort, " )")
      };
    }
  }
}
