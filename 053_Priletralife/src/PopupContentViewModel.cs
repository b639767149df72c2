/*
 * Drives the info popup of a TextboxWithChoosing: it decides whether the popup can show anything
 * for the current selection, loads that content, and works out which of its buttons are visible.
 * BeginLoadData looks at the textbox content, the selected value and the content mode. It then
 * either stores ready content at once, marks the popup as not showable, or records LoadType and an
 * ID and calls ExecuteLoad. ExecuteLoad hands LoadData and LoadDataEnd to
 * BeginAsyncThenDispatcher. LoadData reads the shared LoadType, LoadTypeID and LoadTypeParamter to
 * build a popup view model, and LoadDataEnd stores it in Content. The visibility properties are
 * computed from Parent, HasSelectedValue, IsDeleted and the info-box flag, and their setters
 * announce the computed properties that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Produkte;
using static Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten;
using static Priletra.life.MainModule;
using static Raldero.Components.Threading.ThreadHelper;

namespace Priletra.life
{
    public class PopupContentViewModel : ViewModelBase
    {
        /// <summary>
        /// Content modes for which SupportsInfoArea is false, so IsInfoBoxVisible, and with it the
        /// info and wizard buttons, stays false whatever else is set.
        /// </summary>
        private readonly TextboxWithChoosing.ContentModes[] NotSopportedContentModes =
        [
            TextboxWithChoosing.ContentModes.Fall,
            TextboxWithChoosing.ContentModes.Auftragstyp,
            TextboxWithChoosing.ContentModes.Datei,
            TextboxWithChoosing.ContentModes.DatenbankString,
            TextboxWithChoosing.ContentModes.ExecuteCommand,
            TextboxWithChoosing.ContentModes.Formel,
            TextboxWithChoosing.ContentModes.Kompetenz,
            TextboxWithChoosing.ContentModes.Kompetenzen,
            TextboxWithChoosing.ContentModes.KundenDbMandanten,
            TextboxWithChoosing.ContentModes.Unknown,
            TextboxWithChoosing.ContentModes.Vertragsarten,
            TextboxWithChoosing.ContentModes.Verzeichnis,
            TextboxWithChoosing.ContentModes.Wirtschaftszweig,
            TextboxWithChoosing.ContentModes.Berufsfelder,
            TextboxWithChoosing.ContentModes.Tätigkeit,
            TextboxWithChoosing.ContentModes.Ausbildung,
            TextboxWithChoosing.ContentModes.Weiterbildung,
            TextboxWithChoosing.ContentModes.InvoiceTemplate,
            TextboxWithChoosing.ContentModes.AghAbrechnung,
            TextboxWithChoosing.ContentModes.Leistungen
        ];
        /// <summary>
        /// Backing flag for the IsInfoBoxVisible setter; the getter combines it with three other
        /// conditions, so setting it to true does not by itself make the info box visible.
        /// </summary>
        private bool _InfoButtonVisible = true;

        private TextboxWithChoosing _Parent;

        private bool _IsDeleted;

        private bool _HasSelectedValue;

        private object _Content;

        private bool _IsLoaded;

        /// <summary>
        /// Three-state value that starts as false rather than null.
        /// </summary>
        private bool? _ToggleIsChecked = false;

        /// <summary>
        /// The popup edit button stays collapsed for these modes; they are also the modes whose
        /// content BeginLoadData takes directly from the textbox content instead of loading it by
        /// ID.
        /// </summary>
        private static readonly IEnumerable<TextboxWithChoosing.ContentModes> ModesWithoutNavigateFromPopup =
        [
            TextboxWithChoosing.ContentModes.Tätigkeitsschlüssel,
            TextboxWithChoosing.ContentModes.Standort,
            TextboxWithChoosing.ContentModes.Krankheit
        ];

        private static readonly IEnumerable<TextboxWithChoosing.ContentModes> ModesWithoutRefresh =
        [
            TextboxWithChoosing.ContentModes.Tätigkeitsschlüssel,
            TextboxWithChoosing.ContentModes.Standort,
            TextboxWithChoosing.ContentModes.Krankheit
        ];

        /// <summary>
        /// Unlike the two lists above, Standort is not here, so technical data stays visible for
        /// locations.
        /// </summary>
        private static readonly IEnumerable<TextboxWithChoosing.ContentModes> ModesWithoutTechDaten =
        [
            TextboxWithChoosing.ContentModes.Tätigkeitsschlüssel,
            TextboxWithChoosing.ContentModes.Krankheit
        ];

        public TextboxWithChoosing Parent
        {
            get => _Parent;
            set
            {
                _Parent = value;
                Changed(nameof(Parent));

                // These computed properties read Parent, so bindings are told to re-read them when
                // the parent changes.
                Changed(nameof(SupportsInfoArea));
                Changed(nameof(ClearButtonVisibility));
                Changed(nameof(EditButtonVisibility));
            }
        }

        public bool IsDeleted
        {
            get => _IsDeleted;
            set
            {
                _IsDeleted = value;
                Changed(nameof(IsDeleted));
                Changed(nameof(IsInfoBoxVisible));
                Changed(nameof(InfoButtonVisibility));
                Changed(nameof(InfoWizardButtonVisibility));
                Changed(nameof(EditButtonVisibility));
            }
        }

        /// <summary>
        /// Shares IsInfoBoxVisible with InfoWizardButtonVisibility but splits on IsWizardBox, so at
        /// most one of the two buttons is visible; a null Parent counts as a non-wizard box.
        /// </summary>
        public Visibility InfoButtonVisibility => IsInfoBoxVisible && !(Parent?.IsWizardBox ?? false)
            ? Visibility.Visible
            : Visibility.Collapsed;

        public bool IsInfoBoxVisible
        {
            // All four conditions must hold; for example, with a supported mode, a selected value
            // and no deletion, but the flag set to false, the info box is still hidden.
            get => SupportsInfoArea && HasSelectedValue && !IsDeleted && _InfoButtonVisible;
            set
            {
                _InfoButtonVisible = value;
                Changed(nameof(IsInfoBoxVisible));
                Changed(nameof(InfoButtonVisibility));

                Changed(nameof(EditButtonVisibility));
                Changed(nameof(InfoWizardButtonVisibility));
            }
        }
        public Visibility InfoWizardButtonVisibility => IsInfoBoxVisible && (Parent?.IsWizardBox ?? false)
            ? Visibility.Visible
            : Visibility.Collapsed;

        /// <summary>
        /// Requires the info box to be hidden, so the edit button never shows at the same time as
        /// the info or wizard button; it also follows the parent's own edit button visibility.
        /// </summary>
        public Visibility EditButtonVisibility => HasSelectedValue && !IsDeleted && Parent != null &&
                                                  Parent.EditButtonVisibility == Visibility.Visible &&
                                                  !IsInfoBoxVisible
            ? Visibility.Visible
            : Visibility.Collapsed;

        /// <summary>
        /// Outside the excluded modes, visibility comes from whether the parent's edit command can
        /// execute with the parent as its argument; ToVisibility turns that bool into a Visibility.
        /// </summary>
        public Visibility PopUpEditVisibility => HasSelectedValue && !IsDeleted && Parent != null
            ? !ModesWithoutNavigateFromPopup.Contains(Parent.ContentMode)
                ? Parent.EditButtonCommand.CanExecute(Parent, null).ToVisibility()
                : Visibility.Collapsed
            : Visibility.Collapsed;


        public Visibility RefreshButtonVisibility => HasSelectedValue && !IsDeleted && Parent != null
            ? !ModesWithoutRefresh.Contains(Parent.ContentMode)
                ? Visibility.Visible
                : Visibility.Collapsed
            : Visibility.Collapsed;


        public Visibility TechDatenVisibility => HasSelectedValue && !IsDeleted && Parent != null
            ? !ModesWithoutTechDaten.Contains(Parent.ContentMode)
                ? Visibility.Visible
                : Visibility.Collapsed
            : Visibility.Collapsed;

        /// <summary>
        /// Unlike the other buttons this ignores IsDeleted, so a selection whose record was deleted
        /// can still be cleared.
        /// </summary>
        public Visibility ClearButtonVisibility => HasSelectedValue && Parent != null &&
                                                   Parent.ClearButtonVisibility == Visibility.Visible
            ? Visibility.Visible
            : Visibility.Collapsed;

        public bool HasSelectedValue
        {
            get => _HasSelectedValue;
            set
            {
                _HasSelectedValue = value;
                Changed(nameof(HasSelectedValue));
                Changed(nameof(IsInfoBoxVisible));
                Changed(nameof(InfoButtonVisibility));
                Changed(nameof(InfoWizardButtonVisibility));
                Changed(nameof(EditButtonVisibility));
                Changed(nameof(ClearButtonVisibility));
            }
        }

        public bool? ToggleIsChecked
        {
            get => _ToggleIsChecked;
            set
            {
                _ToggleIsChecked = value;
                Changed(nameof(ToggleIsChecked));
            }
        }


        public object Content
        {
            get => _Content;
            set
            {
                _Content = value;
                Changed(nameof(Content));
            }
        }

        public bool IsLoaded
        {
            get => _IsLoaded;
            set
            {
                _IsLoaded = value;
                Changed(nameof(IsLoaded));
            }
        }

        /// <summary>
        /// LoadType, LoadTypeID and LoadTypeParamter are the state that BeginLoadData and
        /// ExecuteLoad set and LoadData reads; in Konto and Kostenstelle mode LoadTypeID holds the
        /// parent's value and LoadTypeParamter holds the account or cost centre number.
        /// </summary>
        public Type LoadType { get; set; }
        public long LoadTypeID { get; set; }
        public object LoadTypeParamter { get; set; }

        /// <summary>
        /// Picks one of three paths: textbox content and selected value both present; content gone
        /// but the selected value is itself an entity; or neither, where the mode decides the type.
        /// With OnlyCheck true, no load is started but the info box flag is still set, and the
        /// directly built content is still stored.
        /// </summary>
        public void BeginLoadData(object TextboxContent, object SelectedValue,
            TextboxWithChoosing.ContentModes ContentMode, bool OnlyCheck = false)
        {
            var canShow = true;
            int val;
            // Mit gegebenem Textboxcontent
            if (TextboxContent != null && SelectedValue != null)
            {
                // LoadData compares this runtime type with exact typeof checks, so the entity's
                // concrete class decides which query runs.
                LoadType = TextboxContent.GetType();
                if (ContentMode == TextboxWithChoosing.ContentModes.Tätigkeitsschlüssel)
                {
                    // Falls es um Tätigkeitsschlüssel geht, kann direkt geladen werden 
                    Content = TextboxContent;
                    IsLoaded = true;
                }
                else if (ContentMode == TextboxWithChoosing.ContentModes.Krankheit)
                {
                    // The active participant's birth date and gender are passed on; if there is no
                    // active participant, the null-conditional chain passes nulls.
                    Content = new KrankheitViewModel(null, (IKrankheit)TextboxContent,
                        TeilnehmerOperations.Active?.Data?.Geburtsdatum, TeilnehmerOperations.Active?.Geschlecht);
                    IsLoaded = true;
                }
                else if (ContentMode == TextboxWithChoosing.ContentModes.Standort)
                {
                    Content = new StandortPopupContentViewModel((AdresseDataModel)TextboxContent);
                    IsLoaded = true;
                }
                else if (ContentMode == TextboxWithChoosing.ContentModes.TeilnahmeverlaufInklMitarbeiter)
                {
                    // The ID comes from the content entity, not from SelectedValue, and LoadData
                    // chooses the query from the content's concrete type set above.
                    if (!OnlyCheck)
                        ExecuteLoad(((PersonenBase)TextboxContent).ID);
                }
                else if (SelectedValue is int number)
                {
                    val = number;
                    if (!OnlyCheck)
                        ExecuteLoad(val);
                }
                else if (SelectedValue is string s && int.TryParse(s, out val))
                {
                    if (!OnlyCheck)
                        ExecuteLoad(val);
                }
                else
                {
                    canShow = false;
                }
            }
            // Mit gelöschtem TextboxContent
            else if (TextboxContent == null && SelectedValue != null && SelectedValue is CommonEntityBase id)
            {
                LoadType = SelectedValue.GetType();
                var pi = SelectedValue.GetType().GetProperty("ID");
                // Only a read-only ID property holding a boxed int is accepted; a writable
                // property, a missing one, or a value of another type such as long hides the info
                // box.
                if (pi != null && pi.CanWrite == false)
                {
                    var idValue = pi.GetValue(SelectedValue);
                    if (idValue != null && idValue is int)
                    {
                        if (!OnlyCheck)
                            ExecuteLoad((int)idValue);
                    }
                    else
                    {
                        canShow = false;
                    }
                }
                else
                {
                    canShow = false;
                }
            }
            else
            {
                // The type comes from the mode here; modes not listed leave LoadType as it was
                // from the previous call.
                switch (ContentMode)
                {
                    case TextboxWithChoosing.ContentModes.Krankenkasse:
                    case TextboxWithChoosing.ContentModes.Kontakt:
                        LoadType = typeof(Kontakte);
                        break;
                    case TextboxWithChoosing.ContentModes.Massnahme:
                        LoadType = typeof(Auftraege);
                        break;
                    case TextboxWithChoosing.ContentModes.Konto:
                        LoadType = typeof(Konten);
                        break;
                    case TextboxWithChoosing.ContentModes.Kostenstelle:
                        LoadType = typeof(Kostenstellen);
                        break;
                    case TextboxWithChoosing.ContentModes.Qualifizierungsstufe:
                        LoadType = typeof(AuftraegeStufen);
                        break;
                    case TextboxWithChoosing.ContentModes.KontakteAnsprechpartner:
                    case TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent:
                        LoadType = typeof(KontakteAnsprechpartner);
                        break;
                    case TextboxWithChoosing.ContentModes.Produkt:
                        LoadType = typeof(Produkte);
                        break;
                }

                if (canShow)
                {
                    // For accounts and cost centres the selected value is the account or cost
                    // centre number, not a record ID, so the int and string ID paths are skipped
                    // and the parent's value is used as the ID.
                    var isKontoMode = ContentMode == TextboxWithChoosing.ContentModes.Konto ||
                                      ContentMode == TextboxWithChoosing.ContentModes.Kostenstelle;

                    if (SelectedValue is int number && !isKontoMode)
                    {
                        if (!OnlyCheck)
                            ExecuteLoad(number);
                    }
                    else if (SelectedValue is string s && int.TryParse(s, out val) && !isKontoMode)
                    {
                        if (!OnlyCheck)
                            ExecuteLoad(val);
                    }
                    // Ausnahmebehandlung für Konten, ParentValue wird übergeben
                    else if (isKontoMode && Parent.ParentValue != null)
                    {
                        if (!OnlyCheck)
                        {
                            // Ein anderes Konto is übergeben worden
                            if (LoadTypeParamter != SelectedValue)
                            {
                                LoadTypeParamter = SelectedValue;
                                IsLoaded = false;
                            }

                            // The unboxing cast expects the parent's value to be a boxed int.
                            ExecuteLoad((int)Parent.ParentValue);
                        }
                    }
                    else if (ContentMode == TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent)
                    {
                        // Reached only when the checks above failed, for example for a long of 42,
                        // which ToString turns into "42" and so loads ID 42.
                        if (SelectedValue != null && int.TryParse(SelectedValue.ToString(), out val))
                            ExecuteLoad(val);
                    }
                    else
                    {
                        canShow = false;
                    }
                }
            }

            // Fall mode never shows the info box, whatever the branches above decided.
            if (ContentMode == TextboxWithChoosing.ContentModes.Fall)
                canShow = false;

            if (canShow == false)
            {
                IsInfoBoxVisible = false;
                return;
            }

            // Setting true only stores the flag; the getter still requires a supported mode, a
            // selected value and no deletion.
            if (!IsInfoBoxVisible)
                IsInfoBoxVisible = true;
        }

        public bool SupportsInfoArea
        {
            get => Parent != null && !NotSopportedContentModes.Contains(Parent.ContentMode);
        }

        /// <summary>
        /// Reloads only when nothing is loaded yet or the ID changed: with IsLoaded true and
        /// LoadTypeID 5, a value of 5 does nothing and 7 starts a load. LoadTypeID is set before
        /// the load starts because LoadData reads it.
        /// </summary>
        private void ExecuteLoad(long Value)
        {
            if (!IsLoaded || LoadTypeID != Value)
            {
                LoadTypeID = Value;
                DateTime? dt_ReferenceDate = null;
                // For products, a reference date from the parent's DataContext is passed as
                // LoadData's parameter; it stays null when the DataContext does not implement
                // ISupportsProductSelection.
                if (LoadType == typeof(Produkte) &&
                    (this.Parent as FrameworkElement)?.DataContext is ISupportsProductSelection supportsProductSelection)
                    dt_ReferenceDate = supportsProductSelection.PredefinedReferenceDate;
                BeginAsyncThenDispatcher(LoadData, LoadDataEnd, dt_ReferenceDate);
            }
        }

        /// <summary>
        /// Opens a fresh data context and disposes it on return. Each query skips records flagged
        /// as deleted in TechDaten, and SingleOrDefault gives null when nothing matches. A LoadType
        /// with no branch also returns null, which makes LoadDataEnd hide the info box.
        /// </summary>
        public object LoadData(object Parameter)
        {
            object result = null;
            using (var Context = ConnectionManager.NewDataContext())
            {
                // Kontakt
                if (LoadType == typeof(Kontakte))
                {
                    // AsNoTracking plus a projection into the popup model means the context does
                    // not track the loaded data; the first main and the first correspondence
                    // address are taken, each null if there is none.
                    result = Context.Kontakte.AsNoTracking().Where(x =>
                            x.ID == LoadTypeID && x.TechDaten.Geloescht == false)
                        .Select(x => new KontaktePopupContentViewModel
                        {
                            Anzeigename = x.Anzeigename,
                            Firmenname = x.Firmenname,
                            HauptAdresse = x.Adressen.Where(y => y.IstHauptanschrift == true).FirstOrDefault(),
                            PostAdresse = x.Adressen.Where(y => y.IstKorrespondenzanschrift == true).FirstOrDefault(),
                            TechDaten = x.TechDaten
                        }).SingleOrDefault();
                }
                // Person
                else if (LoadType == typeof(Mitarbeiter) || LoadType == typeof(Teilnehmer))
                {
                    // Employees and participants both come from PersonenBase, looked up by ID.
                    var query = Context.PersonenBase.AsNoTracking()
                        .Where(x => x.ID == LoadTypeID && x.TechDaten.Geloescht == false);

                    result = query.Select(x => new PersonenPopupContentViewModel
                    {
                        Name = x.Name,
                        Abteilung = x.Abteilung,
                        HauptAdresse = x.Adressen.Where(y => y.IstHauptanschrift == true).FirstOrDefault(),
                        PostAdresse = x.Adressen.Where(y => y.IstKorrespondenzanschrift == true).FirstOrDefault(),
                        TechDaten = x.TechDaten
                    }).SingleOrDefault();
                }
                // Ansprechpartner
                else if (LoadType == typeof(KontakteAnsprechpartner))
                {
                    var query = Context.KontakteAnsprechpartner.AsNoTracking().Where(x =>
                        x.ID == LoadTypeID && x.TechDaten.Geloescht == false);
                    result = query.Select(x => new KontaktAnsprechpartnerPopupContentViewModel
                    {
                        Name = x.Name,
                        KontaktDisplayName = x.Kontakt.Anzeigename,
                        Abteilung = x.Abteilung,
                        HauptAdresse = x.Adressen.Where(y => y.IstHauptanschrift == true).FirstOrDefault(),
                        PostAdresse = x.Adressen.Where(y => y.IstKorrespondenzanschrift == true).FirstOrDefault(),
                        TechDaten = x.TechDaten
                    }).SingleOrDefault();
                }
                // Auftrag
                else if (LoadType == typeof(Auftraege))
                {
                    result = Context.Auftraege.AsNoTracking().Where(x => x.ID == LoadTypeID && x.TechDaten.Geloescht == false)
                        .Select(x => new AufträgePopupContentViewModel
                        {
                            Anzeigename = x.Anzeigename,
                            Leistungstitel = x.Leistungstitel,
                            Typ = x.Typ.KürzelAnzeige,
                            Zeitraum = x.Zeitraum,
                            IsEmaw = x.EmawDaten != null && x.EmawDaten.EmawAktiv,
                            TechDaten = x.TechDaten
                        }).SingleOrDefault();

                    // The projection cannot fill the two lists, so reference numbers, with their
                    // Art included, and EMAW numbers are loaded by the order's ID in separate
                    // queries.
                    if (result != null)
                    {
                        var popupContent = (AufträgePopupContentViewModel)result;

                        popupContent.Referenznummern.AddRange(
                            Context.Referenznummern.Include("Art").Where(x =>
                                x.AuftragID != null && x.AuftragID == LoadTypeID &&
                                x.TechDaten.Geloescht == false).ToArray());

                        var mnr = Context.AuftraegeEmawNummern.Where(x =>
                            x.AuftragID == LoadTypeID && x.TechDaten.Geloescht == false).ToArray();

                        foreach (var mn in mnr)
                        {
                            // Each entry is the measure number and the procedure branch number
                            // joined by a slash, for example "123/4".
                            var nummer = mn.Massnahme.Massnahmenummer + "/" + mn.VerfahrenszweigNummer;
                            popupContent.Maßnahmenummern.Add(nummer);
                        }
                    }
                }
                // Qualifizierungsstufen, Abschnitte
                else if (LoadType == typeof(AuftraegeStufen))
                {
                    var query = Context.AuftraegeStufen.AsNoTracking()
                        .Where(x => x.ID == LoadTypeID && x.TechDaten.Geloescht == false);
                    result = query.Select(x => new AbschnittPopupContentViewModel
                    {
                        Bezeichnung = x.Bezeichnung,
                        Kürzel = x.Kuerzel,
                        Zeitraum = x.Zeitraum,
                        Zwischenergebnis = x.ErgebnisErfassen ?? false,
                        TechDaten = x.TechDaten
                    }).SingleOrDefault();
                }
                // Konten
                else if (LoadType == typeof(Konten))
                {
                    var kontoText = LoadTypeParamter as string;
                    // The account number may arrive as text or as a boxed int: "4711" is parsed to
                    // 4711, and a boxed 4711 is unboxed directly.
                    var KontoNr = (kontoText != null && int.TryParse(kontoText, out var parsedKontoNr)) ? parsedKontoNr : (int)LoadTypeParamter;

                    // LoadTypeID here is the parent's value set in BeginLoadData, and it selects
                    // which account list is read before filtering by number.
                    result = Listings
                        .GetFinanzKonten((int)LoadTypeID)
                        .Where(x => x.Konto == KontoNr)
                        .Select(x => new KontenPopupContentViewModel
                        {
                            Nummer = x.Konto,
                            Bezeichnung = x.Beschriftung,
                            Kontozweck = x.Kontenzweck,
                            TechDaten = x.TechDaten
                        }).SingleOrDefault();
                }
                // Kostenstellen
                else if (LoadType == typeof(Kostenstellen))
                {
                    // Cost centre numbers are compared as strings, so a boxed int 100 is matched
                    // as "100".
                    var KostNr = LoadTypeParamter?.ToString();
                    result = Listings
                        .GetFinanzKostenstellen((int)LoadTypeID)
                        .Where(x => x.KostNr == KostNr)
                        .Select(x => new KostenstellenPopupContentViewModel
                        {
                            Nummer = x.KostNr,
                            Bezeichnung = x.Bezeichnung,
                            Kurzbezeichnung = x.Kurzbezeichnung,
                            TechDaten = x.TechDaten
                        }).SingleOrDefault();
                }
                // Produkte
                else if (LoadType == typeof(Produkte))
                {
                    // Parameter is the reference date chosen in ExecuteLoad, or null. Unlike the
                    // other branches, this one always returns a new view model, so LoadDataEnd
                    // receives non-null content.
                    var prod = ProdukteManager.GetValidProduct((int)LoadTypeID, (DateTime?)Parameter);
                    result = new ProductPopupContentViewModel(prod);
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the result, shows the info box only when something was found, and marks the data
        /// as loaded so that ExecuteLoad skips reloading the same ID.
        /// </summary>
        public void LoadDataEnd(object Result)
        {
            Content = Result;
            IsInfoBoxVisible = Content != null;
            IsLoaded = true;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
