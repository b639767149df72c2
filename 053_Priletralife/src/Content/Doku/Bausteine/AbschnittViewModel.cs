/*
 * Wraps one BausteineTnAbschnitte entity row as a bindable view model: ReadValues copies the
 * entity's columns into values kept by the SingleDbDataItemViewModel base through GetValue and
 * SetValue, and WriteValues copies them back, assigning only entity properties whose value
 * differs. Computed properties sit on top of those stored values: Caption builds a display title,
 * ZeitSoll and ZeitSollInhalt convert a planned period into the unit chosen by ZeitEinheit, and
 * ZeitProzent relates ZeitIst to ZeitSoll. Apart from ZeitEinheit and Berichtshefteinträge, every
 * property goes through the base store. The relative period appears twice, as the
 * RelativerZeitraum object and as the flat ZeitraumWert and ZeitraumEinheit pair, and WriteValues
 * writes back only the flat pair.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.Caching;
using System.Runtime.Serialization.Formatters;
using Ql.Core.InteropServices;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Doku.Bausteine
{
    public class AbschnittViewModel : SingleDbDataItemViewModel<data.EntityClasses.BausteineTnAbschnitte>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbschnittViewModel"/> class.
        /// </summary>
        /// <param name="DbItem">The db item.</param>
        public AbschnittViewModel(data.EntityClasses.BausteineTnAbschnitte DbItem) : base(DbItem)
        {
    
        }

        /// <summary>
        /// für EDMX Kompatibilität
        /// </summary>
        public AbschnittViewModel()
        {

        }

        /// <summary>
        /// bestehende Berichtseinträge
        /// </summary>
        /// <value>The berichtshefteinträge.</value>
        public Priletra.note.common.BerichtshefteintragViewModel[] Berichtshefteinträge { get; set; }

        
        /// <summary>
        /// The prefix "Abschnitt. " is added only when Abschnitt is non-empty, and Thema is used
        /// when Abschnittsname is empty; for example Abschnitt "2", Abschnittsname null and Thema
        /// "Sicherheit" give "2. Sicherheit".
        /// </summary>
        public string Caption => ((!string.IsNullOrEmpty(this.Abschnitt) ? this.Abschnitt + ". " : "") + (!string.IsNullOrEmpty(this.Abschnittsname) ? this.Abschnittsname : this.Thema));

        /// <summary>
        /// Held in the base store; ReadValues and WriteValues leave it untouched, and ZeitProzent
        /// divides it by ZeitSoll.
        /// </summary>
        public double ZeitIst
        {
            get => (double)this.GetValue<double>("ZeitIst");
            set => this.SetValue<double>(value, "ZeitIst");
        }

        /// <summary>
        /// Recomputed on every read from RelativerZeitraum and the current ZeitEinheit, so its
        /// result follows any change to either.
        /// </summary>
        public double? ZeitSoll
        {
            get
            {

                double? soll = null;

                // A missing period, value or unit yields null rather than zero, which ZeitProzent
                // also treats as "no percentage".
                if (this.RelativerZeitraum == null || this.RelativerZeitraum.Wert == null || this.RelativerZeitraum.Einheit == null)
                    return null;

                // The first switch normalises the stored value to minutes; a unit not listed here
                // leaves soll null, and the divisions below keep it null.
                switch (( LehrpläneZeitraumEinheit)this.RelativerZeitraum.Einheit)
                {
                    case LehrpläneZeitraumEinheit.Minute:
                        soll = this.RelativerZeitraum.Wert;
                        break;
                    case LehrpläneZeitraumEinheit.Stunde:
                        soll = this.RelativerZeitraum.Wert * 60; break;
                    case LehrpläneZeitraumEinheit.Tag:
                        // A day counts as 8 hours, that is 480 minutes.
                        soll = this.RelativerZeitraum.Wert * 60 * 8; break;
                    case LehrpläneZeitraumEinheit.Monat:
                        // A month counts as 160 hours, that is 9600 minutes.
                        soll = this.RelativerZeitraum.Wert * 60 * 160; break;
                }

                // The second switch converts the minutes into the display unit; Minute has no
                // case, so the value stays in minutes.
                switch (this.ZeitEinheit)
                {
                    case LehrpläneZeitraumEinheit.Stunde:
                        soll = soll / 60;
                        break;
                    case LehrpläneZeitraumEinheit.Tag:
                        soll = soll / 60 / 8;
                        break;
                    case LehrpläneZeitraumEinheit.Monat:
                        // 60 × 8 × 5 × 4 is 9600, the same month length used when normalising, so
                        // a month round-trips to itself.
                        soll = soll / 60 / 8 / 5 / 4;
                        break;
                }

                // Example: Wert 2 with unit Tag gives 2 × 480 = 960 minutes; with ZeitEinheit
                // Stunde that becomes 960 / 60 = 16.
                return soll;
            }
        }

        /// <summary>
        /// Same conversion as ZeitSoll, but based on the Zeitraum of the linked Lehrplanabschnitt
        /// entity instead of this section's own relative period.
        /// </summary>
        public double? ZeitSollInhalt
        {
            get {
                double? soll = null;

                // The null-conditional reads make a missing Zeitraum return null, just like a
                // missing Wert or Einheit.
                if (this.Lehrplanabschnitt == null || this.Lehrplanabschnitt.Zeitraum?.Wert == null || this.Lehrplanabschnitt.Zeitraum?.Einheit == null)
                    return null;

                switch ((LehrpläneZeitraumEinheit)this.Lehrplanabschnitt.Zeitraum.Einheit)
                {
                    case LehrpläneZeitraumEinheit.Minute:
                        soll = this.Lehrplanabschnitt.Zeitraum.Wert ;
                        break;
                    case LehrpläneZeitraumEinheit.Stunde:
                        soll = this.Lehrplanabschnitt.Zeitraum.Wert * 60; break;
                    case LehrpläneZeitraumEinheit.Tag:
                        soll = this.Lehrplanabschnitt.Zeitraum.Wert * 60 * 8; break;
                    case LehrpläneZeitraumEinheit.Monat:
                        soll = this.Lehrplanabschnitt.Zeitraum.Wert * 60 * 160; break;
                }

                switch (this.ZeitEinheit)
                {
                    case LehrpläneZeitraumEinheit.Stunde:
                        soll = soll / 60;
                        break;
                    case LehrpläneZeitraumEinheit.Tag:
                        soll = soll / 60 / 8;
                        break;
                    case LehrpläneZeitraumEinheit.Monat:
                        soll = soll / 60 / 8 / 5 / 4;
                        break;
                }

                return soll;
            }
        }

        /// <summary>
        /// Starts at Stunde, so ZeitSoll and ZeitSollInhalt report hours until another unit is
        /// chosen.
        /// </summary>
        private LehrpläneZeitraumEinheit _ZeitEinheit = LehrpläneZeitraumEinheit.Stunde;
        public Raldero.Types.Enums.LehrpläneZeitraumEinheit ZeitEinheit
        {
            get => this._ZeitEinheit;

            set
            {
                this._ZeitEinheit = value;
                // Only ZeitEinheit is announced here; the Zeit* values that depend on it are
                // recomputed whenever they are read.
                this.Changed("ZeitEinheit");
            }
        }

        public double? ZeitProzent
        {
            get
            {
                // A null or zero target returns null, so there is no division by zero; for example
                // ZeitIst 8 and ZeitSoll 16 give 0.5, rounded to three decimals.
                if (this.ZeitSoll != null && this.ZeitSoll.Value != 0)
                    return Math.Round((this.ZeitIst / (double)this.ZeitSoll.Value), 3);
                else
                    return null;
            }
        }

        public int Id
        {
            get => (int)this.GetValue<int>("Id");
            set => this.SetValue<int>(value, "Id");
        }

        public int BausteinTnID
        {
            get => (int)this.GetValue<int>("BausteinTnID");
            set => this.SetValue<int>(value, "BausteinTnID");
        }

        public int? KompetenzID
        {
            get => (int?)this.GetValue<int?>("KompetenzID");
            set => this.SetValue<int?>(value, "KompetenzID");
        }

        public int? LehrplanabschnittID
        {
            get => (int?)this.GetValue<int?>("LehrplanabschnittID");
            set => this.SetValue<int?>(value, "LehrplanabschnittID");
        }

        public int Reihenfolge
        {
            get => (int)this.GetValue<int>("Reihenfolge");
            set => this.SetValue<int>(value, "Reihenfolge");
        }

        public string Abschnitt
        {
            get => this.GetValue<string>("Abschnitt");
            set => this.SetValue<string>(value, "Abschnitt");
        }

        public string Abschnittsname
        {
            get => this.GetValue<string>("Abschnittsname");
            set => this.SetValue<string>(value, "Abschnittsname");
        }

        public string Bewertung
        {
            get => this.GetValue<string>("Bewertung");
            set => this.SetValue<string>(value, "Bewertung");
        }

        public string BezugARP
        {
            get => this.GetValue<string>("BezugARP");
            set => this.SetValue<string>(value, "BezugARP");
        }

        public string BezugRLP
        {
            get => this.GetValue<string>("BezugRLP");
            set => this.SetValue<string>(value, "BezugRLP");
        }

        public string Kategorie
        {
            get => this.GetValue<string>("Kategorie");
            set => this.SetValue<string>(value, "Kategorie");
        }

        public string Methode
        {
            get => this.GetValue<string>("Methode");
            set => this.SetValue<string>(value, "Methode");
        }

        public string Thema
        {
            get => this.GetValue<string>("Thema");
            set => this.SetValue<string>(value, "Thema");
        }

        /// <summary>
        /// Kept as an enum here; the entity stores it as an int, hence the casts in ReadValues and
        /// WriteValues.
        /// </summary>
        public Raldero.Types.Enums.LehrplanAbschnittStatus Status
        {
            get => this.GetValue<LehrplanAbschnittStatus>("Status");
            set => this.SetValue<LehrplanAbschnittStatus>(value, "Status");
        }

        public DateTime? Beginn
        {
            get => (DateTime?)this.GetValue<DateTime?>("Beginn");
            set => this.SetValue<DateTime?>(value, "Beginn");
        }

        public data.ValueTypeClasses.ZeitraumType Zeitraum
        {
            get => this.GetValue<ZeitraumType>("Zeitraum");
            set => this.SetValue<ZeitraumType>(value, "Zeitraum");
        }


        /// <summary>
        /// Passes SetValue a callback that raises a property change for Zeitraum next to this
        /// property's own change.
        /// </summary>
        public double? ZeitraumWert
        {
            get => (double?)this.GetValue<double?>("ZeitraumWert");
            set => this.SetValue<double?>(value, () =>
            {
                RaisePropertiesChanged("Zeitraum");

            }, "ZeitraumWert");
        }


        /// <summary>
        /// Mirrors the unit of RelativerZeitraum as the ZeitraumEinheiten2 enum; WriteValues stores
        /// it back as an int.
        /// </summary>
        public Raldero.Types.Enums.ZeitraumEinheiten2? ZeitraumEinheit
        {
            get => (Raldero.Types.Enums.ZeitraumEinheiten2?)this.GetValue<Raldero.Types.Enums.ZeitraumEinheiten2?>("ZeitraumEinheit");
            set => this.SetValue<Raldero.Types.Enums.ZeitraumEinheiten2?>(value, () =>
            {
                RaisePropertiesChanged("Zeitraum");

            }, "ZeitraumEinheit");
        }

        

        /// <summary>
        /// Read by ZeitSoll; WriteValues does not copy this object back and writes ZeitraumWert and
        /// ZeitraumEinheit into the entity's RelativerZeitraum instead.
        /// </summary>
        public data.ValueTypeClasses.RelativerZeitraumType RelativerZeitraum
        {
            get => this.GetValue<RelativerZeitraumType>("RelativerZeitraum");
            set => this.SetValue<RelativerZeitraumType>(value, "RelativerZeitraum");
        }

        public data.ValueTypeClasses.TechDatenType TechDaten
        {
            get => this.GetValue<TechDatenType>("TechDaten");
            set => this.SetValue<TechDatenType>(value, "TechDaten");
        }

        public data.EntityClasses.LehrpläneInhalte Lehrplanabschnitt
        {
            get => this.GetValue<data.EntityClasses.LehrpläneInhalte>("Lehrplanabschnitt");
            set => this.SetValue<data.EntityClasses.LehrpläneInhalte>(value, "Lehrplanabschnitt");
        }


        /// <summary>
        /// Leseverarbeitung Db2ViewModel.
        /// </summary>
        /// <param name="Item"></param>
        public override void ReadValues(data.EntityClasses.BausteineTnAbschnitte Item)
        {
            // A null entity leaves every stored value as it was.
            if (Item == null)
                return;

            this.Id = Item.ID;
            this.BausteinTnID = Item.BausteinTnID;
            this.KompetenzID = Item.KompetenzID;
            this.LehrplanabschnittID = Item.LehrplanabschnittID;
            this.Reihenfolge = Item.Reihenfolge;
            this.Abschnitt = Item.Abschnitt;
            this.Abschnittsname = Item.Abschnittsname;
            this.Bewertung = Item.Bewertung;
            this.BezugARP = Item.BezugARP;
            this.BezugRLP = Item.BezugRLP;
            this.Kategorie = Item.Kategorie;
            this.Methode = Item.Methode;
            this.Status = (LehrplanAbschnittStatus)Item.Status;
            this.Thema = Item.Thema;
            this.Beginn = Item.Beginn;
            // Both period values are wrapped in new value-type objects built from the entity's
            // data.
            this.Zeitraum = new ZeitraumType(Item.Zeitraum);
            // Must run before the next two lines, which read RelativerZeitraum to seed
            // ZeitraumWert and ZeitraumEinheit.
            this.RelativerZeitraum = new RelativerZeitraumType(Item.RelativerZeitraum);
            this.ZeitraumWert = this.RelativerZeitraum.Wert;
            // The nullable unit is cast to ZeitraumEinheiten2 only when present, so a missing unit
            // stays null.
            this.ZeitraumEinheit = this.RelativerZeitraum.Einheit == null ? null: (Raldero.Types.Enums.ZeitraumEinheiten2)this.RelativerZeitraum.Einheit.Value;
            this.Lehrplanabschnitt = Item.Lehrplanabschnitt;
            // A fresh TechDatenType is created and then filled from the entity's TechDaten;
            // WriteValues calls the same helper with the entity as the destination.
            this.TechDaten = new TechDatenType();
            WriteTechDaten(this.TechDaten, Item.TechDaten);


        }


        /// <summary>
        /// Schreibverarbeitung Db2ViewMode.
        /// </summary>
        /// <param name="Item"></param>
        public override void WriteValues(data.EntityClasses.BausteineTnAbschnitte Item)
        {
            // Unlike ReadValues there is no null check, so Item must not be null; each field is
            // assigned only when object.Equals reports a difference, so unchanged entity
            // properties are not reassigned.
            if (!Equals(Item.ID, this.Id))
                Item.ID = this.Id;

            if (!Equals(Item.BausteinTnID, this.BausteinTnID))
                Item.BausteinTnID = this.BausteinTnID;

            if (!Equals(Item.KompetenzID, this.KompetenzID))
                Item.KompetenzID = this.KompetenzID;

            if (!Equals(Item.LehrplanabschnittID, this.LehrplanabschnittID))
                Item.LehrplanabschnittID = this.LehrplanabschnittID;

            if (!Equals(Item.Reihenfolge, this.Reihenfolge))
                Item.Reihenfolge = this.Reihenfolge;

            if (!Equals(Item.Abschnitt, this.Abschnitt))
                Item.Abschnitt = this.Abschnitt;

            if (!Equals(Item.Abschnittsname, this.Abschnittsname))
                Item.Abschnittsname = this.Abschnittsname;

            if (!Equals(Item.Bewertung, this.Bewertung))
                Item.Bewertung = this.Bewertung;

            if (!Equals(Item.BezugARP, this.BezugARP))
                Item.BezugARP = this.BezugARP;

            if (!Equals(Item.BezugRLP, this.BezugRLP))
                Item.BezugRLP = this.BezugRLP;

            if (!Equals(Item.Kategorie, this.Kategorie))
                Item.Kategorie = this.Kategorie;

            if (!Equals(Item.Methode, this.Methode))
                Item.Methode = this.Methode;

            // The enum is compared and stored as its int value.
            if (!Equals(Item.Status, (int)this.Status))
                Item.Status = (int)this.Status;

            if (!Equals(Item.Thema, this.Thema))
                Item.Thema = this.Thema;

            if (!Equals(Item.Beginn, this.Beginn))
                Item.Beginn = this.Beginn;

            if (!Equals(Item.Zeitraum, this.Zeitraum))
                Item.Zeitraum = this.Zeitraum;

            // Item.RelativerZeitraum is dereferenced here and must not be null.
            if (!Equals(Item.RelativerZeitraum.Wert, this.ZeitraumWert))
                Item.RelativerZeitraum.Wert = this.ZeitraumWert ;

            // The conditional yields an int? so a null unit compares and stores as null instead of
            // being cast.
            if (!Equals(Item.RelativerZeitraum.Einheit, this.ZeitraumEinheit==null?null : (int)this.ZeitraumEinheit))
                Item.RelativerZeitraum.Einheit = this.ZeitraumEinheit == null ? null : (int)this.ZeitraumEinheit;

            if (!Equals(Item.Zeitraum, this.Zeitraum))
                Item.Zeitraum = this.Zeitraum;

            // Copies this model's TechDaten into the entity's TechDaten.
            WriteTechDaten(Item.TechDaten, this.TechDaten);
        }

        /// <summary>
        /// Marker damit die allg. Lese- &amp; Schreibmethoden TechDaten aktiviert.
        /// </summary>
        /// <returns></returns>
        public override bool SupportsTechDaten => true;
    }
}
