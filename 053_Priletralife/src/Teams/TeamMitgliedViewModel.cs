/*
 * Presents one person as a team member, with an IsNewEntry flag set only through the second
 * constructor. Setting DbEntry stores the person and then calls Refresh; Name formats the person's
 * name with NameFormat.AnredeVornameNachname and is null without a person.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;

namespace Priletra.life.Teams;

public class TeamMitgliedViewModel : ViewModelBase
{
  internal bool IsNewEntry;
  private PersonenBase _DbEntry;

  protected override bool ChangeTrackingEnabled => false;

  public TeamMitgliedViewModel(PersonenBase Person) => this.DbEntry = Person;

  public TeamMitgliedViewModel(PersonenBase Person, bool IsNewEntry)
    : this(Person)
  {
    this.IsNewEntry = IsNewEntry;
  }

  public PersonenBase DbEntry
  {
    get => this._DbEntry;
    set
    {
      this._DbEntry = value;
      this.Refresh();
    }
  }

  public string Name
  {
    get => this.DbEntry?.Name.ToString(NameType.NameFormat.AnredeVornameNachname);
  }
}
