/*
 * One responsibility of a Kursnet account: a contact role paired with an optional employee ID,
 * both stored through the base class's value storage with change tracking switched on.
 */
using Priletra.life.data.ValueTypeClasses;

using Raldero.Components.Commands;
using Raldero.Components.UI;

using Priletra.openQcat.Enumerations;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life
{
  public class KursnetAccountZuständigkeitViewModel : ViewModelBase
  {
    public KursnetAccountZuständigkeitViewModel()
    {
    }

    /// <summary>
    /// Used for entries picked in the account edit dialog and for the first Leiter entry of a new
    /// account.
    /// </summary>
    public KursnetAccountZuständigkeitViewModel(AnsprechpartnerRollen KursNetRolle, int? MitarbeiterID) : this()
    {
      this.KursNetRolle = KursNetRolle;
      this.MitarbeiterID = MitarbeiterID;
    }

    public string DisplayName
    {
      get
      {
        return _DisplayName;
      }
    }

    public AnsprechpartnerRollen KursNetRolle
    {
      get
      {
        return GetValue<AnsprechpartnerRollen>();
      }
      set
      {
        SetValue(value);
      }
    }

    public int? MitarbeiterID
    {
      get
      {
        return GetValue<int?>();
      }
      set
      {
        SetValue(value);
      }
    }

    protected override bool ChangeTrackingEnabled => true;

    private string _DisplayName;
  }
}
