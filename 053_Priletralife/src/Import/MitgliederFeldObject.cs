/*
 * Maps one column of a member import either to a member field or to a function of that member, or
 * ignores it. GetObject supplies the entity a row writes into, and SetField then parses the cell
 * into the chosen target. A function column depends on its parent member, which must be created or
 * loaded first. The static dictionaries and counter are shared by all instances and keep their
 * content between rows. They make a member number go to one member only, and let rows that name
 * the same new function share one instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Import
{
    /// <summary>
    /// One column of a member import: member master data (connectable) or a function (group) of
    /// the member.
    /// </summary>
    public class MitgliederFeldObject : FeldObject
    {
        /// <summary>
        /// Member numbers (Spielerpass-Nr.) set in this import, so a number goes to one member only.
        /// </summary>
        public static readonly Dictionary<string, Mitglieder> MitgliedNrDic = new();

        /// <summary>
        /// Functions created in this import by name, so rows naming the same new function share it.
        /// </summary>
        public static readonly Dictionary<string, Funktionen> NewGroupsDic = new();

        /// <summary>
        /// Count of the members this import creates.
        /// </summary>
        public static int nextID;

        /// <summary>
        /// Raw target kind as set through ZielArtInt. It may hold a number outside FeldZielArt.
        /// </summary>
        private int _Zielart;

        public enum FeldZielArt
        {
            [Description("Feld ignorieren")] Ignorieren = 0,
            [Description("Mitglied")] Mitglied = 1,
            [Description("Funktion")] Funktion = 2,
        }

        public enum FeldZielMitglied
        {
            [Description("Anrede")] Anrede = 1,
            [Description("Titel")] Titel,
            [Description("Vorname")] Vorname,
            [Description("Nachname")] Nachname,
            [Description("Geburtsdatum (Datum)")] Geburtsdatum,
            [Description("Geburtsort")] Geburtsort,
            [Description("Geschlecht")] Geschlecht,
            [Description("Spielerpass-Nr.")] SpielerpassNr,
            [Description("LSB-ID")] LsbId,
            [Description("Bemerkungen")] Bemerkungen,
        }

        public enum FeldZielFunktion
        {
            [Description("Bezeichnung")] Bezeichnung = 1,
            [Description("Von (Datum)")] Von,
            [Description("Bis (Datum)")] Bis,
        }

        public new FeldZielArt Zielart
        {
            // Any stored value other than 1 or 2 reads as Ignorieren. Example: after ZielArtInt =
            // 5, Zielart returns Ignorieren while ZielArtInt still returns 5.
            get => _Zielart is (int)FeldZielArt.Mitglied or (int)FeldZielArt.Funktion ? (FeldZielArt)_Zielart : FeldZielArt.Ignorieren;
            // Goes through ZielArtInt, so the change notifications also fire for typed writes.
            set => ZielArtInt = (int)value;
        }

        public override bool CanConnect => Zielart == FeldZielArt.Mitglied;
        public override bool IsIgnored => Zielart == FeldZielArt.Ignorieren;
        public override bool NeedsZiel => !IsIgnored;
        public override string ZielArtString => Zielart.ToString();

        public override int ZielArtInt
        {
            get => _Zielart;
            set
            {
                _Zielart = value;
                // Every property derived from the target kind is refreshed, including the list of
                // selectable targets.
                RaisePropertiesChanged(nameof(CanConnect), nameof(IsIgnored), nameof(ZielNrVisible), nameof(NeedsZiel), nameof(ZielArtString), nameof(ZielArtInt), nameof(Ziele));
                // The parent import is told that the assignment changed. Without a parent import,
                // only the notifications fire.
                ImportObject?.Changed("Zugeordnet");
            }
        }

        public override object? ZielInt
        {
            // The enum target is read back as its underlying number, with 0 when no target is
            // chosen.
            get => Ziel == null ? 0 : Convert.ToInt32(Ziel);
            // The number is interpreted by the current target kind, so Zielart must be set first.
            // Under Ignorieren, the target becomes null.
            set => Ziel = Zielart switch
            {
                FeldZielArt.Mitglied => (FeldZielMitglied)Convert.ToInt32(value),
                FeldZielArt.Funktion => (FeldZielFunktion)Convert.ToInt32(value),
                _ => null
            };
        }

        /// <summary>
        /// Offers the member or function targets sorted by their first element. Under Ignorieren
        /// there is no list.
        /// </summary>
        public override IEnumerable Ziele => Zielart switch
        {
            FeldZielArt.Mitglied => EnumFunctions.GetEnumDiscriptionIntList<FeldZielMitglied>().OrderBy(x => x.Item1).ToArray(),
            FeldZielArt.Funktion => EnumFunctions.GetEnumDiscriptionIntList<FeldZielFunktion>().OrderBy(x => x.Item1).ToArray(),
            _ => null
        };

        internal override CommonEntityBase GetObject(QlDataContext db, CommonEntityBase ParentEntity, int? Id = null)
        {
            switch (Zielart)
            {
                case FeldZielArt.Mitglied:
                    // No Id means a new member for the current client, counted in nextID.
                    if (!Id.HasValue)
                    {
                        nextID++;
                        return new Mitglieder { MandantID = IdentityManager.ClientId };
                    }
                    // Loads only a non-deleted member of the current client, with its functions.
                    // An unknown Id returns null.
                    return db.Mitglieder.Include(x => x.Funktionen).FirstOrDefault(t => t.TechDaten.Geloescht == false && t.MandantID == IdentityManager.ClientId && t.ID == Id);
                case FeldZielArt.Funktion:
                    // The parent entity must be a member, because the cast throws for any other
                    // entity. The new function is linked on both sides.
                    var Mitglied = (Mitglieder)ParentEntity;
                    var Funktion = new MitgliederFunktionen { Mitglied = Mitglied };
                    Mitglied.Funktionen.Add(Funktion);
                    return Funktion;
            }
            return null;
        }

        internal override bool SetField(QlDataContext db, CommonEntityBase Entity, string Value)
        {
            bool set = false;
            if (Entity is MitgliederFunktionen f)
            {
                // The period is created on first use, so the Von and Bis cases can write into it.
                f.Zeitraum ??= new ZeitraumType();
                switch ((FeldZielFunktion)Ziel)
                {
                    case FeldZielFunktion.Bezeichnung:
                        // An empty name sets nothing and returns false. The other cases return
                        // what SetValue reports.
                        if (string.IsNullOrWhiteSpace(Value)) return false;
                        var Name = Value.Trim();
                        // An exact match on an existing function is tried first, then one created
                        // earlier in this import. A new function is created only once per trimmed
                        // name.
                        var Funktion = db.Funktionen.FirstOrDefault(x => x.Bezeichnung == Name);
                        if (Funktion == null && !NewGroupsDic.TryGetValue(Name, out Funktion))
                            NewGroupsDic.Add(Name, Funktion = new Funktionen { Bezeichnung = Name });
                        f.Funktion = Funktion;
                        f.Funktionsname = Name;
                        return true;
                    case FeldZielFunktion.Von:
                        // Copied into a local because a property cannot be passed by ref, and then
                        // written back.
                        var Von = f.Zeitraum.Von;
                        set = SetValue(ref Von, Value);
                        f.Zeitraum.Von = Von;
                        break;
                    case FeldZielFunktion.Bis:
                        var Bis = f.Zeitraum.Bis;
                        set = SetValue(ref Bis, Value);
                        f.Zeitraum.Bis = Bis;
                        break;
                }
                return set;
            }

            // Any entity other than a function is taken to be a member.
            var m = (Mitglieder)Entity;
            string? s;
            switch ((FeldZielMitglied)Ziel)
            {
                // Each text field goes through TrimString before SetValue, and the result is
                // written back from the local copy.
                case FeldZielMitglied.Anrede: s = m.Name.Anrede; set = SetValue(ref s, Value.TrimString(50, 0, ' ')); m.Name.Anrede = s; break;
                case FeldZielMitglied.Titel: s = m.Name.Titel; set = SetValue(ref s, Value.TrimString(50, 0, ' ')); m.Name.Titel = s; break;
                case FeldZielMitglied.Vorname: s = m.Name.Vorname; set = SetValue(ref s, Value.TrimString(100, 0, ' ')); m.Name.Vorname = s; break;
                case FeldZielMitglied.Nachname: s = m.Name.Nachname; set = SetValue(ref s, Value.TrimString(100, 0, ' ')); m.Name.Nachname = s; break;
                case FeldZielMitglied.Geburtsort: s = m.Geburtsort; set = SetValue(ref s, Value.TrimString(100, 0, ' ')); m.Geburtsort = s; break;
                case FeldZielMitglied.Bemerkungen: s = m.Bemerkungen; set = SetValue(ref s, Value); m.Bemerkungen = s; break;
                case FeldZielMitglied.Geburtsdatum: var d = m.Geburtsdatum; set = SetValue(ref d, Value); m.Geburtsdatum = d; break;
                case FeldZielMitglied.Geschlecht: var g = m.Geschlecht; set = SetGeschlecht(ref g, Value); m.Geschlecht = g; break;
                case FeldZielMitglied.LsbId: var l = m.LsbId; set = SetValue(ref l, Value); m.LsbId = l; break;
                case FeldZielMitglied.SpielerpassNr:
                    // Value?.Trim lets a null cell fall into the empty case and return false.
                    var Nr = Value?.Trim();
                    // a number already given to another member of this import stays with that member
                    if (string.IsNullOrEmpty(Nr) || MitgliedNrDic.TryGetValue(Nr, out var Other) && Other != m) return false;
                    // The number is claimed for this member even before SetValue runs.
                    MitgliedNrDic[Nr] = m;
                    s = m.SpielerpassNr; set = SetValue(ref s, Nr.TrimString(50, 0, ' ')); m.SpielerpassNr = s;
                    break;
            }
            return set;
        }

        /// <summary>
        /// These three targets return true. Every other target returns false.
        /// </summary>
        public override bool LikeWithoutLev(Enum Ziel) => Ziel is FeldZielMitglied.Geschlecht or FeldZielMitglied.LsbId or FeldZielMitglied.SpielerpassNr;

        /// <summary>
        /// Only Geburtsdatum counts as a date target. ZielEnum is not used.
        /// </summary>
        public override bool IsZuordnungDate(int Ziel, Enum ZielEnum) => Ziel == (int)FeldZielMitglied.Geburtsdatum;

        /// <summary>
        /// The query is replaced through ref with the member filter from FilterTn.
        /// </summary>
        public override void Filter(ref IQueryable<CommonEntityBase> tid, string text, QlDataContext db) => tid = FilterTn((IQueryable<Mitglieder>)tid, text, db);

        public override IQueryable<LikeObject> FilterLike(IQueryable<CommonEntityBase> t, string text, QlDataContext db)
        {
            var ms = (IQueryable<Mitglieder>)t;
            // Projects each member to its name, ID and the value of the chosen field. Birth dates
            // are filtered to non-null before formatting, and any target not listed falls to the
            // Geschlecht projection.
            return (FeldZielMitglied)Ziel switch
            {
                FeldZielMitglied.Anrede => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Name.Anrede }),
                FeldZielMitglied.Titel => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Name.Titel }),
                FeldZielMitglied.Vorname => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Name.Vorname }),
                FeldZielMitglied.Nachname => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Name.Nachname }),
                FeldZielMitglied.Geburtsort => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Geburtsort }),
                FeldZielMitglied.Bemerkungen => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Bemerkungen }),
                FeldZielMitglied.SpielerpassNr => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.SpielerpassNr }),
                FeldZielMitglied.Geburtsdatum => ms.Where(x => x.Geburtsdatum != null).Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Geburtsdatum.Value.ToShortDateString() }),
                FeldZielMitglied.LsbId => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.LsbId.ToString() }),
                _ => ms.Select(x => new LikeObject { Art = ZielArtInt, Name = x.Name, ID = x.ID, Value = x.Geschlecht.ToString() }),
            };
        }
    }
}
