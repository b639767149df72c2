/*
 * Holds the state of a wizard that creates a person. Assigning Person builds a new
 * PersonenBaseViewModel, which in turn builds a new duplicate-check view model, and raises change
 * notifications for Person and CurrentTeilnahmeverlauf. User reads and writes the user link only
 * for Mitarbeiter, Mitglieder and Teilnehmer. The three reference-number collections are plain
 * bindable properties.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Components.UI.Desktop.WPF.Models;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.Windows.Wizards.Personen.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Priletra.life;

public class NewPersonWizardViewModel : ViewModelBase
{
    /// <summary>
    /// Backing field for Person, kept outside the GetValue/SetValue store, so the setter raises its
    /// own notifications.
    /// </summary>
    PersonenBase _Person = null;

    public NewPersonWizardViewModel()
    {
    }

    protected override bool ChangeTrackingEnabled => false;

    public PersonenBaseViewModel PersonVm
    {
        get => GetValue<PersonenBaseViewModel>();
        // OnPersonVmChanged is passed as the callback, so the duplicates view model is rebuilt
        // from each new PersonVm.
        set => SetValue(value, OnPersonVmChanged);
    }

    void OnPersonVmChanged()
    {
        PersonDuplicatesVm = new PersonDuplicatesViewModel(PersonVm);
    }

    /// <summary>
    /// Read fresh on each access and never announced through Changed. It is visible for every mode
    /// except Deactivated.
    /// </summary>
    public Visibility PersonSimilarityCheckVisibility
        => (MandantDbSettings.Default.PersonSimilarityCheckMode != Raldero.Types.Enums.PersonSimilarityCheckScope.Deactivated).ToVisibility();

    public PersonDuplicatesViewModel PersonDuplicatesVm
    {
        get => GetValue<PersonDuplicatesViewModel>();
        set => SetValue(value);
    }

    public ObservableCollection<ReferenznummerViewModel> TnReferenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public ObservableCollection<ReferenznummerViewModel> MaReferenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public ObservableCollection<ReferenznummerViewModel> FallReferenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public PersonenBase Person
    {
        get => _Person;
        set
        {
            _Person = value;
            // A new view model is built on every assignment, including when the value is null.
            PersonVm = new PersonenBaseViewModel(value, null);
            Changed(nameof(Person));
            // CurrentTeilnahmeverlauf is derived from Person, so bindings need this explicit
            // notification.
            Changed(nameof(CurrentTeilnahmeverlauf));
        }
    }

    public User User
    {
        get => Person switch
        {
            Mitarbeiter tn => tn.User,
            Mitglieder tn => tn.User,
            Teilnehmer tn => tn.User,
            _ => null,
        };
        // For any other person type, or a null Person, nothing is stored, but Changed is still
        // raised.
        set
        {
            switch (Person)
            {
                case Mitarbeiter tn: tn.User = value; break;
                case Mitglieder tn: tn.User = value; break;
                case Teilnehmer tn: tn.User = value; break;
                default: break;
            };
            Changed(nameof(User));
        }
    }

    public Teilnahmeverlauf CurrentTeilnahmeverlauf
    {
        // Yields null if Person or Registrierungen is null. Otherwise it returns the first
        // registration in enumeration order.
        get => Person?.Registrierungen?.FirstOrDefault();
    }
}
