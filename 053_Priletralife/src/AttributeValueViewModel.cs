/*
 * Holds the value of one attribute field for a record of one of eleven assignment entity types and
 * keeps that record, a shared assignment list and an optional date range view model in step.
 * ZuordnungsArt picks the concrete entity type and must be set before DbEntry or Eintrag are used;
 * Zuordnungen must be set before Eintrag accepts writes. Reading Eintrag creates the record on
 * first use, and writing it stores the text on the record and adds it to or removes it from
 * Zuordnungen. For the two date data types, Zeitraum mirrors Eintrag in both directions through
 * the OnZeitraumDateChanged callback. Multi-token values are kept in Eintrag as one
 * semicolon-separated string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Content.ViewModels;

namespace Priletra.life
{
    public class AttributeValueViewModel : AttributeItemViewModel
    {
        /// <summary>
        /// Backing field for DbEntry; once it is non-null, the Eintrag getter no longer creates a
        /// record.
        /// </summary>
        private data.EntityClasses.CommonEntityBase dbEntry;

        /// <summary>
        /// Must be one of the eleven Filterfelder entity types handled in Eintrag; any other type
        /// makes Eintrag throw NotSupportedException once a record exists.
        /// </summary>
        public Type ZuordnungsArt;
        /// <summary>
        /// Receives DbEntry when it first gets a non-null value; while this is null, the Eintrag
        /// setter ignores every write.
        /// </summary>
        public System.Collections.IList Zuordnungen;

        public AttributeValueViewModel(data.EntityClasses.Filterfelder AttributeField) : base(AttributeField) { }

        public data.EntityClasses.CommonEntityBase DbEntry
        {
            get { return dbEntry; }
            // Assigning a record reloads the token list and then the date range from it, so both
            // reflect the new record's stored text.
            set
            {
                dbEntry = value;
                ReadSelectedTokenValues();
                EvaluateZeitraum();
            }
        }

        public string Merkmalart_Adjektiv { get; set; } // Für das Feld "MerkmalseigenschaftAttribuierend" in der Oberfläche

        internal bool TvIsNothing, TvZuordnung;
        
        public string Target { get; set; }
        
        /// <summary>
        /// Either flag makes the field read-only; for example, full=false and Tv=true gives
        /// IsReadOnly=true and IsTvReadOnly=true.
        /// </summary>
        public bool IsReadOnly { get { return IsFullReadOnly || _IsTvReadOnly; } }
        /// <summary>
        /// Reports the Tv flag only when full read-only is off, so full=true and Tv=true gives
        /// IsTvReadOnly=false. Both setters raise both names because IsReadOnly is derived from the
        /// two fields.
        /// </summary>
        public bool IsTvReadOnly { get { return _IsTvReadOnly && !IsFullReadOnly; } set { _IsTvReadOnly = value; RaisePropertiesChanged("IsTvReadOnly", "IsReadOnly"); } }
        public bool IsFullReadOnly { get { return _IsFullReadOnly; } set { _IsFullReadOnly = value; RaisePropertiesChanged("IsTvReadOnly", "IsReadOnly"); } }
        bool _IsTvReadOnly, _IsFullReadOnly;


        /// <summary>
        /// Joins the selected tokens with ';', e.g. ["a","b"] becomes "a;b", and assigns it through
        /// the Eintrag setter so its validation and list handling apply. A null token list leaves
        /// Eintrag unchanged.
        /// </summary>
        protected override void WriteSelectedTokenValues()
        {
            if (SelectedTokenValues != null)
            {
                Eintrag = string.Join(';'.ToString(), SelectedTokenValues);
            }
        }

        /// <summary>
        /// Splits the stored text back into tokens, e.g. "a;b" becomes ["a","b"]. It does nothing
        /// without an entity type or with a null entry.
        /// </summary>
        protected override void ReadSelectedTokenValues()
        {
            if (ZuordnungsArt != null && Eintrag != null)
                SetValue(Eintrag.ToString().Split(';').OfType<object>().ToList(), nameof(SelectedTokenValues));
        }

        public object Eintrag
        {
            // Assigning DbEntry here triggers ReadSelectedTokenValues and EvaluateZeitraum, which
            // read Eintrag again. By then DbEntry is non-null, so that nested read goes straight
            // to the second switch and does not recurse.
            get
            {
                if (DbEntry == null)
                {
                    switch (ZuordnungsArt)
                    {
                        // Each new record carries this field's ID as FilterfeldID and has an empty
                        // Eintrag until a value is set.
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderTn):
                            DbEntry = new data.EntityClasses.FilterfelderTn { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderKontakte):
                            DbEntry = new data.EntityClasses.FilterfelderKontakte { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderGruppen):
                            DbEntry = new data.EntityClasses.FilterfelderGruppen { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgänge):
                            DbEntry = new data.EntityClasses.FilterfelderVorgänge { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgängeArbeitsschritte):
                            DbEntry = new data.EntityClasses.FilterfelderVorgängeArbeitsschritte { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVerträge):
                            DbEntry = new data.EntityClasses.FilterfelderVerträge { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAufträge):
                            DbEntry = new data.EntityClasses.FilterfelderAufträge { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderMitgliedschaften):
                            DbEntry = new data.EntityClasses.FilterfelderMitgliedschaften { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderUnterrichte):
                            DbEntry = new data.EntityClasses.FilterfelderUnterrichte { FilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderRessourcenEinträge):
                            // Resource entries link to the field through
                            // RessourcenartEintragFilterfeldID instead of FilterfeldID.
                            DbEntry = new data.EntityClasses.FilterfelderRessourcenEinträge { RessourcenartEintragFilterfeldID = ID };
                            break;
                        case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAdressen):
                            DbEntry = new data.EntityClasses.FilterfelderAdressen { FilterfeldID = ID };
                            break;
                        default:
                            // With no record and a null or unlisted type, the getter returns null
                            // and creates nothing.
                            return null;
                    }
                }
                switch (ZuordnungsArt)
                {
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderTn):
                        return ((data.EntityClasses.FilterfelderTn)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderKontakte):
                        return ((data.EntityClasses.FilterfelderKontakte)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderGruppen):
                        return ((data.EntityClasses.FilterfelderGruppen)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgänge):
                        return ((data.EntityClasses.FilterfelderVorgänge)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgängeArbeitsschritte):
                        return ((data.EntityClasses.FilterfelderVorgängeArbeitsschritte)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVerträge):
                        return ((data.EntityClasses.FilterfelderVerträge)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAufträge):
                        return ((data.EntityClasses.FilterfelderAufträge)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderMitgliedschaften):
                        return ((data.EntityClasses.FilterfelderMitgliedschaften)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderUnterrichte):
                        return ((data.EntityClasses.FilterfelderUnterrichte)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderRessourcenEinträge):
                        return ((data.EntityClasses.FilterfelderRessourcenEinträge)DbEntry).Eintrag;
                    case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAdressen):
                        return ((data.EntityClasses.FilterfelderAdressen)DbEntry).Eintrag;
                }
                // Reached only when a record exists but ZuordnungsArt matches none of the listed
                // types.
                throw new NotSupportedException("Der DatenTyp: " + ZuordnungsArt.Name + " wird vom WeitereZuordnungViewModel nicht unterstützt.");
            }
            set
            {
                // Reading Eintrag first also creates DbEntry when it is missing, which the casts
                // in the switch below depend on.
                var CurrentEintrag = Eintrag;
                if (Zuordnungen == null) // too seldom problem with zip
                    return;
                // An equal value changes nothing and raises no notification.
                if (!Equals(value, CurrentEintrag))
                {
                    // The value is accepted if it is null (clearing), if free input is allowed, or
                    // if it matches an item entry case-insensitively after trimming. For example,
                    // " Rot " matches "rot", but the value is stored as given and not normalized.
                    // A rejected value still raises the notification below, which lets bound
                    // controls re-read the unchanged value.
                    if (value == null || FreieEingabe || ItemEntries.Any(x => x.Eintrag.ToLower().Trim() == value.ToString().ToLower().Trim()))
                    {
                        // For date data types, Zeitraum is updated from the new text before it is
                        // stored.
                        if (this.Datentyp == Raldero.Types.Enums.FilterfeldDatentyp.OneDate || this.Datentyp == Raldero.Types.Enums.FilterfeldDatentyp.OneTimeRangeDate)
                        {
                            UpdateZeitraum(value);
                        }
                        // Fremdschlüssel
                        switch (ZuordnungsArt)
                        {
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderTn):
                                ((data.EntityClasses.FilterfelderTn)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderKontakte):
                                ((data.EntityClasses.FilterfelderKontakte)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderGruppen):
                                ((data.EntityClasses.FilterfelderGruppen)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgänge):
                                ((data.EntityClasses.FilterfelderVorgänge)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVorgängeArbeitsschritte):
                                ((data.EntityClasses.FilterfelderVorgängeArbeitsschritte)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderVerträge):
                                ((data.EntityClasses.FilterfelderVerträge)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAufträge):
                                ((data.EntityClasses.FilterfelderAufträge)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderMitgliedschaften):
                                ((data.EntityClasses.FilterfelderMitgliedschaften)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderUnterrichte):
                                ((data.EntityClasses.FilterfelderUnterrichte)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderRessourcenEinträge):
                                ((data.EntityClasses.FilterfelderRessourcenEinträge)DbEntry).Eintrag = value == null ? (string)null : value.ToString();
                                break;
                            // Unlike the other entity types, Adressen records store string.Empty
                            // rather than null when the value is cleared.
                            case var _ when ZuordnungsArt == typeof(data.EntityClasses.FilterfelderAdressen):
                                ((data.EntityClasses.FilterfelderAdressen)DbEntry).Eintrag = value == null ? string.Empty : value.ToString();
                                break;
                            default:
                                throw new NotSupportedException("Der DatenTyp: " + ZuordnungsArt.Name + " wird vom WeitereZuordnungViewModel nicht unterstützt.");
                        }
                        // A record already in the list is removed only when the value becomes null
                        // and its ID is 0. A persisted record that is cleared stays in the list
                        // with an empty value, and a record not yet listed is added only for a
                        // non-null value.
                        if (Zuordnungen.Contains(DbEntry))
                        { // rm if changed to null
                            if (value == null && MainModule.GetIdFromAnonymousType(DbEntry) == 0) // Not persistent
                            {
                                Zuordnungen.Remove(DbEntry);
                            }
                        }
                        else if (value != null)
                        { // add if not null
                            Zuordnungen.Add(DbEntry);
                        }
                    }
                    RaisePropertyChanged("Eintrag");
                }
            }
        }

        // --------------------- ZeitraumTypeViewModel ---------------------

        public ZeitraumTypeViewModel Zeitraum
        {
            // Stored through the base class's GetValue/SetValue under the property's own name.
            get { return GetValue<ZeitraumTypeViewModel>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Callback given to ZeitraumTypeViewModel in UpdateZeitraum. OneDate writes the date with
        /// its time part, OneTimeRangeDate writes the range without it, and other data types are
        /// ignored.
        /// </summary>
        void OnZeitraumDateChanged()
        {
            switch (Datentyp)
            {
                case Raldero.Types.Enums.FilterfeldDatentyp.OneDate:
                    UpdateEintragWithTimeRangeDate();
                    break;
                case Raldero.Types.Enums.FilterfeldDatentyp.OneTimeRangeDate:
                    UpdateEintragWithDateRange();
                    break;
            }
        }

        /// <summary>
        /// If Von is empty, a non-null entry is cleared unless it already equals the formatted
        /// original. If Von is set and an entry exists, the stored value is parsed, only its Date
        /// is replaced by Von, and that value becomes the view model's original before it is
        /// written back with time.
        /// </summary>
        void UpdateEintragWithTimeRangeDate()
        {
            // Requires a Zeitraum; it exists once UpdateZeitraum has run for a date data type.
            if (Zeitraum == null)
                throw new ArgumentException();
                if (!Zeitraum.Von.HasValue)
                {
                    if (Eintrag == null)
                        return;
                    Zeitraum.AcceptValues();
                    if (!Equals(Eintrag, Zeitraum.OriginalItem.ToString(false)))
                    // this condition avoids setter loop with inner Datum.Set logic
                    {
                        Eintrag = null;
                    }
                    return;
                }
                if (Eintrag != null)
                {
                    // Reparsing the current entry keeps whatever else the stored value holds while
                    // the date changes.
                    var zeitraum = data.ValueTypeClasses.ZeitraumType.ParseString(Eintrag.ToString());
                    zeitraum.Date = Zeitraum.Von.Value;
                    Zeitraum.OriginalItem = zeitraum;
                    Zeitraum.RestoreOriginalValues();
                }
            WriteZeitraumToEintrag(true);
        }

        void UpdateEintragWithDateRange()
        {
            WriteZeitraumToEintrag(false);
        }

        /// <summary>
        /// Commits the view model's edits into OriginalItem and writes its text form to Eintrag.
        /// The Eintrag setter then calls UpdateZeitraum again, and the equality check stops that
        /// round trip from repeating.
        /// </summary>
        void WriteZeitraumToEintrag(bool withTime)
        {
            if (Zeitraum == null)
                throw new ArgumentException();

            Zeitraum.AcceptValues();
            if (!Equals(Eintrag, Zeitraum.OriginalItem.ToString(withTime)))
            // this condition avoids setter loop with inner Datum.Set logic
            {
                Eintrag = Zeitraum.OriginalItem.ToString(withTime);
            }
        }

        /// <summary>
        /// Creates Zeitraum lazily with OnZeitraumDateChanged as its change callback. A null value
        /// empties Von and Bis, touching each only when it holds a value.
        /// </summary>
        void UpdateZeitraum(object newValue)
        {
            if (Zeitraum == null)
                Zeitraum = new ZeitraumTypeViewModel(new data.ValueTypeClasses.ZeitraumType(), OnZeitraumDateChanged);

            if (newValue == null)
            {
                if (Zeitraum.Von != null)
                    Zeitraum.Von = null;
                if (Zeitraum.Bis != null)
                    Zeitraum.Bis = null;
                return;
            }

            // Any other value is parsed as a ZeitraumType and becomes the original only when it
            // differs. RestoreOriginalValues then runs in both cases so the editable fields show
            // it.
            var z = data.ValueTypeClasses.ZeitraumType.ParseString(newValue.ToString());

            if (!Equals(z, Zeitraum.OriginalItem))
            {
                Zeitraum.OriginalItem = z;
            }
            Zeitraum.RestoreOriginalValues();
        }

        /// <summary>
        /// Run whenever DbEntry is replaced; for the two date data types it loads Zeitraum from the
        /// new record's entry, and other data types leave Zeitraum as it is.
        /// </summary>
        void EvaluateZeitraum()
        {
            switch (Datentyp)
            {
                case Raldero.Types.Enums.FilterfeldDatentyp.OneDate:
                case Raldero.Types.Enums.FilterfeldDatentyp.OneTimeRangeDate:
                    UpdateZeitraum(Eintrag);
                    break;
            }
        }
    }
}
