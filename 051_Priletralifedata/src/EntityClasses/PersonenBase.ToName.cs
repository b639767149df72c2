using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
  public partial class PersonenBase
  {
    /// <summary>
    /// The display name that CommonEntityBase.ToName hands on to; the format applies to person
    /// names.
    /// </summary>
    public new string ToName(NameType.NameFormat nameFormat = NameType.NameFormat.TitelVornameNachname)
    {
      return Name?.ToString(nameFormat) ?? string.Empty;
    }
  }
}
