/*
 * Wraps one Behinderungen value for display, with a label fixed when it is built and a one-step
 * snapshot for undoing edits.
 */
using Raldero.Components.UI;

using Priletra.openQcat.Enumerations;
using Priletra.life.Enumerations;

namespace Priletra.life
{
  public class BehinderungViewModel : ViewModelBase
  {

    public BehinderungViewModel(Behinderungen Behinderung)
    {
      this.Behinderung = Behinderung;

      // The label is looked up only once, here, so later changes to Behinderung do not update
      // Bezeichnung.
      _Bezeichnung = EnumFunctions.GetEnumDescription((int)Behinderung, typeof(Behinderungen), true);
    }

    private Behinderungen _Behinderung;
    public Behinderungen Behinderung
    {
      get
      {
        return _Behinderung;
      }
      set
      {
        _Behinderung = value;

        Changed("Behinderung");
      }
    }

    private readonly string _Bezeichnung;
    public string Bezeichnung
    {
      get
      {
        return _Bezeichnung;
      }
    }

    private Behinderungen OldBehinderung;

    /// <summary>
    /// Restores the value saved by the last SaveOldValues call; before any such call this is the
    /// enum's default value.
    /// </summary>
    internal void RejectChanges() => this.Behinderung= OldBehinderung;

    internal void SaveOldValues() => OldBehinderung = this.Behinderung;

    protected override bool ChangeTrackingEnabled => false;

  }
}
