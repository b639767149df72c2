/*
 * Holds the editable state of one Akquise entity. ReadValues copies the entity's columns, its
 * enhanced properties and its reference numbers not marked deleted into bindable properties.
 * WriteValues copies them back, assigning each scalar column only when its value differs.
 * AusbBetriebId, AusbBetriebApId and Geburtsdatum mirror their values into Eigenschaften through
 * change callbacks, and WriteValues passes Eigenschaften to PropertyManager for the entity.
 * SaveDataAsync drops empty reference numbers and loads or adds the entity in a new data context.
 * It then writes the values and reference numbers, marks the rows listed in DeletedRefNumIds as
 * deleted, saves, and finally clears that list and takes the stored ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.ViewModels;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Content.Widgets;
using Raldero.Components.UI;
using System.Windows.Threading;
using Priletra.life.Content.FoePlanung;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.ObjectModel;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Errors;
using Priletra.life.Extensions.ValueTypes;

namespace Priletra.life.Content.Auftrag.Akquise
{
    public partial class AkquisitionViewModel : SingleDbDataItemViewModel<data.EntityClasses.Akquise>
    {
        #region Ctor., Fields

        /// <summary>
        /// Built from the entity's address in ReadValues. Anschrift is taken from it.
        /// </summary>
        private AdressenDummyViewModel adressenDummy;

        public AkquisitionViewModel(data.EntityClasses.Akquise dbItem)
            : base(dbItem)
        {
            // Starts empty and collects the IDs of reference numbers to mark as deleted on the
            // next save. SaveDataAsync clears it after a successful save.
            DeletedRefNumIds = new List<long>();
        }

        #endregion

        #region Properties
        public override bool SupportsTechDaten
        {
            get { return true; }
        }

        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        public AkquiseEnhancedProperties Eigenschaften
        {
            get { return GetValue<AkquiseEnhancedProperties>(); }
            set { SetValue<AkquiseEnhancedProperties>(value); }
        }

        /// <summary>
        /// The change callbacks of these three properties write into Eigenschaften, so
        /// Eigenschaften must be set before they get non-null values, as ReadValues does.
        /// </summary>
        public int? AusbBetriebId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, AusbBetriebIdChanged); }
        }

        private void AusbBetriebIdChanged()
        {
            Eigenschaften.AusbBetriebId = AusbBetriebId;
        }

        public int? AusbBetriebApId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, AusbBetriebApIdChanged); }
        }

        private void AusbBetriebApIdChanged()
        {
            Eigenschaften.AusbBetriebApId = AusbBetriebApId;
        }

        public DateTime? Geburtsdatum
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue<DateTime?>(value, GeburtsdatumChanged); }
        }

        private void GeburtsdatumChanged()
        {
            Eigenschaften.Geburtsdatum = Geburtsdatum;
        }

        public int AuftragId
        {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        public DateTime Aufnahmedatum
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }

        public DateTime? Antragsdatum
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue<DateTime?>(value); }
        }

        /// <summary>
        /// Der Status der Akquise.
        /// </summary>
        public FörderungStatusEnum Status
        {
            get { return GetValue<FörderungStatusEnum>(); }
            set { SetValue<FörderungStatusEnum>(value); }
        }

        public ObservableCollection<ReferenznummerViewModel> Referenznummern
        {
            get { return GetValue<ObservableCollection<ReferenznummerViewModel>>(); }
            set { SetValue<ObservableCollection<ReferenznummerViewModel>>(value); }
        }

        /// <summary>
        /// Die IDs der Referenznummern, welche von Datenbank gelöscht werden müssen.
        /// </summary>
        public List<long> DeletedRefNumIds
        {
            get { return GetValue<List<long>>(); }
            set { SetValue<List<long>>(value); }
        }

        public NameTypeViewModel Name
        {
            get { return GetValue<NameTypeViewModel>(); }
            set { SetValue<NameTypeViewModel>(value); }
        }

        public string NachnameVorname
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public AdressenTypeViewModel Anschrift
        {
            get { return GetValue<AdressenTypeViewModel>(); }
            set { SetValue<AdressenTypeViewModel>(value); }
        }

        public KommunikationTypeViewModel Kommunikation
        {
            get { return GetValue<KommunikationTypeViewModel>(); }
            set { SetValue<KommunikationTypeViewModel>(value); }
        }

        public int? BedarfsträgerId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public int? BedarfsträgerApId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public string Maßnahmeziel
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Ausbildungsberuf
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Betrieb
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public int? Gesamtstunden
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public string StundenFörderbereich
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string LageVerteilungStd
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public bool? SozPädBetreuung
        {
            get { return GetValue<bool?>(); }
            set { SetValue<bool?>(value); }
        }

        public bool? BerufspraktischeInhalte
        {
            get { return GetValue<bool?>(); }
            set { SetValue<bool?>(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public TechDatenType Techdaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue<TechDatenType>(value); }
        }

        public string DebitorText
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string DebitorApText
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        #endregion

        #region functions

        /// <summary>
        /// Loads only reference numbers whose TechDaten are not marked deleted, each as a
        /// ReferenznummerViewModel owned by an Akquise. NachnameVorname is formatted from Name once
        /// here and is not recomputed in this class when Name changes.
        /// </summary>
        public override void ReadValues(data.EntityClasses.Akquise Item)
        {
            Id = Item.ID;
            AuftragId = Item.AuftragID;
            Aufnahmedatum = Item.Aufnahmezeit;
            Antragsdatum = Item.Antragsdatum;
            Status = (FörderungStatusEnum)Item.Status;
            (DebitorText, DebitorApText) = (Item.DebitorText, Item.DebitorApText);
            Referenznummern = new ObservableCollection<ReferenznummerViewModel>(Item.Referenznummern.Where(r => !r.TechDaten.Geloescht).Select(
                x => new ReferenznummerViewModel(x, RefNumOwnerType.Akquise)));
            Name = new NameTypeViewModel(Item.TnName);
            NachnameVorname = Name.ToString(NameType.NameFormat.NachnameVorname);
            adressenDummy = new AdressenDummyViewModel(Item.TnAnschrift);
            Anschrift = adressenDummy.Anschrift;
            Kommunikation = new KommunikationTypeViewModel(Item.TnKommunikation);
            BedarfsträgerId = Item.DebitorID;
            BedarfsträgerApId = Item.DebitorApID;
            Maßnahmeziel = Item.Massnahmeziel;
            Ausbildungsberuf = Item.Ausbildungsberuf;
            Betrieb = Item.Ausbildungsbetrieb;
            Gesamtstunden = Item.Gesamtstunden;
            StundenFörderbereich = Item.StundenFoerderbereich;
            LageVerteilungStd = Item.LageVerteilungStdWoche;
            SozPädBetreuung = Item.SozPaedBetreuung;
            BerufspraktischeInhalte = Item.BerufspraktischeInhalte;
            Bemerkungen = Item.Bemerkungen;

            // Eigenschaften is assigned before the three properties below because their change
            // callbacks write back into it.
            Eigenschaften = Item.EnhancedProps;
            AusbBetriebId = Eigenschaften.AusbBetriebId;
            AusbBetriebApId = Eigenschaften.AusbBetriebApId;
            Geburtsdatum = Eigenschaften.Geburtsdatum;
            Techdaten = new TechDatenType(Item.TechDaten);
        }

        public override void WriteValues(data.EntityClasses.Akquise Item)
        {
            // Each column is assigned only when it differs from the entity, so an unchanged value
            // leaves the entity's field untouched. object.Equals treats two nulls as equal.
            if (!object.Equals(Aufnahmedatum, Item.Aufnahmezeit)) { Item.Aufnahmezeit = this.Aufnahmedatum; }
            if (!object.Equals(Antragsdatum, Item.Antragsdatum)) { Item.Antragsdatum = this.Antragsdatum; }
            // Status is compared by its int value because the entity stores it as an int.
            if (!object.Equals((int)Status, Item.Status)) { Item.Status = (int)this.Status; }

            Name.WriteValues(Item.TnName);
            Anschrift.WriteValues(Item.TnAnschrift);
            Kommunikation.WriteValues(Item.TnKommunikation);
            if (!object.Equals(BedarfsträgerId, Item.DebitorID)) { Item.DebitorID = this.BedarfsträgerId; }
            // A cleared Bedarfsträger also clears its contact person, on this view model as well
            // as on the entity. For example, with BedarfsträgerId null and BedarfsträgerApId 7,
            // DebitorApID becomes null.
            if (BedarfsträgerId == null) { BedarfsträgerApId = null; }
            if (!object.Equals(BedarfsträgerApId, Item.DebitorApID)) { Item.DebitorApID = this.BedarfsträgerApId; }
            if (!object.Equals(Maßnahmeziel, Item.Massnahmeziel)) { Item.Massnahmeziel = this.Maßnahmeziel; }
            if (!object.Equals(Ausbildungsberuf, Item.Ausbildungsberuf)) { Item.Ausbildungsberuf = this.Ausbildungsberuf; }
            if (!object.Equals(Betrieb, Item.Ausbildungsbetrieb)) { Item.Ausbildungsbetrieb = this.Betrieb; }
            if (!object.Equals(Gesamtstunden, Item.Gesamtstunden)) { Item.Gesamtstunden = this.Gesamtstunden; }
            if (!object.Equals(StundenFörderbereich, Item.StundenFoerderbereich)) { Item.StundenFoerderbereich = this.StundenFörderbereich; }
            if (!object.Equals(LageVerteilungStd, Item.LageVerteilungStdWoche)) { Item.LageVerteilungStdWoche = this.LageVerteilungStd; }
            if (!object.Equals(SozPädBetreuung, Item.SozPaedBetreuung)) { Item.SozPaedBetreuung = this.SozPädBetreuung; }
            if (!object.Equals(BerufspraktischeInhalte, Item.BerufspraktischeInhalte)) { Item.BerufspraktischeInhalte = this.BerufspraktischeInhalte; }
            if (!object.Equals(Bemerkungen, Item.Bemerkungen)) { Item.Bemerkungen = this.Bemerkungen; }

            // In the same way, AusbBetriebApId is dropped when AusbBetriebId is empty.
            if (!Eigenschaften.AusbBetriebId.HasValue)
            {
                Eigenschaften.AusbBetriebApId = null;
            }

            // Runs after that cleanup, so the entity receives Eigenschaften with the cleared
            // contact id.
            PropertyManager.SetPropertyString<data.EntityClasses.Akquise, AkquiseEnhancedProperties>(Item, Eigenschaften);

            WriteTechDaten(Item.TechDaten, Techdaten);
        }

        /// <summary>
        /// Starts SaveDataAsync without giving the caller a task to await. Use SaveDataAsync when
        /// completion or errors must be observed.
        /// </summary>
        public async void SaveData(bool isAdd = false)
        {
            await SaveDataAsync(isAdd);
        }

        /// <summary>
        /// Writes the record (the new one this view model was made with, when isAdd) with its
        /// reference numbers: empty ones are dropped, new ones added, changed ones written, the
        /// ones in DeletedRefNumIds marked deleted.
        /// </summary>
        internal async System.Threading.Tasks.Task SaveDataAsync(bool isAdd)
        {
            // Empty entries are removed from the collection before anything is written, so they
            // are neither inserted nor updated. A stored entry cleared to empty leaves the list
            // but stays in the database unless its ID is also in DeletedRefNumIds.
            RemoveEmptyReferenznummern();
            using var db = ConnectionManager.NewDataContext(nameof(SaveDataAsync));
            // For an add, the OriginalItem this view model was built with is written and attached.
            // Otherwise the stored row is reloaded with its reference numbers in this context, and
            // SingleAsync throws if no row has this Id.
            var entity = isAdd ? OriginalItem : await db.Akquise.Include(x => x.Referenznummern).SingleAsync(x => x.ID == Id);
            WriteValues(entity);
            if (isAdd)
                db.Akquise.Add(entity);
            foreach (var refNr in Referenznummern)
            {
                // ID 0 marks a reference number not yet stored. It gets a new row, as does any ID
                // not found among the loaded rows. For example, ID 0 adds a row, while ID 15, if
                // loaded, updates that row.
                var dbRef = refNr.ID == 0 ? null : entity.Referenznummern.SingleOrDefault(x => x.ID == refNr.ID);
                if (dbRef == null)
                {
                    dbRef = new Referenznummern();
                    entity.Referenznummern.Add(dbRef);
                }
                refNr.WriteValues(dbRef);
            }
            // Only rows loaded for this entity are matched, so IDs belonging to other records have
            // no effect. Matched rows are marked deleted through their TechDaten rather than
            // removed.
            foreach (var refNr in entity.Referenznummern.Where(x => DeletedRefNumIds.Contains(x.ID)))
                refNr.TechDaten.DeletedNow();
            await db.SaveChangesAsync();
            // The list is cleared only after SaveChangesAsync succeeds, so pending deletions stay
            // queued if saving throws. After an add, entity.ID holds the key set on save, and
            // later saves reload by it.
            DeletedRefNumIds.Clear();
            Id = entity.ID;
        }

        private void RemoveEmptyReferenznummern()
        {
            // ToArray takes a snapshot first, because removing items from the collection while
            // enumerating it would throw. Only null or "" count as empty, so whitespace is kept.
            foreach (var refNr in Referenznummern.Where(r => r.Value == null || r.Value == string.Empty).ToArray())
            {
                Referenznummern.Remove(refNr);
            }
        }

        #endregion
    }
}
