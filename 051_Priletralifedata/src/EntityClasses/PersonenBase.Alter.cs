// For 051 (Priletra.life.data, EntityClasses/PersonenBase*.cs): the age helper that 007's DatumToken
// and 053 (PersonPrintModel, DynGruppenPerson) call as PersonenBase.Alter(Stichtag, Geburtsdatum),
// and 053's MitgliedschaftViewModel as person.Alter(Stichtag) / person.Alter().
namespace Priletra.life.data.EntityClasses
{
  public partial class PersonenBase
  {
    /// <summary>
    /// Completed years between the birthday and the reference date; null without a birthday.
    /// </summary>
    public static int? Alter(DateTime Stichtag, DateTime? Geburtsdatum)
    {
      if (Geburtsdatum is not DateTime geburt) return null;
      int alter = Stichtag.Year - geburt.Year;
      if (Stichtag.Date < geburt.Date.AddYears(alter)) alter--;
      return alter;
    }

    /// <summary>
    /// This person's completed years on the reference date (today when none is given).
    /// </summary>
    public int? Alter(DateTime? Stichtag = null) => Alter(Stichtag ?? DateTime.Today, Geburtsdatum);
  }
}
