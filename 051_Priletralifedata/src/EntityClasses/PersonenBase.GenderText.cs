// For 051 (Priletra.life.data, EntityClasses/PersonenBase*.cs): the gendered wording that 053
// (MitarbeiterPage, CreateLuvViewModel) calls as person.GenderText(male, female, other).
namespace Priletra.life.data.EntityClasses
{
  public partial class PersonenBase
  {
    /// <summary>
    /// The text for the person's gender (Raldero.Types.Enums.Geschlecht): Männlich gives
    /// Maennlich, Weiblich gives Weiblich, any other or no gender gives Sonstige.
    /// </summary>
    public string GenderText(string Maennlich, string Weiblich, string Sonstige)
    {
      return Geschlecht switch
      {
        (int)Raldero.Types.Enums.Geschlecht.Männlich => Maennlich,
        (int)Raldero.Types.Enums.Geschlecht.Weiblich => Weiblich,
        _ => Sonstige,
      };
    }
  }
}
