using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Components.Media;
using Raldero.Components.Ribbon.Customization;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life.Ribbon.Customization;

/// <summary>
/// Profile of a ribbon configuration with state machine Created/Edit → Unpublished → Published →
/// Locked. Every transition first re-reads the state from the database and stamps the current user
/// and time.
/// </summary>
public class RibbonProfileViewModel : SingleDbDataItemViewModel<RibbonConfiguration>, Raldero.Components.Ribbon.Customization.ISupportPresentationConditions
{
    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonProfileViewModel"/>-Klasse.
    /// </summary>
    public RibbonProfileViewModel() : base()
    {
        // New profiles start as Created, tenant-bound and visible; the loading constructor then
        // overwrites these with database values.
        State = RibbonProfileState.Created;
        IsGlobal = false;
        IsVisible = true;
    }

    /// <summary>
    /// Initialisiert eine neue Instanz der <see cref="RibbonProfileViewModel"/>-Klasse.
    /// </summary>
    /// <param name="DbEntry">Datenbankeintrag, der angezeigt werden soll.</param>
    public RibbonProfileViewModel(RibbonConfiguration DbEntry) : this()
    {
        this.OriginalItem = DbEntry;

        // Item füllen.
        this.ReadValues(this.OriginalItem);
    }

    /// <summary>
    /// Ruft die ID des Profils ab oder legt sie fest.
    /// </summary>
    public int ID
    {
        get { return GetValue<int>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft den Namen des Profils ab oder legt ihn fest.
    /// </summary>
    public string Name
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft den Status des Profils ab oder legt ihn fest.
    /// </summary>
    public RibbonProfileState State
    {
        get { return GetValue<RibbonProfileState>(); }
        // IsEditable and the disable-reason texts derive from State and have no storage of their
        // own, so they are raised here by hand.
        set { SetValue(value, OnStateChanged); }
    }

    /// <summary>
    /// Wird aufgerufen, wenn sich der Status des Profils ändert bearbeitet.
    /// </summary>
    private void OnStateChanged()
    {
        RaisePropertiesChanged(new[]
        {
            nameof(IsEditable),
            nameof(EditDisabledReason),
            nameof(IsNotEditableVisibility)
        });
    }

    /// <summary>
    /// Ruft ab, ob das Profil durch den aktuellen Benutzer bearbeitet werden kann.
    /// </summary>
    public bool IsEditable
    {
        get
        {
            // Editable only in an editing state and only for the user who last changed the
            // profile; with no TechDaten the comparison fails and the profile is read-only.
            return RibbonConfigurationViewModel.EditingStates.Contains(State)
                ? TechDaten?.GeaendertUser == MainModule.RightManager().User.Acronym
                : false;
        }
    }

    /// <summary>
    /// Ruft die Sichtbarkeit des Treatments der nicht aktiven Elemente basierend auf dem Status des Profilbearbeitungsmodus ab.
    /// </summary>
    public Visibility IsNotEditableVisibility
    {
        get { return (!IsEditable).ToVisibility(); }
    }

    /// <summary>
    /// Ruft den Namen der Gruppe ab, in der das Profil geführt wird, oder legt ihn fest.
    /// </summary>
    public string GroupName
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft den Bezeichnung des Profils ab oder legt es fest.
    /// </summary>
    public string ProfileDescription
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Stellt die Farbe des Profils dar.
    /// </summary>
    public Color Color
    {
        get { return GetValue<Color>(); }
        set
        {
            SetValue(value);
            // DisplayColor is computed from Color, so it has to be raised here; each read creates
            // a new brush.
            RaisePropertyChanged(nameof(DisplayColor));
        }
    }

    /// <summary>
    /// Stellt die Darstellungsfarbe mit dem letzten Schreibzugriff.
    /// </summary>
    public Brush DisplayColor
    {
        get
        {
            return new SolidColorBrush(Color);
        }
    }

    /// <summary>
    /// Ruft die Verfügbarkeitsformel bzw. die Bedingungen zur Darstellung des Profils an der Ribbonleiste ab oder legt sie fest.
    /// </summary>
    public string AvailableFormula
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die Version, mit der zum letzten das Profil gespeichert wurde, ab oder legt sie fest.
    /// </summary>
    public string LastSaveAppVersion
    {
        get { return GetValue<string>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die numerische ID des Mandanten ab oder legt sie fest, für den die Konfiguration gilt.
    /// </summary>
    public int? MandantID
    {
        get { return GetValue<int?>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft ab, ob die Konfiguration mandantenübergreifend gilt, oder legt sie fest.
    /// </summary>
    public bool IsGlobal
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die Filterbedingungen für die Darstellung des Profils im Ribbon ab oder legt sie fest.
    /// </summary>
    public CriteriaOperator PresentationConditions
    {
        get { return GetValue<CriteriaOperator>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Setzt die Filterbedingung für das Profil.
    /// </summary>
    /// <param name="Filter">Zu setzender Filter.</param>
    public void SetPresentationCondition(CriteriaOperator Filter)
    {
        PresentationConditions = Filter;
    }

    /// <summary>
    /// Ruft die strukturierte Auflistung der editierbaren Bestandteile des Profils ab oder legt sie fest.
    /// </summary>
    public List<RibbonConfigurationGroupViewModel> EditCategories
    {
        get { return GetValue<List<RibbonConfigurationGroupViewModel>>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft die technischen Informationen ab oder legt sie fest.
    /// </summary>
    public TechDatenType TechDaten
    {
        get { return GetValue<TechDatenType>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Ruft ab, ob das ViewModel technische Informationen enthält.
    /// </summary>
    public override bool SupportsTechDaten => true;

    /// <summary>
    /// Ruft die Sichtbarkeit des Profils im Menüband ab oder legt sie fest.
    /// </summary>
    public bool IsVisible
    {
        get { return GetValue<bool>(); }
        set { SetValue(value); }
    }

    /// <summary>
    /// Setzt das <see cref="IsVisible"/>-Property basierend auf dem <see cref="PresentationConditions"/>-Wert.
    /// </summary>
    public void SetInitialVisibility()
    {
        // Visible only when presentation conditions exist; calling this overrides the default of
        // true.
        IsVisible = PresentationConditions != null;
    }

    /// <summary>
    /// Stellt die Begründung dar, warum das Sichtbarkeits-Property nicht setzbar ist.
    /// </summary>
    public string EditDisabledReason
    {
        get
        {
            switch (State)
            {
                case RibbonProfileState.Created:
                case RibbonProfileState.Edit:
                    return $"Dieses Profil wird durch den Benutzer '{TechDaten?.GeaendertUser}' bearbeitet.";

                case RibbonProfileState.Published:
                    return "Das Profil ist für die Bearbeitung gesperrt, weil es veröffentlicht ist.";

                default:
                    return "Das Profil ist für die Bearbeitung gesperrt." + Environment.NewLine + "Klicken Sie auf 'Profil bearbeiten', um Änderungen durchzuführen";
            }
        }
    }

    /// <summary>
    /// Ruft die Werte aus dem Datenbankeintrag ab.
    /// </summary>
    /// <param name="Item">Item, aus dem die Werte geladen werden sollen.</param>
    public override void ReadValues(RibbonConfiguration Item)
    {
        if (Item == null) return;

        ID = Item.ID;
        Name = Item.Profilname;
        // A null state in the database throws here despite the null-forgiving operator.
        State = (RibbonProfileState)Item.State!;
        ReadProfileDescription(Item.ProfileDescription);
        AvailableFormula = Item.AvailableFormula;
        LastSaveAppVersion = Item.LastSaveAppVersion;
        MandantID = Item.MandantID;
        // A profile with no tenant ID is treated as global.
        IsGlobal = MandantID == null;

        // When the formula is empty, PresentationConditions keeps its previous value and is not
        // reset.
        if (!string.IsNullOrEmpty(Item.AvailableFormula))
            PresentationConditions = CriteriaOperator.Parse(Item.AvailableFormula);

        TechDaten = Item.TechDaten;
    }

    /// <summary>
    /// Übernimmt Eigenschaften des aktuellen Items in den Zieleintrag.
    /// </summary>
    /// <param name="Item">Zu aktualisierender Datenbankeintrag.</param>
    public override void WriteValues(RibbonConfiguration Item)
    {
        // ID.
        if (!Equals(Item.ID, ID))
            Item.ID = ID;

        // Profil.
        if (!Equals(Item.Profilname, Name))
            Item.Profilname = Name;

        // State.
        if (!Equals(Item.State, (int)State))
            Item.State = (int)State;

        // AvailableFormula.
        if (!Equals(Item.AvailableFormula, AvailableFormula))
            Item.AvailableFormula = AvailableFormula;

        // LastSaveAppVersion.
        if (!Equals(Item.LastSaveAppVersion, LastSaveAppVersion))
            Item.LastSaveAppVersion = LastSaveAppVersion;

        // MandantID.
        MandantID = IsGlobal ? null : IdentityManager.ClientId;
        // The tenant ID is recomputed from IsGlobal before writing: a non-global profile always
        // belongs to the current client, not the tenant it was loaded with.
        if (!Equals(Item.MandantID, MandantID))
            Item.MandantID = MandantID;

        // Beschreibung / Farbe.
        WriteProfileDescription(Item);

        // Verfügbarkeitsbedingungen übertragen.
        if (PresentationConditions != null)
        {
            // This overwrites AvailableFormula written above, so the presentation conditions, not
            // the AvailableFormula property, decide the stored formula.
            string tmpAvlString = PresentationConditions.LegacyToString();

            if (!Equals(Item.AvailableFormula, tmpAvlString))
                Item.AvailableFormula = tmpAvlString;
        }
        else
        {
            // No conditions means the stored formula is cleared, even if AvailableFormula holds
            // text.
            Item.AvailableFormula = null;
        }

        // Techdaten.
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    /// <summary>
    /// Liest die Farbe und den Anzeigetext der angezeigt werden soll aus dem Datenbankwert.
    /// </summary>
    /// <param name="Description">Datenbankwert aus dem die Detailwerte gelesen werden sollen.</param>
    private void ReadProfileDescription(string Description)
    {
        // Stored format is "colour|text", for example "#FFFF0000|Vertrieb". Without a bar the
        // whole value is text and Color stays default. A null value throws.
        if (Description.Contains("|"))
        {
            // Only the first two parts are read, so text after a second bar is lost.
            string[] tmpStrings = Description.Split('|');
            Color = ColorHelper.ConvertFromString(tmpStrings[0]);
            ProfileDescription = tmpStrings[1];

            return;
        }

        this.ProfileDescription = Description;
    }

    /// <summary>
    /// Schreib die Farbe und den angezeigten Text in den Datenbankwert.
    /// </summary>
    /// <param name="Item">Datenbankwert in den die Details geschrieben werden sollen.</param>
    private void WriteProfileDescription(RibbonConfiguration Item)
    {
        ColorConverter tmpConverter = new ColorConverter();
        // Always writes the "colour|text" form, so descriptions read without a colour come back
        // with the default colour prefixed.
        string tmpDetailString = tmpConverter.ConvertToString(Color) + "|" + ProfileDescription;

        if (!Equals(Item.ProfileDescription, tmpDetailString))
            Item.ProfileDescription = tmpDetailString;
    }

    #region editiere, publiziere, lock, unlock, unpublish

    /// <summary>
    /// Setzt den Zustand des Profils auf "gesperrt", wodurch keine Änderungen mehr an diesem vorgenommen werden können.
    /// </summary>
    /// <returns>Operation erfolgreich = <c>True</c>, ansonsten <c>False</c>.</returns>
    internal bool Lock()
    {
        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        var profileState = CurrentState();
        // Only a published profile can be locked. On refusal the state read from the database is
        // shown, so the view catches up with changes made by other users.
        if (profileState != RibbonProfileState.Published)
        {
            this.State = profileState;
            Log.Info("The current status of the profile does not allow locking.");
            return false;
        }

        Log.Info("RibbonProfileViewModel: Start lock profile with user " + MainModule.RightManager().User.Acronym);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

        State = RibbonProfileState.Locked;
        return true;
    }

    /// <summary>
    /// Setzt den Zustand des Profils auf "nicht veröffentlicht" wodurch das Profil wieder bearbeitet werden kann.
    /// </summary>
    internal bool Unlock()
    {
        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        var profileState = CurrentState();
        // Only a locked profile can be unlocked; unlocking leads to Unpublished, not back to
        // Published.
        if (profileState != RibbonProfileState.Locked)
        {
            this.State = profileState;
            Log.Info("The current state of the profile does not allow unlocking the profile.");
            return false;
        }

        Log.Info("RibbonProfileViewModel: Start lock profile with user " + MainModule.RightManager().User.Acronym);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

        State = RibbonProfileState.Unpublished;
        return true;
    }

    /// <summary>
    /// Setzt den Zustand des Profils auf "nicht veröffentlicht".
    /// </summary>
    /// <returns>Operation erfolgreich = <c>True</c>, ansonsten <c>False</c>.</returns>
    internal bool Unpublish()
    {
        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        var profileState = CurrentState();
        // Only a published profile can be unpublished.
        if (profileState != RibbonProfileState.Published)
        {
            this.State = profileState;
            Log.Info("The current state of the profile does not allow the publication to be cancelled.");
            return false;
        }

        Log.Info("RibbonProfileViewModel: Unpublish with user " + MainModule.RightManager().User.Acronym);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

        State = RibbonProfileState.Unpublished;
        return true;
    }

    /// <summary>
    /// Publiziert das Profil, was die Bearbeitung verhindert.
    /// </summary>
    /// <returns>Operation erfolgreich = <c>True</c>, ansonsten <c>False</c>.</returns>
    internal bool Publish()
    {
        var profileState = this.CurrentState();
        // Falls Published aktuell als Status anliegt, weil das Profil bearbeitet
        // wurde, dann hat der User vergessen zu publizieren. Also per Definition in
        // Unpublished wechseln und publizieren
        if (IsEditable)
        {
            profileState = RibbonProfileState.Unpublished;
        }
        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        if (profileState != RibbonProfileState.Unpublished)
        {
            this.State = profileState;
            Log.Info("The current state of the profile does not allow publication.");
            return false;
        }

        Log.Info("RibbonProfileViewModel: Publish with user " + MainModule.RightManager().User.Acronym);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

        State = RibbonProfileState.Published;
        return true;
    }

    /// <summary>
    /// Aktiviert den Bearbeiten-Modus für dieses Profil.
    /// </summary>
    /// <returns>Operation erfolgreich = <c>True</c>, ansonsten <c>False</c>.</returns>
    internal bool StartEdit()
    {
        bool tmpAdminOverride = false;

        var profileState = CurrentState();

        // Administrators and support may confirm a start from a state that is not allowed;
        // everyone else is refused by the check below.
        if (MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsGlobalAdmin || MainModule.ActUser.IsSeltaniaSupport)
        {
            if (!RibbonConfigurationViewModel.EditableStates.Contains(profileState))
            {
                if (Msg.Show("Profil bearbeiten", "Status nicht zugelassen", $"Der aktuelle Status ({profileState}) des Profils gestattet keine Aktivierung des Bearbeiten-Modus.<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden.<br /><br />Fortfahren?", MsgButtons.YesNo, MsgIcons.LockSecured) == MsgResult.Yes)
                {
                    tmpAdminOverride = true;
                    Log.Info("RibbonProfileViewModel: Admin-State-Change to end Edit-Mode accepted.");
                }
                else
                {
                    // An administrator who declines ends the operation without syncing the state
                    // from the database.
                    return false;
                }
            }
        }

        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        if (!tmpAdminOverride && !RibbonConfigurationViewModel.EditableStates.Contains(profileState))
        {
            this.State = profileState;
            Log.Info("The current state of the profile does not allow switching to the edit mode.");
            return false;
        }

        Log.Info("Start profile edit mode with user " + MainModule.RightManager().User.Acronym);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

        State = RibbonProfileState.Edit;
        return true;
    }

    /// <summary>
    /// Deaktiviert den Bearbeiten-Modus für dieses Profil.
    /// </summary>
    /// <returns>Operation erfolgreich = <c>True</c>, ansonsten <c>False</c>.</returns>
    internal bool EndEdit()
    {
        bool tmpAdminOverride = false;

        var profileState = CurrentState();
        // The last changer is read from the database too, so an edit taken over elsewhere is
        // recognised.
        var profileUser = CurrentChangedUser();
        var actUser = MainModule.RightManager().User.Acronym;

        if (MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsGlobalAdmin || MainModule.ActUser.IsSeltaniaSupport)
        {
            if (!RibbonConfigurationViewModel.EditingStates.Contains(profileState))
            {
                if (Msg.Show("Menüband-Konfiguration", "Status nicht zugelassen", $"Der aktuelle Status ({profileState}) des Profils gestattet keine Beendigung des Bearbeiten-Modus.<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden.<br /><br />Fortfahren?", MsgButtons.YesNo, MsgIcons.LockSecured) == MsgResult.Yes)
                {
                    tmpAdminOverride = true;
                    Log.Info("RibbonProfileViewModel: Admin-State-Change to end Edit-Mode accepted.");
                }
                else
                {
                    return false;
                }
            }
        }

        // Only another user's edit can be ended after confirmation. Only administrators are
        // offered the confirmation; answering yes lets them proceed.
        if (!tmpAdminOverride && profileUser != actUser)
        {
            if ((MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsGlobalAdmin || MainModule.ActUser.IsSeltaniaSupport) && Msg.Show(Strings.Names_SeitenKonfigurator, "Falscher Benutzer", "Aktuell wird dieses Profil von Benutzer '" + profileUser + "' bearbeitet. Dadurch ist die Beendigung des Bearbeiten-Modus für Sie nicht gestattet.<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren und damit die Bearbeitung zu übernehmen. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden.<br /><br />Fortfahren?", MsgButtons.YesNo, MsgIcons.LockSecured) == MsgResult.Yes)
                Log.Info("Seiten-Konfigurator: Admin-User-Override to end Edit-Mode accepted.");
            else
                return false;
        }

        // Überprüfung, ob der aktuelle Status des Profils diese Aktion zulässt.
        if (!tmpAdminOverride && !RibbonConfigurationViewModel.EditingStates.Contains(profileState))
        {
            this.State = profileState;
            Log.Info("The current state of the profile does not allow termination of the edit mode.");
            return false;
        }

        Log.Info("End profile edit mode with user " + actUser);
        // technische Informationen setzen
        TechDaten.GeaendertDatum = DateTime.Now;
        // Whoever ends the edit becomes the recorded last changer.
        TechDaten.GeaendertUser = actUser;

        State = RibbonProfileState.Unpublished;
        return true;
    }

    /// <summary>
    /// Lädt den aktuellen Status des Profils aus der Datenbank.
    /// </summary>
    /// <returns>Aktueller Status des Profils.</returns>
    private RibbonProfileState CurrentState()
    {
        using (QlDataContext tmpDataContext = ConnectionManager.NewDataContext(nameof(RibbonProfileViewModel) + "::" + nameof(CurrentState)))
        {
            // Single throws when the profile is not in the database, for example a new profile
            // with ID 0 that was never saved.
            return tmpDataContext.RibbonConfiguration.AsNoTracking().Where(d => d.ID == this.ID).Select(d => (RibbonProfileState)d.State).Single();
        }
    }

    /// <summary>
    /// Lädt den aktuellen Änderer des Profils aus der Datenbank.
    /// </summary>
    /// <returns>Aktueller Änderer des Profils.</returns>
    private string CurrentChangedUser()
    {
        // Reads only the last changer, without tracking, on its own short-lived context.
        using (QlDataContext tmpDataContext = ConnectionManager.NewDataContext(nameof(RibbonProfileViewModel) + "::" + nameof(CurrentChangedUser)))
        {
            return tmpDataContext.RibbonConfiguration.AsNoTracking().Where(d => d.ID == this.ID).Select(d => d.TechDaten.GeaendertUser).Single();
        }
    }

    #endregion
}
