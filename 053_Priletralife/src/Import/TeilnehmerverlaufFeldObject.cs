/*
 * Maps one column of a participant import onto a booking for order AuftragID: the booking itself,
 * a new section on it, a characteristic entry on it, or a custom page. Every other target kind is
 * handed to the TeilnehmerFeldObject base. Zielart selects the kind, Ziel or ZielInt the concrete
 * field, and Ziele supplies the options offered for the current kind. During import GetObject
 * first resolves or creates the entity for a participant, then SetField writes the cell text into
 * that entity, so SetField's casts depend on both calls seeing the same Zielart. GetTeilnahme
 * serves every booking-based kind and adds new bookings to the participant's Registrierungen, so
 * later columns of the same row find them again.
 */
using seltania.controlsWPF;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Raldero.connect.core.Identity;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life.Import
{
    public class TeilnehmerverlaufFeldObject : TeilnehmerFeldObject
    {
        /// <summary>
        /// Kinds below 500 are not resolved here: GetObject, SetField, ZielInt and Ziele pass them
        /// to the base class, while 500 to 503 are handled in this class; ZielString additionally
        /// handles MerkmalPerson itself.
        /// </summary>
        public enum FeldZielArtWithAuftrag
        {
            [Description("Feld ignorieren")]
            Ignorieren = 0,
            [Description("Tn")]
            Teilnehmer = 1,
            [Description("Allgemeinbildende Schule")]
            Schule = 2,
            [Description("Berufliche Schule")]
            BSchule = 3,
            [Description("Hochschule / Universität")]
            Uni = 4,
            [Description("Weiterbildung / Qualifikation")]
            Qualifikation = 5,
            [Description("Ausbildung")]
            Ausbildung = 6,
            [Description("Beruflicher Werdegang / Tätigkeit")]
            Tätigkeit = 7,
            [Description("Berufliche Praktika")]
            Praktika = 8,
            [Description("Adresse")]
            Adresse = 10,
            [Description("Staatsangehörigkeit")]
            Staats = 11,
            [Description("Bankverbindung")]
            Bank = 12,
            [Description("Merkmal (Stammdaten)")]
            MerkmalPerson = 15,
            [Description("Auftrag")]
            Auftrag = 500,
            [Description("Neuer Abschnitt")]
            Abschnitt = 501,
            [Description("Merkmal")]
            Merkmal = 502,
            [Description("Eigene Seite")]
            Seite = 503
        }

        /// <summary>
        /// Fields of the booking for Zielart Auftrag; SetField writes each into the
        /// Teilnahmeverlauf that GetObject returned, and Ziele lists them sorted by description.
        /// </summary>
        public enum FeldZielAuftrag
        {
            [Description("Förderzeitraum (Beginn-Datum)")]
            FörderZeitraumVon = 1,
            [Description("Förderzeitraum (Ende-Datum)")]
            FörderZeitraumBis = 2,
            [Description("EMAW aktiv")]
            emawaktiv = 3,
            [Description("Jobportal aktiv")]
            jnwaktiv = 4,
            [Description("BAMF aktiv")]
            bamfaktiv = 5,
        }

        /// <summary>
        /// Fields of a booking section for Zielart Abschnitt; the numbers skip 2, and ZielInt
        /// converts between these numbers and the enum, so a stored number maps back only to the
        /// member with exactly that value.
        /// </summary>
        public enum FeldZielAuftragAbschnitt
        {
            [Description("Status (aktiv/wartend/beendet/abgebrochen/inaktiv)")]
            Status = 1,
            [Description("Zeitraum (Beginn-Datum)")]
            ZeitraumVon = 3,
            [Description("Zeitraum (Ende-Datum)")]
            ZeitraumBis = 4,
            [Description("Zeitraum, geplant (Beginn-Datum)")]
            GeplantZeitraumVon = 5,
            [Description("Zeitraum, geplant (Ende-Datum)")]
            GeplantZeitraumBis = 6,
            [Description("Abschnitt oder Stufe")]
            Stufe = 7,
            [Description("Standort")]
            Standort = 8,
            [Description("Notizen")]
            Notizen = 9,
        }

        /// <summary>
        /// Order whose booking is found or created; GetTeilnahme and the Stufe lookup in SetField
        /// both filter by it, and it stays 0 until assigned.
        /// </summary>
        public int AuftragID = 0;

        public bool TargetIsCustomPage => Zielart == FeldZielArtWithAuftrag.Seite;

        /// <summary>
        /// Returns the booking of the parent participant for AuftragID, searching in memory first,
        /// then the database, and otherwise creating one; the parent must be a Teilnehmer or the
        /// cast throws.
        /// </summary>
        private Teilnahmeverlauf GetTeilnahme(QlDataContext db, CommonEntityBase parent)
        {
            var Tn = (Teilnehmer)parent;
            // With AlwaysCreateBooking set, saved bookings are never reused: only unsaved ones (ID
            // 0) already created during this import qualify, so each participant gets one new
            // booking per import run.
            var AlwaysCreateBooking = ImportObject.Settings.AlwaysCreateBooking;
            // Among several matching bookings the one with the lowest Status value wins, e.g.
            // Status 0 before Status 2.
            var Tnv = Tn.Registrierungen.Where(t => t.AuftragID == AuftragID && (!AlwaysCreateBooking || t.ID == 0)).OrderBy(t => t.Status).FirstOrDefault();
            if (Tnv == null)
            {
                int TnId = Tn.ID;
                // A participant with ID 0 is not yet saved and can have no stored bookings, so the
                // database query is skipped.
                if (TnId > 0 && !AlwaysCreateBooking)
                {
                    // Qualifizierungsstufen is loaded with the booking so Abschnitt targets add to
                    // the existing section list; deleted bookings are excluded. A booking found
                    // here is not added to Registrierungen, so a later call repeats this query.
                    Tnv = db.Teilnahmeverlauf.Include("Qualifizierungsstufen")
                                    .Where(t => t.AuftragID == AuftragID && t.TeilnehmerID == TnId && t.TechDaten.Geloescht == false)
                                    .OrderBy(t => t.Status).FirstOrDefault() as Teilnahmeverlauf;
                }
                if (Tnv == null)
                {
                    // A new booking starts at Status 0 with StatusSeit set to the local clock, not
                    // db.ServerTime.
                    Tnv = TeilnahmeManager.CreateNewTeilnahmeverlauf();
                    Tnv.AuftragID = AuftragID;
                    Tnv.Status = 0;
                    Tnv.StatusSeit = DateTime.Now;
                    if (!Tnv.Zustaendigkeiten.Any())
                    {
                        // Single requires exactly one non-deleted internal responsibility of kind
                        // 1 for the current client; zero or several matches throw and abort
                        // resolving this booking.
                        var Zu = db.Zustaendigkeiten.AsNoTracking().Single(x => x.MandantID == IdentityManager.ClientId && x.IstIntern && x.InternArt > 0 && x.InternArt == 1 && !x.TechDaten.Geloescht);
                        var Td = new TeilnehmerZustaendigkeiten() { ZustaendigkeitID = Zu.ID };
                        // The current user is recorded as staff member only when that user ID
                        // exists in Mitarbeiter; otherwise MitarbeiterID stays unset.
                        if (db.Mitarbeiter.Any(x => x.ID == IdentityManager.User.UserId))
                            Td.MitarbeiterID = IdentityManager.User.UserId;
                        Tnv.Zustaendigkeiten.Add(Td);
                    }
                    // Adding to Registrierungen is what lets the next column of the same
                    // participant find this booking through the in-memory search above.
                    Tn.Registrierungen.Add(Tnv);
                }
                else
                {
                    var Felder = db.FilterfelderTn.Where(f => f.TeilnahmeverlaufID != null && f.TeilnahmeverlaufID == Tnv.ID).ToArray();
                }
            }
            return Tnv;
        }

        /// <summary>
        /// Creates or finds the entity that SetField will write into; Auftrag and Seite both return
        /// the booking itself.
        /// </summary>
        internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
        {
            switch (Zielart)
            {
                case FeldZielArtWithAuftrag.Auftrag:
                    return GetTeilnahme(db, ParentEntity);
                case FeldZielArtWithAuftrag.Abschnitt:
                    var Tn_ = GetTeilnahme(db, ParentEntity);
                    // Every call for an Abschnitt column adds a fresh section that inherits the
                    // booking's current status, so two Abschnitt columns in one row produce two
                    // sections rather than filling one.
                    var Stufe_ = new TeilnahmeverlaufsStufen() { Status = Tn_.Status, Registrierung = Tn_ };
                    Tn_.Qualifizierungsstufen.Add(Stufe_);
                    return Stufe_;
                case FeldZielArtWithAuftrag.Merkmal:
                    var Tn = GetTeilnahme(db, ParentEntity);
                    // An existing entry for the same filter field on the booking is reused, so the
                    // value overwrites instead of duplicating.
                    var F = Tn.FilterfelderTnEintraege.FirstOrDefault(x => x.FilterfeldID == FilterFeldID);
                    if (F == null)
                    {
                        // A null FilterFeldID becomes 0 here; the new entry is linked to the
                        // booking only through its Teilnahmeverlauf reference.
                        F = new FilterfelderTn() { Teilnahmeverlauf = Tn, FilterfeldID = FilterFeldID ?? 0 };
                    }
                    return F;
                case FeldZielArtWithAuftrag.Seite:
                    return GetTeilnahme(db, ParentEntity);
            }
            return base.GetObject(db, ParentEntity, Id);
        }

        /// <summary>
        /// The getter casts Ziel to the enum of the current kind, so Ziel must hold a value of that
        /// enum type; for Merkmal and Seite it returns the filter field ID or page ID instead.
        /// </summary>
        public override object ZielInt
        {
            get
            {
                switch ((FeldZielArtWithAuftrag)_Zielart)
                {

                    case FeldZielArtWithAuftrag.Auftrag:
                        return (int)(FeldZielAuftrag)Ziel;
                    case FeldZielArtWithAuftrag.Abschnitt:
                        return (int)(FeldZielAuftragAbschnitt)Ziel;
                    case FeldZielArtWithAuftrag.Merkmal:
                        return FilterFeldID;
                    case FeldZielArtWithAuftrag.Seite:
                        return CustomPageId;
                    default: return base.ZielInt;
                }
            }
            set
            {
                switch (Zielart)
                {
                    case FeldZielArtWithAuftrag.Auftrag:
                        Ziel = (FeldZielAuftrag)value;
                        break;
                    case FeldZielArtWithAuftrag.Abschnitt:
                        Ziel = (FeldZielAuftragAbschnitt)value;
                        break;
                    case FeldZielArtWithAuftrag.Merkmal:
                        // The filter field ID is accepted only when it belongs to a person filter
                        // in Listings.Filterfelder; otherwise the previous FilterFeldID stays
                        // while Ziel is still set to the Merkmal marker.
                        if (Listings.Filterfelder.Where(f => f.IstPersonenfilter && f.ID == (int)value).Any()) FilterFeldID = (int)value;
                        Ziel = FeldZielArtWithAuftrag.Merkmal;
                        break;
                    case FeldZielArtWithAuftrag.Seite:
                        Ziel = FeldZielArtWithAuftrag.Seite;
                        // For a custom page the value must be the page ID as a string; any other
                        // type makes this cast throw.
                        CustomPageId = (string)value;
                        break;
                    default:
                        base.ZielInt = value; break;
                }
                // Raised after every branch, including the base one, so bindings refresh whichever
                // kind was set.
                Changed(nameof(ZielInt));
            }
        }

        public override bool ZielNrVisible
        {
            get
            {
                // Merkmal, Auftrag and Seite identify their target fully through ZielInt, so the
                // extra number field is hidden for them.
                return base.ZielNrVisible && Zielart != FeldZielArtWithAuftrag.Merkmal && Zielart != FeldZielArtWithAuftrag.Auftrag && Zielart != FeldZielArtWithAuftrag.Seite;
            }
        }

        public override int ZielNr
        {
            get
            {
                if (Zielart == FeldZielArtWithAuftrag.Merkmal)
                {
                    // For Merkmal the number is the selected filter field ID, read through
                    // ZielInt, and 0 when none is selected.
                    return (int?)ZielInt ?? 0;
                }
                return base.ZielNr;
            }
            set
            {
                // The setter stores the raw number for every kind, even though the getter ignores
                // it for Merkmal.
                _ZielNr = value;
                Changed(nameof(ZielNr));
            }
        }

        public override bool IsIgnored => Zielart == FeldZielArtWithAuftrag.Ignorieren;

        public override string ZielArtString
        {
            get
            {
                // Custom pages show the internal page name from CustomPagesCache, looked up by
                // CustomPageId; other kinds show the enum member name.
                if (TargetIsCustomPage)
                    return FeldObject.CustomPagesCache[CustomPageId].PageInternalName;
                return Zielart.ToString();
            }
        }

        public override string ZielString
        {
            get
            {
                string sZiel = "";

                switch (Zielart)
                {
                    case FeldZielArtWithAuftrag.Merkmal:
                        // Shows the filter field's Feldname, falling back to Bezeichnung; an ID
                        // not present in the list yields null.
                        sZiel = Listings.Filterfelder.Where(f => f.ID == FilterFeldID).Select(f => f.Feldname ?? f.Bezeichnung)
                            .FirstOrDefault();
                        break;
                    case FeldZielArtWithAuftrag.MerkmalPerson:
                        sZiel = Listings.Filterfelder.Where(f => f.ID == FilterFeldID).Select(f => f.Feldname ?? f.Bezeichnung)
                            .FirstOrDefault();
                        break;
                    case FeldZielArtWithAuftrag.Seite:
                        // For custom pages the display text comes from the tool bound to this
                        // field, which must be a ToolBase for this cast.
                        sZiel = ((ToolBase)CustomTool).InternalFieldName;
                        break;
                    default:
                        sZiel = this.Ziel.ToString();
                        break;
                }

                return sZiel;
            }

        }

        public FeldZielArtWithAuftrag Zielart
        {
            get { return (FeldZielArtWithAuftrag)_Zielart; }
            set
            {
                _Zielart = (int)value;
                // Changing the kind changes which target options and columns apply, so all
                // table-bound properties and the key-mapping visibility are refreshed.
                RaisePropertiesChanged(TableBoundProperties);
                Changed(nameof(KeyMappingVisibility));
                // The owning import may be unset; when present it is told that its Zugeordnet
                // state may have changed.
                this.ImportObject?.Changed(nameof(ImportObject.Zugeordnet));
            }
        }

        public override IEnumerable Ziele
        {
            get
            {
                switch ((FeldZielArtWithAuftrag)_Zielart)
                {
                    case FeldZielArtWithAuftrag.Auftrag:
                        // Each option pairs the description text with the enum number and is
                        // sorted by that text, so pickers show the German labels alphabetically.
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAuftrag>()
                                 .OrderBy(x => x.Item1).ToArray<Tuple<string, int>>();
                    case FeldZielArtWithAuftrag.Abschnitt:
                        return EnumFunctions.GetEnumDiscriptionIntList<FeldZielAuftragAbschnitt>()
                                 .OrderBy(x => x.Item1).ToArray<Tuple<string, int>>();
                    case FeldZielArtWithAuftrag.Merkmal:
                        // Only person filters are offered, matching the check in the ZielInt
                        // setter, labelled by Feldname or else Bezeichnung.
                        return Listings.Filterfelder.Where(f => f.IstPersonenfilter)
                            .Select(f => new WritableTuple<string, int>() { Item1 = f.Feldname ?? f.Bezeichnung, Item2 = f.ID })
                            .OrderBy(x => x.Item1).ToArray();
                    case FeldZielArtWithAuftrag.Seite:
                        // Custom pages are limited to public pages of the category for
                        // participants with an order.
                        return PageManager.Instance.GetPublicPages(true, DataCategories.TeilnehmerMitAuftrag);
                    default:
                        return base.Ziele;
                }
            }
        }

        /// <summary>
        /// True for both the booking-level Merkmal and the personal MerkmalPerson kind.
        /// </summary>
        public bool TargetIsMerkmal => Zielart == FeldZielArtWithAuftrag.Merkmal || Zielart == FeldZielArtWithAuftrag.MerkmalPerson;

        /// <summary>
        /// Writes one cell value into the entity from GetObject and returns whether anything
        /// changed; properties cannot be passed by ref, so each branch copies the property, lets
        /// SetValue convert and compare, and writes the result back.
        /// </summary>
        internal override bool SetField(QlDataContext db, CommonEntityBase Entity, string Value)
        {
            var Val = Value;

            bool changes = false;
            switch (this.Zielart)
            {
                case FeldZielArtWithAuftrag.Auftrag:
                    var aft = (FeldZielAuftrag)Ziel;
                    switch (aft)
                    {
                        case FeldZielAuftrag.FörderZeitraumVon:
                            var fderab = ((Teilnahmeverlauf)Entity).FoerderZeitraum.Von;
                            // SetValue returns the change flag; the write-back afterwards runs in
                            // every case, changed or not.
                            changes = SetValue(ref fderab, Val);
                            ((Teilnahmeverlauf)Entity).FoerderZeitraum.Von = fderab;
                            break;
                        case FeldZielAuftrag.FörderZeitraumBis:
                            var fderab2 = ((Teilnahmeverlauf)Entity).FoerderZeitraum.Bis;
                            changes = SetValue(ref fderab2, Val);
                            ((Teilnahmeverlauf)Entity).FoerderZeitraum.Bis = fderab2;
                            break;
                        case FeldZielAuftrag.bamfaktiv:
                            var bamfbasis = ((Teilnahmeverlauf)Entity).BamfAktiv;
                            changes = SetValue(ref bamfbasis, Val);
                            ((Teilnahmeverlauf)Entity).BamfAktiv = bamfbasis;
                            break;
                        case FeldZielAuftrag.emawaktiv:
                            var emawbasis = ((Teilnahmeverlauf)Entity).EmawAktiv;
                            changes = SetValue(ref emawbasis, Val);
                            ((Teilnahmeverlauf)Entity).EmawAktiv = emawbasis;
                            break;
                        case FeldZielAuftrag.jnwaktiv:
                            var jnwbasis = ((Teilnahmeverlauf)Entity).JnwAktiv;
                            changes = SetValue(ref jnwbasis, Val);
                            ((Teilnahmeverlauf)Entity).JnwAktiv = jnwbasis;
                            break;
                    }
                    break;
                case FeldZielArtWithAuftrag.Abschnitt:
                    switch ((FeldZielAuftragAbschnitt)Ziel)
                    {
                        case FeldZielAuftragAbschnitt.Status:
                            // Status text is matched fuzzily: all Teilnahmestatus members are
                            // ordered by their likeLev score against the cell text and the lowest
                            // score wins, so any input, even empty, selects some status.
                            var stats = Enum.GetValues(typeof(Teilnahmestatus)).OfType<Teilnahmestatus>()
                                    .OrderBy(s => ImportDataObject.likeLev.ComputeDbl(s.ToString(), Val)).FirstOrDefault();
                            changes = ((TeilnahmeverlaufsStufen)Entity).Status != (int)stats;
                            ((TeilnahmeverlaufsStufen)Entity).Status = (int)stats;
                            var dt = db.ServerTime;
                            // The booking takes over the section status only while the section's
                            // real period covers the server time: Von set and not in the future,
                            // and Bis open or not yet passed.
                            if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= dt && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= dt))
                            {
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = (int)stats;
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von) ?? DateTime.Now;
                            }
                            break;
                        case FeldZielAuftragAbschnitt.GeplantZeitraumVon:
                            var zabg = ((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Von;
                            changes = SetValue(ref zabg, Val);
                            ((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Von = zabg;
                            break;
                        case FeldZielAuftragAbschnitt.GeplantZeitraumBis:
                            var zebg = ((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Bis;
                            changes = SetValue(ref zebg, Val);
                            ((TeilnahmeverlaufsStufen)Entity).GeplanterZeitraum.Bis = zebg;
                            break;
                        case FeldZielAuftragAbschnitt.ZeitraumVon:
                            var zab = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von;
                            changes = SetValue(ref zab, Val);
                            ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von = zab;
                            // The booking's start is moved earlier when the section starts before
                            // it; a null on either side makes the comparison false, so an empty
                            // booking start is not filled.
                            if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von < ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Von)
                            {
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Von = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von;
                                changes = true;
                            }
                            var dat = db.ServerTime;
                            // Repeats the current-period check, so if the Status column came
                            // before the dates, the booking status is still updated once the dates
                            // make the section current.
                            if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= dat && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= dat))
                            {
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = ((TeilnahmeverlaufsStufen)Entity).Status;
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von) ?? DateTime.Now;
                            }
                            break;
                        case FeldZielAuftragAbschnitt.ZeitraumBis:
                            var zeb = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis;
                            changes = SetValue(ref zeb, Val);
                            ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis = zeb;
                            // Mirrors the start case: a later section end extends the booking end,
                            // and a null booking end is left unchanged.
                            if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis > ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Bis)
                            {
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.Zeitraum.Bis = ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis;
                                changes = true;
                            }
                            var daa = db.ServerTime;
                            if (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von != null && ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von <= daa && (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis == null || ((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Bis >= daa))
                            {
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.Status = ((TeilnahmeverlaufsStufen)Entity).Status;
                                ((TeilnahmeverlaufsStufen)Entity).Registrierung.StatusSeit = (((TeilnahmeverlaufsStufen)Entity).RealerZeitraum.Von) ?? DateTime.Now;
                            }
                            break;
                        case FeldZielAuftragAbschnitt.Stufe:
                            // Stages are matched within AuftragID by name or short code, trimmed
                            // and case-insensitive; FirstOrDefault yields 0 when nothing matches.
                            var lfrom = db.AuftraegeStufen.Where(s => s.AuftraegeID == AuftragID && s.TechDaten.Geloescht == false &&
                                (s.Bezeichnung.Trim().ToLower() == Val.Trim().ToLower() || s.Kuerzel.Trim().ToLower() == Val.Trim().ToLower()))
                                .Select(s => s.ID).FirstOrDefault();
                            if (lfrom > 0)
                            {
                                changes = ((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID == null || ((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID.Value != lfrom;
                                ((TeilnahmeverlaufsStufen)Entity).AuftraegeStufenID = lfrom;
                            }
                            else
                            {
                                // Text that names no stage of the order is kept as the reason for
                                // having no stage rather than dropped.
                                var sgf = ((TeilnahmeverlaufsStufen)Entity).GrundKeineStufe;
                                changes = SetValue(ref sgf, Val);
                                ((TeilnahmeverlaufsStufen)Entity).GrundKeineStufe = sgf;
                            }
                            break;
                        case FeldZielAuftragAbschnitt.Standort:
                            if (string.IsNullOrWhiteSpace(Val))
                            {
                                changes = ((TeilnahmeverlaufsStufen)Entity).StandortID != null;
                                ((TeilnahmeverlaufsStufen)Entity).StandortID = null;
                            }
                            else
                            {
                                // A location matches when its display name equals the text, or
                                // when the text contains city or postcode together with street or
                                // a non-empty PO box; exact name matches sort first.
                                var adrs = db.FirmenAdressen.Where(s => s.FirmaId == IdentityManager.ClientId && s.TechDaten.Geloescht == false &&
                                (s.Anzeigename.Trim().ToLower() == Val.Trim().ToLower() ||
                                (Val.Contains(s.Anschrift.Ort) || Val.Contains(s.Anschrift.Plz)) &&
                                (Val.Contains(s.Anschrift.Strasse) || (!string.IsNullOrEmpty(s.Anschrift.Postfach.Trim())
                                && Val.Contains(s.Anschrift.Postfach)))))
                                   .OrderBy(s => s.Anzeigename.Trim().ToLower() == Val.Trim().ToLower() ? 1 : 2)
                                   .Select(s => s.ID).FirstOrDefault();
                                // No matching address leaves the current location untouched and
                                // reports no change.
                                if (adrs > 0)
                                {
                                    changes = ((TeilnahmeverlaufsStufen)Entity).StandortID == null || ((TeilnahmeverlaufsStufen)Entity).StandortID.Value != adrs;
                                    ((TeilnahmeverlaufsStufen)Entity).StandortID = adrs;
                                }
                                else
                                    changes = false;
                            }
                            break;
                        case FeldZielAuftragAbschnitt.Notizen:
                            var bmkbem = ((TeilnahmeverlaufsStufen)Entity).Bemerkungen;
                            changes = SetValue(ref bmkbem, Val);
                            ((TeilnahmeverlaufsStufen)Entity).Bemerkungen = bmkbem;
                            break;
                    }
                    break;
                case FeldZielArtWithAuftrag.Merkmal:
                    var fltnvl = ((FilterfelderTn)Entity).Eintrag;
                    changes = SetValue(ref fltnvl, Val);
                    ((FilterfelderTn)Entity).Eintrag = fltnvl;
                    break;
                case FeldZielArtWithAuftrag.Seite:
                    // Nothing is written for custom pages in this method, yet the column is always
                    // reported as changed.
                    changes = true;
                    break;
                default:
                    // All kinds below 500 go to the base class, which receives the entity
                    // GetObject's base call produced.
                    return base.SetField(db, Entity, Val);
            }
            return changes;
        }
    }
}
