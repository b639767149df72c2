/*
 * Runs a person master-data page: the navigation framework calls LoadData with a
 * PageViewModelParams, which reads the person and its photo without change tracking, picks a
 * placeholder image from the gender, then rebuilds the hamburger menu from the loaded person's
 * runtime type. The menu builder and the print members read receivedParams, so they depend on
 * LoadData having run first. For printing, GetPrintDataAsync must come first: it loads the person
 * into CachedPrintTn, fills addresses, reference numbers, filter fields and relationships, and
 * picks PrintDocument. GetPrintNavigationParameter and GetPrintVariables then branch on that
 * cached object's type. Save hands the save request to the child view model that is currently
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Priletra.life.Components.ProgressDialog;
using Priletra.life.Content.Views;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.life.Printing.PrintModels;
using Priletra.Navigator;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Imaging;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Logging;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using seltania.Controls.Dialogs;
using Raldero.Types;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Events;

namespace Priletra.life.Content.Stammdaten;

/// <summary>
/// Serves as the page's loading target (LoadData, LoadDataRequested, IsLoaded) and as its print
/// source (the ISupportPrinting members).
/// </summary>
public class SdPersonPageViewModel : PermissionHamburgerMenuViewModelBase, ILoadDataAware, ISupportPrinting
{
    /// <summary>
    /// Starts as Person and is not reassigned anywhere in this class.
    /// </summary>
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

    /// <summary>
    /// Die ViewModel-Parameter
    /// </summary>
    private PageViewModelParams receivedParams = null!;

    /// <summary>
    /// Die aktuelle Person.
    /// </summary>
    private PersonenBase Person = null!;
    /// <summary>
    /// Only read by Zuständigkeitsart, which uses its IsActualTeilnehmer flag.
    /// </summary>
    private readonly SdPersonPage ParentPage;

    #region ParameterID's

    /// <summary>
    /// Die Seite.
    /// </summary>
    public const string ClassicPageName = "TeilnehmerStammdaten";

    /// <summary>
    /// Die ParameterID des Rechte für die Ansicht der Teilnehmeradressen
    /// </summary>
    public const string AdrViewPermissionId = "A923DF8F-53D8-44A9-ACDE-6D6739E29651";

    /// <summary>
    /// Die ParameterID des Rechte für die Festlegung der Kontaktadresse
    /// </summary>
    public const string AdrSetKaPermissionId = "4D69A21F-BF10-4D81-88CF-A5AB1A361C29";

    /// <summary>
    /// Die ParameterID des Rechte für die Festlegung der Hauptadresse
    /// </summary>
    public const string AdrSetHaPermissionId = "DB6A6AB8-8677-4FBE-8A53-191C07F70B1B";

    /// <summary>
    /// Die ParameterID des Rechte für die Ansicht der Beziehung
    /// </summary>
    public const string BezViewPermissionId = "E9535BD4-B96B-4299-AFC9-0883C3E5ADFD";

    /// <summary>
    /// Die ParameterID des Rechte zur Vergabe der Beziehungsarten
    /// </summary>
    public const string BezEditArtPermissionId = "1D56B0F1-43BB-4DB2-AA48-C254171FE033";

    public const string AttributesViewPermissionId = "0C1B77FF-5F87-4686-9296-CD1E89930AD3";

    #endregion

    /// <summary>
    /// Null until GetPrintDataAsync has loaded the person; GetPrintNavigationParameter and
    /// GetPrintVariables both switch on its runtime type.
    /// </summary>
    private Priletra.life.data.EntityClasses.PersonenBase? CachedPrintTn;

    /// <summary>
    /// Only keeps the page; no data is read until LoadData runs.
    /// </summary>
    public SdPersonPageViewModel(SdPersonPage parentPage)
    {
        ParentPage = parentPage;
    }

    /// <summary>
    /// A fresh empty list, so the page has no bottom bar items.
    /// </summary>
    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        return new List<IHamburgerMenuBottomBarItem>();
    }

    /// <summary>
    /// Initialisiert die Menupunkte.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        // One instance is shared by the Personendaten, Standortzugehörigkeiten and Foto items, and
        // by the Fall variant of the relationship item.
        var stammdatenViewParams = new StammdatenViewParamsBase(receivedParams.PersonId);

        // Chosen by the runtime type of Person. A Fälle record gets FallBeziehungenView with the
        // shared parameters. Any other record, or a null Person, gets BeziehungenView with the
        // view and edit permission IDs and owner type Person.
        NavigationItem beziehungenOrInvolvierte =
            Person is Fälle
            ? new NavigationItem("Involvierte Personen/Kontakte")
            {
                Glyph = "user-group-woman-man",
                NavigationTarget = typeof(FallBeziehungenView),
                NavigationTargetParameter = stammdatenViewParams,
                ToolTipText = "Involvierte Personen und Kontakte",
                Description = "Personen und Kontakte, die in diesem Fall relevant sind."
            }
            : new NavigationItem("Beziehungen")
            {
                Glyph = "user-group-woman-man",
                NavigationTarget = typeof(BeziehungenView),
                NavigationTargetParameter = new BeziehungenViewParams(BezViewPermissionId, BezEditArtPermissionId, BeziehungOwnerType.Person, receivedParams.PersonId),
                ToolTipText = "Beziehungen",
                Description = "Personen und Kontakte, die mit der Person in Beziehung stehen, wie z.B. die Eltern."
            };

        // The list order is the menu order: Personendaten and Adressen first. The Adressen
        // parameters carry this view model plus the view, main-address and contact-address
        // permission IDs.
        var result = new List<IHamburgerMenuItem>
        {
            new NavigationItem("Personendaten")
            {
                Glyph = "user-id",
                NavigationTarget = typeof(PersonendatenView),
                NavigationTargetParameter = stammdatenViewParams,
                ToolTipText = "Allgemeine Stammdaten",
                Description = "Grundlegende Angaben zur Person, wie z.B. der Name."
            },
            new NavigationItem("Adressen")
            {
                Glyph = "location-circle",
                NavigationTarget = typeof(AdressenView),
                NavigationTargetParameter = new AdressenViewParams(this, AdrViewPermissionId, AdrSetHaPermissionId, AdrSetKaPermissionId,
                    AdressenOwnerType.Person, receivedParams.PersonId),
                ToolTipText = "Adressen",
                Description = "Adressen und Kontaktdaten zur Person."
            }
        };

        // Added third, so either relationship variant sits directly after Adressen.
        result.Add(beziehungenOrInvolvierte);

        // The ID is passed as a lambda, so it is read from the Person field when the view asks for
        // it, not when the menu is built.
        result.Add(new NavigationItem("Merkmale")
        {
            Glyph = "define-properties",
            NavigationTarget = typeof(Priletra.life.Managers.Attributes.AttributesView),
            NavigationTargetParameter = new AttributesViewParameter(() => Person.ID, typeof(PersonenBase), receivedParams.ReadonlyTvStatus),
            ToolTipText = "Merkmale",
            Description = "Weitere Merkmale zu dieser Person bzw. Teilnahme."
        });

        // The item is always in the list. It is only made visible when Person is a
        // KontakteAnsprechpartner or a Mitglieder, and is hidden otherwise, including when Person
        // is null.
        result.Add(new NavigationItem("Standortzugehörigkeiten")
        {
            Glyph = "location-user",
            NavigationTarget = typeof(StandortZugehoerigkeitenView),
            NavigationTargetParameter = stammdatenViewParams,
            ToolTipText = "Standortzugehörigkeiten",
            Description = "Hier wird angegeben, zu welchen Mandanten-Standorten diese Person gehört.",
            Visibility = (Person is KontakteAnsprechpartner || Person is Mitglieder).ToVisibility()
        });




        // The only item that sets IsAutoGlyph to false and a NavigationTargetName.
        result.Add(new NavigationItem("Foto")
        {
            Glyph = "PI",
            IsAutoGlyph = false,
            NavigationTarget = typeof(FotoView),
            NavigationTargetName = nameof(FotoView),
            NavigationTargetParameter = stammdatenViewParams,
            ToolTipText = "Foto",
            Description = "Ein Foto dieser Person kann hinterlegt werden."
        });

        return result;
    }

    #region Bindable Properties

    /// <summary>
    /// Kept in the base class value store. The private setter means only LoadData and UpdatePhoto
    /// change it.
    /// </summary>
    public byte[]? PhotoData
    {
        get => GetValue<byte[]?>();
        // The null-forgiving operator has no runtime effect, so null is stored as null when a
        // person has no photo.
        private set => SetValue(value!);
    }

    /// <summary>
    /// The placeholder sign used when PhotoData is null; LoadData sets it from the person's gender.
    /// </summary>
    public EmptyImageSign EmptyPhotoSign
    {
        get => GetValue<EmptyImageSign>();
        private set => SetValue(value);
    }
    #endregion

    /// <summary>
    /// Ignores photo updates for any other person. Before LoadData, receivedParams is null, the
    /// comparison sees null against an int, and the call returns. Example: the page shows person 42
    /// and a call arrives for 17, so nothing changes.
    /// </summary>
    internal void UpdatePhoto(int personId, byte[]? photoData)
    {
        if (receivedParams?.PersonId != personId)
            return;

        PhotoData = photoData;
    }

    #region ILoadData-Members

    /// <summary>
    /// Gibt an, ob erneut geladen wurde.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data)
    {
        // Every load request is accepted.
        return true;
    }

    /// <summary>
    /// Gibt an, ob die Daten in der neu geladenen Instanz geladen wurden.
    /// </summary>
    public bool IsLoaded { get; set; }

    /// <summary>
    /// Wird nach dem Instanzieren vom Navigationsframework aufgerufen und ermöglicht das Laden der notwendigen Daten.
    /// </summary>
    /// <param name="data">Ein einem anderen Kontext übergebene Parameter</param>
    public void LoadData(LoadEventMessage data)
    {
        // Parameters must be a non-null PageViewModelParams. Another type fails the cast, and null
        // fails on the next line.
        receivedParams = (PageViewModelParams)data.Parameters!;
        var PersonId = receivedParams.PersonId;

        //Photo immer vorher zurücksetzen und laden
        PhotoData = null;

        //Photo als Platzhalter unisex übergeben
        EmptyPhotoSign = EmptyImageSign.Neutral;

        // One short-lived context serves both queries; it is disposed once the menu has been
        // rebuilt.
        using (var db = ConnectionManager.NewDataContext())
        {
            // A read-only lookup. If no row matches, Person is null despite the operator: the
            // placeholder falls back to Neutral, and the type checks in InitializeMenuItems are
            // all false.
            Person = db.PersonenBase.AsNoTracking().FirstOrDefault(x => x.ID == PersonId)!;

            // Only non-deleted photos count. SingleOrDefault gives null when there is none, so the
            // placeholder shows, and it throws if more than one non-deleted photo exists for the
            // person.
            PhotoData = (db.TeilnehmerFotos.AsNoTracking().Where(x => x.TeilnehmerID == PersonId && !x.TechDaten.Geloescht)
                .Select(x => x.PictureData)).SingleOrDefault();

            // Geschlecht is stored as an int and compared against the enum's casts. Any other
            // value, or a null Person, gives Neutral.
            EmptyPhotoSign = Person?.Geschlecht switch
            {
                (int)Geschlecht.männlich => EmptyImageSign.Male,
                (int)Geschlecht.weiblich => EmptyImageSign.Female,
                _ => EmptyImageSign.Neutral
            };

            // Replaced on every load, so the items match the type of the person that was just
            // read.
            this.HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(this.InitializeMenuItems());

            EvaluateSelectedMenuItem(null, true);
        }
    }

    public override void ViewChanged()
    {
        base.ViewChanged();
        // If the view change left nothing selected, the last selected item is selected again. The
        // cast holds for items from this menu, because InitializeMenuItems only creates
        // NavigationItem instances.
        if (HamburgerMenuSelectedItem is null)
        {
            ((NavigationItem)LastSelectedMenuitem!).IsSelected = true;
            HamburgerMenuSelectedItem = LastSelectedMenuitem;
        }
    }

    #endregion

    public bool Save()
    {
        // When no child view model of this base type is current, there is nothing to save, and the
        // call reports success.
        var currentVmSaveable = this.GetCurrentViewModel<NavigationAwareDataViewModelBase>();
        if (currentVmSaveable == null)
            return true;

        // The child's own save decides the result, with NavigatedAway as the reason.
        var args = new SaveEventMessage(this, SaveReasons.NavigatedAway);
        return currentVmSaveable.RequestSaveData(args);
    }

    #region ISupportPrinting-Members

    /// <summary>
    /// Bekommt den aktuell angewendeten Standarddruck.
    /// </summary>
    public PrintDocument PrintDocument { get; set; }

    /// <summary>
    /// Bekommt die Id des aktuell angewendeten Druckdokuments. (in der Beta meistens TN)
    /// </summary>
    public int? PrintSubId { get; set; }

    /// <summary>
    /// Gibt an, ob die Setupseite von LL nur einmal angezeigt werden muss. (Bei Serienbriefen auf true(das heißt nach einmaliger Anzeige des LLSetup-Dialoges, reicht der Hint-Dialog aus))
    /// </summary>
    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Builds the tree of navigation properties the report data provider walks. The node names
    /// Person or Fall, Beziehungen and Zuordnungen match the properties of the object that
    /// GetPrintDataAsync returns for the same type.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        EntityDataProvider.NavigationProperties entityDataProvider;

        switch (CachedPrintTn)
        {
            //Mitarbeiter
            case Priletra.life.data.EntityClasses.Mitarbeiter:
                // Example: a Mitarbeiter gives root "Mitarbeiter" with the child "Person". Its
                // addresses, main and contact address, photo, reference numbers and nationalities
                // hang below that child, and Beziehungen and Zuordnungen sit at the top level.
                entityDataProvider = new EntityDataProvider.NavigationProperties("Mitarbeiter");
                var entpteilPe = entityDataProvider.Add("Person");
                entpteilPe.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe.Add("Foto", "Foto");
                entpteilPe.Add("Referenznummern").Add("Art");
                entpteilPe.Add("Staatsangehörigkeiten").Add("Land");

                entityDataProvider.Add("Beziehungen");
                entityDataProvider.Add("Zuordnungen");

                break;
            case Priletra.life.data.EntityClasses.KontakteAnsprechpartner:
                entityDataProvider = new EntityDataProvider.NavigationProperties("Ansprechpartner");
                var entpteilPe2 = entityDataProvider.Add("Person");
                entpteilPe2.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe2.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe2.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe2.Add("Foto", "Foto");
                entpteilPe2.Add("Referenznummern").Add("Art");
                entpteilPe2.Add("Staatsangehörigkeiten").Add("Land");
                // Only the Ansprechpartner tree adds Position, which matches the position
                // variables in GetPrintVariables.
                entpteilPe2.Add("Position");

                entityDataProvider.Add("Beziehungen");
                entityDataProvider.Add("Zuordnungen");

                break;
            case Fälle:
                entityDataProvider = new EntityDataProvider.NavigationProperties("Fall");
                // Fall data is exposed under "Fall" rather than "Person", matching the property
                // name used in the early return of GetPrintDataAsync.
                var entpteilPe3 = entityDataProvider.Add("Fall");
                entpteilPe3.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe3.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe3.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe3.Add("Foto", "Foto");
                entpteilPe3.Add("Referenznummern").Add("Art");
                entpteilPe3.Add("Staatsangehörigkeiten").Add("Land");

                var beziehungen = entityDataProvider.Add("Beziehungen");

                // Fall relationships are split into group and single relationships, each with its
                // own label.
                beziehungen.Add("GroupBeziehungen", "Gruppenbeziehung");
                beziehungen.Add("Beziehungen", "Einzelbeziehung");

                entityDataProvider.Add("Zuordnungen");

                break;
            // Catches a null CachedPrintTn and any type not matched above, Mitglieder included,
            // all under the root "Teilnehmer".
            default:
                entityDataProvider = new EntityDataProvider.NavigationProperties("Teilnehmer");
                var entpteilPe4 = entityDataProvider.Add("Person");
                entpteilPe4.Add("Adressen").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe4.Add("HA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe4.Add("KA").AddSibling("Anschrift").AddSibling("Land").AddSibling("Bundesland");
                entpteilPe4.Add("Foto", "Foto");
                entpteilPe4.Add("Referenznummern").Add("Art");
                entpteilPe4.Add("Staatsangehörigkeiten").Add("Land");

                entityDataProvider.Add("Beziehungen");
                entityDataProvider.Add("Zuordnungen");

                break;
        }

        return entityDataProvider;
    }

    /// <summary>
    /// Each branch defines "Foto", starting from a placeholder resource and replaced by the stored
    /// picture when the Foto navigation is loaded; GetPrintDataAsync includes it. The default
    /// branch reads CachedPrintTn directly, so it needs a loaded person.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        Dictionary<string, object> variables = new Dictionary<string, object>();
        switch (CachedPrintTn)
        {
            case Mitarbeiter mitarbeiter:
                variables.Add("Foto", new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                {
                    Item1 = My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Image
                });

                // The indexer is used for the replacement, because a second Add with the same key
                // would throw.
                if (mitarbeiter.Foto is not null)
                {
                    variables["Foto"] = new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                    { Item1 = mitarbeiter.Foto.PictureData, Item2 = evrilix.Reporting.LlFieldType.Image };
                }
                break;

            case KontakteAnsprechpartner kontaktAnsprechpartner:
                Positionen? pos;

                // The position is not part of the loaded person graph, so it is fetched by
                // PositionID through a separate context.
                using (var db = ConnectionManager.NewDataContext())
                {
                    pos = db.Positionen.AsNoTracking().FirstOrDefault(x => x.ID == kontaktAnsprechpartner.PositionID);
                }

                variables.Add("Foto", new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                {
                    Item1 = My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Image
                });

                if (kontaktAnsprechpartner.Foto is not null)
                {
                    variables["Foto"] = new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                    { Item1 = kontaktAnsprechpartner.Foto.PictureData, Item2 = evrilix.Reporting.LlFieldType.Image };
                }

                // Empty strings when the position is missing, so both variables always exist for
                // the report.
                variables.Add("Ansprechpartner.Position_im_Betrieb.Bezeichnung", pos?.Bezeichnung ?? "");
                variables.Add("Ansprechpartner.Position_im_Betrieb.Beschreibung", pos?.Beschreibung ?? "");
                break;

            case Fälle fallTn:
                variables.Add("Foto", new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                {
                    Item1 = My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Image
                });

                if (fallTn.Foto is not null)
                {
                    variables["Foto"] = new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                    { Item1 = fallTn.Foto.PictureData, Item2 = evrilix.Reporting.LlFieldType.Image };
                }
                break;
            default:
                // Mitglieder reach this branch, so only they get the extra Titel variable; other
                // types here get only Foto.
                if (CachedPrintTn is Mitglieder)
                    variables.Add("Titel", "Mitgliederstammdaten");

                variables.Add("Foto", new WritableTuple<object, evrilix.Reporting.LlFieldType>()
                {
                    Item1 = CachedPrintTn.Foto is not null ? CachedPrintTn.Foto.PictureData : My.Resources.Resources.UnknownUserPicturePng,
                    Item2 = evrilix.Reporting.LlFieldType.Image
                });

                break;
        }

        return variables;
    }

    /// <summary>
    /// Loads everything the report needs, caches the person for the other print members and picks
    /// PrintDocument. It needs an existing person, because CachedPrintTn.ID is read right after the
    /// query.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        // Disposed when the method ends, after every load below has finished.
        await using var db = ConnectionManager.NewDataContext();
        var dataManager = StammdatenManager.Instance;
        CachedPrintTn = await db.PersonenBase
            .AsNoTracking()
            .Include("Staatsangehörigkeiten")
            .Include("Staatsangehörigkeiten.Land")
            .Include("Foto")
            .SingleOrDefaultAsync(x => x.ID == receivedParams.PersonId);

        // Fall records skip the general relationship loading below and get their own relationships
        // in the switch.
        var isFall = CachedPrintTn is Fälle;

        // Addresses are not part of the Include list, so they are loaded separately and appended
        // to the entity's collection.
        foreach (var adresse in await dataManager.LoadAdressen(db, CachedPrintTn.ID))
            CachedPrintTn.Adressen.Add(adresse);

        foreach (var referenznummer in await dataManager.LoadReferenznummern(db, CachedPrintTn.ID, IdentityManager.ClientId, true))
            CachedPrintTn.Referenznummern.Add(referenznummer);

        // Keyed by ID so that BeziehungPrintModel can look up each relationship type; duplicate
        // IDs would make ToDictionary throw.
        var arten = Listings.Beziehungsarten.ToDictionary(x => x.ID);

        IEnumerable<FFeld>? filterfelder = null;
        // Filter fields are only gathered for an actual participant; otherwise Zuordnungen stays
        // null in the result.
        if (receivedParams.IsActualTeilnehmer)
        {
            // If the course entry is missing, verlauf is null, and every Eintrag below becomes
            // null.
            var verlauf = db.Teilnahmeverlauf
                .Include("FilterfelderTnEintraege")
                .FirstOrDefault(x => x.ID == receivedParams.TvId);

            // One entry per filter field. Without a stored Feldname, the name is derived from
            // Bezeichnung through AsVariableName and TrimString with a length of 50. The entry
            // value is the first matching FilterfelderTnEintraege row for the field.
            filterfelder = Listings.Filterfelder.Select(x => new FFeld
            {
                Bezeichnung = x.Bezeichnung,
                Feldname = x.Feldname ?? x.Bezeichnung.AsVariableName(false, false, true).TrimString(50, 0, ' '),
                Eintrag = verlauf?.FilterfelderTnEintraege.Where(y => y.FilterfeldID == x.ID).Select(y => y.Eintrag).FirstOrDefault(),
                Einträge = x.Eintraege,
                FreieEingabe = x.FreieEingabe,
                Typ = x.Typ
            });
        }

        var beziehungen = new List<BeziehungPrintModel>();
        if (!isFall)
        {
            // Runs the synchronous load on the thread pool and awaits it before the context is
            // used again, so the context is never used by two threads at once.
            var beziehungData = await Task.Run(() => dataManager.LoadBeziehungen(db, CachedPrintTn));
            beziehungen = new List<BeziehungPrintModel>(beziehungData.Select(x => new BeziehungPrintModel(CachedPrintTn, x, arten)));
        }

        // Picks the print template per type. Fälle returns early with the raw Fall entity and its
        // fall relationships, so the empty beziehungen list and PersonPrintModel are never used
        // for them.
        switch (CachedPrintTn)
        {
            case Mitarbeiter:
                PrintDocument = PrintDocument.TnStammdatenMitarbeiter;
                break;
            case KontakteAnsprechpartner:
                PrintDocument = PrintDocument.TnStammdatenAnsprechpartner;
                break;
            case Fälle:
                PrintDocument = PrintDocument.TnStammdatenFälle;
                var fallBeziehungen = await dataManager.LoadFallBeziehungen(db, CachedPrintTn);
                return new { Fall = CachedPrintTn, Beziehungen = fallBeziehungen, Zuordnungen = filterfelder };
            default:
                PrintDocument = PrintDocument.TnStammdaten;
                break;
        }

        // Property names match the Person, Beziehungen and Zuordnungen nodes built in
        // GetPrintNavigationParameter.
        return new { Person = new PersonPrintModel(CachedPrintTn), Beziehungen = beziehungen, Zuordnungen = filterfelder };
    }

    /// <summary>
    /// Führt Aktionen vor den Designdialogausführen.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    /// <summary>
    /// Führt Aktionen vor der eigentlichen Druckausführung aus.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        // Nothing is prepared before printing; the completed task lets the print run go on at
        // once.
        return Task.CompletedTask;
    }


    /// <summary>
    /// Führt Aktionen nach der eigentlichen Druckausführung aus.
    /// </summary>
    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    /// <summary>
    /// Löst das Ende eines Druckvorganges aus.
    /// </summary>
    public void PrintFinished(object sender, EventArgs e)
    {
    }

    #endregion

    /// <summary>
    /// Liefert die Zuständigkeitsart "TEILNEHMER" wenn es sich um einen Teilnehmer handelt, relevant für die Berechtigungen und Dropzone etc.
    /// </summary>
    public override PageRightZuständigkeitart Zuständigkeitsart => ParentPage.IsActualTeilnehmer
        ? PageRightZuständigkeitart.Teilnehmer
        : PageRightZuständigkeitart.Person;

    /// <summary>
    /// Liefert den Object-Prefix für Ansichtsberechtigungen.
    /// </summary>
    public override string ObjectPrefix => ClassicPageName;

    /// <inheritdoc cref="PermissionHamburgerMenuViewModelBase.GetViewPermissions"/>
    public override ViewPermission[] GetViewPermissions() => PermissionManager.GetSdPersonViewPermissions();
}
