using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using Data = Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Orga.Formulare
{
    /// <summary>
    /// Das View-Model zu einem Formular
    /// </summary>
    public class TnFormularViewModel : SingleDbDataItemViewModel<Data.Formulare>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public TnFormularViewModel() : base()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="DbItem"></param>
        public TnFormularViewModel(Data.Formulare DbItem) : base(DbItem)
        {
        }

        /// <summary>
        /// The created date
        /// </summary>
        public DateTime Datum
        {
            get
            {
                // TechDaten must be set before reading this, because no null check is made here.
                return TechDaten.ErstelltDatum;
            }
        }

        /// <summary>
        /// The name of the vorlage
        /// </summary>
        public string BezeichnungVorlage
        {
            get
            {
                return Vorlage?.Bezeichnung;
            }
        }

        /// <summary>
        /// The version of the vorlage
        /// </summary>
        public string VersionVorlage
        {
            get
            {
                return Vorlage?.Versionsnummer;
            }
        }

        /// <summary>
        /// The containing vorlage
        /// </summary>
        public Formularvorlagen Vorlage
        {
            get { return GetValue<Formularvorlagen>(); }
            set { SetValue(value, VorlageChanged); }
        }

        void VorlageChanged()
        {
            // The name and version depend on Vorlage, so the grid is told to refresh both whenever
            // it changes.
            RaisePropertiesChanged("BezeichnungVorlage", "VersionVorlage");
        }


        /// <summary>
        /// Die technischen Daten
        /// </summary>
        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die Id
        /// </summary>
        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die DokumentId
        /// </summary>
        public int DokumentId
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die VorlageId
        /// </summary>
        public int? VorlageId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die PersonId
        /// </summary>
        public int? PersonId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die TeilnahmeverlaufId
        /// </summary>
        public int? TnvId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Die Bemerkungen
        /// </summary>
        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Liest die Werte des Entities in die Eigenschaften
        /// </summary>
        /// <param name="Item"></param>
        public override void ReadValues(Data.Formulare Item)
        {
            if (Item == null)
                return;

            // Id stays 0 until the entity is saved, which marks the entry as new.
            Id = Item.ID;
            DokumentId = Item.DokumentID;
            VorlageId = Item.FormularvorlageID;
            PersonId = Item.PersonID;
            TnvId = Item.TeilnahmeverlaufID;
            Bemerkungen = Item.Bemerkungen;
            TechDaten = Item.TechDaten;

            // This is null unless the template was loaded with the entity. UpdateItemAsync
            // includes it, and GetFormular sets it by hand.
            Vorlage = Item.Formularvorlage;
        }

        /// <summary>
        /// Aktualisiert die veränderten Eigenschaften im Entity
        /// </summary>
        /// <param name="Item"></param>
        public override void WriteValues(Data.Formulare Item)
        {
            if (Item == null)
                return;

            // Values are only assigned when they differ, so the change check before saving sees
            // only real edits.
            if (!Equals(DokumentId, Item.DokumentID))
                Item.DokumentID = DokumentId;
            if (!Equals(VorlageId, Item.FormularvorlageID))
                Item.FormularvorlageID = VorlageId;
            if (!Equals(PersonId, Item.PersonID))
                Item.PersonID = PersonId;
            if (!Equals(TnvId, Item.TeilnahmeverlaufID))
                Item.TeilnahmeverlaufID = TnvId;
            if (!Equals(Bemerkungen, Item.Bemerkungen))
                Item.Bemerkungen = Bemerkungen;

            // The technical data are written last, after the regular fields, through the base
            // class helper.
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Sagt aus, ob der View-Model das Bearbeiten von technischen Daten unterstützt
        /// </summary>
        public override bool SupportsTechDaten
        {
            // Lets the base class include TechDaten when reading and writing.
            get { return true; }
        }
    }
}
