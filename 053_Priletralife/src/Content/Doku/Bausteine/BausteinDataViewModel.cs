/*
 * Mirrors one BausteineTn entity as bindable properties and writes edits back to it. ReadValues
 * copies the entity's fields into properties. It parses the stored Wertung text into a nullable
 * int, sets one of three plan-kind flags from the runtime type of Lehrplan, and wraps each section
 * not marked deleted in an AbschnittViewModel. WriteValues goes the other way and assigns only
 * fields that differ. It then either creates an entity section (Id 0) or looks up the existing one
 * by ID, and lets each section view model write itself into it. ZeitSoll, ZeitIst and ZeitProzent
 * are recomputed from Abschnitte on every read, and note integration depends on the parent view
 * model.
 */
using Priletra.life.Content.Doku.Bausteine.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Doku.Bausteine
{
    /// <summary>
    /// ISupportParentViewModel lets a parent be assigned to ParentViewModel. HatNoteIntegration and
    /// AktivesBerichtsheft read from that parent.
    /// </summary>
    public class BausteinDataViewModel : SingleDbDataItemViewModel<BausteineTn>, DevExpress.Mvvm.ISupportParentViewModel
    {
        public object ParentViewModel { get; set; }
        public BausteinDataViewModel(BausteineTn DbItem) : base(DbItem)
        {
        }

        public int ID
        {
            get => GetValue<int>(nameof(ID));
            set => SetValue(value, nameof(ID));
        }
        public int TeilnahmeverlaufID
        {
            get => GetValue<int>(nameof(TeilnahmeverlaufID));
            set => SetValue(value, nameof(TeilnahmeverlaufID));
        }
        public int? LehrplanID
        {
            get => GetValue<int?>(nameof(LehrplanID));
            set => SetValue(value, nameof(LehrplanID));
        }
        public int Reihenfolge
        {
            get => GetValue<int>(nameof(Reihenfolge));
            set => SetValue(value, nameof(Reihenfolge));
        }
        public string Bezeichnung
        {
            get => GetValue<string>(nameof(Bezeichnung));
            set => SetValue(value, nameof(Bezeichnung));
        }
        public string Bemerkungen
        {
            get => GetValue<string>(nameof(Bemerkungen));
            set => SetValue(value, nameof(Bemerkungen));
        }
        public string TnNr
        {
            get => GetValue<string>(nameof(TnNr));
            set => SetValue(value, nameof(TnNr));
        }
        public int? Wertung
        {
            get => GetValue<int?>(nameof(Wertung));
            set => SetValue(value, nameof(Wertung));
        }
        public bool BeteiligtBetrieb
        {
            get => GetValue<bool>(nameof(BeteiligtBetrieb));
            set => SetValue(value, nameof(BeteiligtBetrieb));
        }
        public bool BeteiligtSchule
        {
            get => GetValue<bool>(nameof(BeteiligtSchule));
            set => SetValue(value, nameof(BeteiligtSchule));
        }
        public bool BeteiligtTraeger
        {
            get => GetValue<bool>(nameof(BeteiligtTraeger));
            set => SetValue(value, nameof(BeteiligtTraeger));
        }
        public ZeitraumType Zeitraum
        {
            get => GetValue<ZeitraumType>(nameof(Zeitraum));
            set => SetValue(value, nameof(Zeitraum));
        }
        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>(nameof(TechDaten));
            set => SetValue(value, nameof(TechDaten));
        }

        /// <summary>
        /// ReadValues sets at most one of these three flags to true per call and does not clear the
        /// others.
        /// </summary>
        public bool IstQB
        {
            get => GetValue<bool>(nameof(IstQB));
            set => SetValue(value, nameof(IstQB));
        }
        public bool IstAB
        {
            get => GetValue<bool>(nameof(IstAB));
            set => SetValue(value, nameof(IstAB));
        }
        public bool IstAllg
        {
            get => GetValue<bool>(nameof(IstAllg));
            set => SetValue(value, nameof(IstAllg));
        }

        public ObservableCollection<AbschnittViewModel> Abschnitte
        {
            get => GetValue<ObservableCollection<AbschnittViewModel>>(nameof(Abschnitte));
            set => SetValue(value, nameof(Abschnitte));
        }

        /// <summary>
        /// Only ReadValues assigns this, from the entity's Lehrplan.
        /// </summary>
        public Lehrpläne Lehrplan
        {
            get => GetValue<Lehrpläne>(nameof(Lehrplan));
            private set => SetValue(value, nameof(Lehrplan));
        }

        /// <summary>
        /// Bound visibility that follows HatNoteIntegration.
        /// </summary>
        public Visibility NoteIntegrationVisibility => HatNoteIntegration.ToVisibility();

        /// <summary>
        /// True only when the parent is a BausteinePageViewModel whose AktivesBerichtsheft is not
        /// null. Any other parent, or none, gives false.
        /// </summary>
        public bool HatNoteIntegration => (ParentViewModel as BausteinePageViewModel)?.AktivesBerichtsheft != null;
        public data.EntityClasses.Berichtshefte AktivesBerichtsheft => (ParentViewModel as BausteinePageViewModel)?.AktivesBerichtsheft;

        /// <summary>
        /// Gives NaN while Abschnitte is null and 0 for an empty collection. Sections without a
        /// ZeitSoll are skipped, so values 2.5, null and 1.5 sum to 4.0.
        /// </summary>
        public double ZeitSoll
        {
            get
            {
                if (Abschnitte == null) return double.NaN;
                return Abschnitte.Where(x => x.ZeitSoll.HasValue).Sum(x => x.ZeitSoll.Value);
            }
        }
        public double ZeitIst
        {
            get
            {
                if (Abschnitte == null) return double.NaN;
                return Abschnitte.Sum(x => x.ZeitIst);
            }
        }
        /// <summary>
        /// A ratio rounded to three places, not multiplied by 100. ZeitIst 1 and ZeitSoll 3 give
        /// 0.333. A ZeitSoll of 0 gives null. With Abschnitte null, NaN is not equal to 0, so the
        /// result is NaN.
        /// </summary>
        public double? ZeitProzent
        {
            get
            {
                if (ZeitSoll == 0) return null;
                return Math.Round(ZeitIst / ZeitSoll, 3);
            }
        }
        public override void ReadValues(BausteineTn Item)
        {
            // A null entity leaves every property as it was.
            if (Item == null) return;

            ID = Item.ID;
            TeilnahmeverlaufID = Item.TeilnahmeverlaufID;
            Reihenfolge = Item.Reihenfolge;
            Bezeichnung = Item.Bezeichnung;
            LehrplanID = Item.LehrplanID;
            Bemerkungen = Item.Bemerkungen;
            BeteiligtBetrieb = Item.BeteiligtBetrieb;
            BeteiligtSchule = Item.BeteiligtSchule;
            BeteiligtTraeger = Item.BeteiligtTraeger;
            TnNr = Item.TnNr;
            // Wertung is stored as text. "3" becomes 3, while null, empty or non-numeric text
            // becomes null.
            Wertung = int.TryParse(Item.Wertung, out var wertung) ? wertung : null;
            Zeitraum = new ZeitraumType(Item.Zeitraum);

            // Chooses a flag by the Lehrplan's runtime type. A null plan sets no flag, and any
            // type other than the two named ones counts as general.
            switch (Item.Lehrplan)
            {
                case LehrpläneQualifizierungsbausteine:
                    IstQB = true;
                    break;
                case LehrpläneAusbildungsbausteine:
                    IstAB = true;
                    break;
                case null:
                    break;
                default:
                    IstAllg = true;
                    break;
            }

            Lehrplan = Item.Lehrplan;
            
            // Sections whose TechDaten are marked Geloescht are left out of the view. They stay in
            // the entity's Abschnitte collection.
            Abschnitte = new ObservableCollection<AbschnittViewModel>(
                Item.Abschnitte
                .Where(x => !x.TechDaten.Geloescht)
                .Select(x => new AbschnittViewModel(x)).ToArray()
                );
            // WriteTechDaten takes the destination first. Here a fresh TechDatenType is filled
            // from the entity, and WriteValues calls it the other way round.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
        }

        /// <summary>
        /// Unlike ReadValues, Item is not checked for null, so callers must pass an entity.
        /// </summary>
        public override void WriteValues(BausteineTn Item)
        {
            // Each field is assigned only when it differs, so unchanged entity properties are left
            // untouched.
            if (!Equals(ID, Item.ID)) Item.ID = ID;
            if (!Equals(TeilnahmeverlaufID, Item.TeilnahmeverlaufID)) Item.TeilnahmeverlaufID = TeilnahmeverlaufID;
            if (!Equals(Reihenfolge, Item.Reihenfolge)) Item.Reihenfolge = Reihenfolge;
            if (!Equals(Bezeichnung, Item.Bezeichnung)) Item.Bezeichnung = Bezeichnung;
            if (!Equals(LehrplanID, Item.LehrplanID)) Item.LehrplanID = LehrplanID;
            if (!Equals(Bemerkungen, Item.Bemerkungen)) Item.Bemerkungen = Bemerkungen;
            if (!Equals(BeteiligtBetrieb, Item.BeteiligtBetrieb)) Item.BeteiligtBetrieb = BeteiligtBetrieb;
            if (!Equals(BeteiligtSchule, Item.BeteiligtSchule)) Item.BeteiligtSchule = BeteiligtSchule;
            if (!Equals(BeteiligtTraeger, Item.BeteiligtTraeger)) Item.BeteiligtTraeger = BeteiligtTraeger;
            if (!Equals(TnNr, Item.TnNr)) Item.TnNr = TnNr;
            // Written back as text. A stored "03" reads as 3 and is then written as "3", because
            // "3" differs from "03".
            if (!Equals(Wertung?.ToString(), Item.Wertung)) Item.Wertung = Wertung?.ToString();
            if (!Equals(Zeitraum, Item.Zeitraum)) Item.Zeitraum = new ZeitraumType(Zeitraum);

            WriteTechDaten(Item.TechDaten, TechDaten);

            if (Abschnitte != null)
                foreach (var abschnittItem in Abschnitte)
                {
                    BausteineTnAbschnitte DbItem;
                    
                    // Id 0 marks a section not yet in the database. A new entity is created with
                    // status offen and added to the block before WriteValues fills in the rest.
                    if(abschnittItem.Id == 0)
                    {
                        DbItem = new BausteineTnAbschnitte()
                        {
                            BausteinTnID = abschnittItem.BausteinTnID,
                            Status = (int)Raldero.Types.Enums.LehrplanAbschnittStatus.offen
                        };
                        Item.Abschnitte.Add(DbItem);
                    }
                    else
                    {
                        // Single throws when no section, or more than one, has this ID. Sections
                        // filtered out as deleted in ReadValues are still in Item.Abschnitte and
                        // can still be matched.
                        DbItem = Item.Abschnitte.Single(x => x.ID == abschnittItem.Id);
                    }
                    abschnittItem.WriteValues(DbItem);
                }
        }


        public override bool SupportsTechDaten => true;
    }
}
