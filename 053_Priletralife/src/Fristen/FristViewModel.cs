/*
 * Wraps a Frist entity for editing as change-tracked properties that are read and written through
 * the base class's GetValue and SetValue. ReadValues copies the entity's fields into those
 * properties. WriteValues hands each value back through the base WriteValue together with the
 * entity's current value and a setter. Changing ArtID, FristendeDatum or FristendeZeit calls
 * FristenManager.CalculateFristen with the Fristenart looked up from ArtID. Changing FristDatum or
 * either Vorfrist raises a notification for Zustand, a status label worked out from the current
 * time. The person view models, ZustReferenzen and the two reference names are never written back
 * to the entity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Mvvm;
using Priletra.life.Content.Orga.Fristen.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Fristen;
using Priletra.life.Options;
using Priletra.life.Resources;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

namespace Priletra.life.Fristen
{
    public class FristViewModel : SingleDbDataItemViewModel<Frist>, ISupportServices
    {
        #region Konstruktor

        /// <summary>
        /// Passes a null entity to the other constructor; ReadValues returns at once on null, so
        /// every property keeps its default.
        /// </summary>
        public FristViewModel() : this(null) { }

        public FristViewModel(Frist Dbitem) : base(Dbitem)
        {
            // Its can-execute delegate always returns true, so the command is never disabled.
            SelectTemplateCommand = new RelayCommand(nameof(SelectTemplateCommand),
                StartSelectTemplate,
                () => true);
        }

        #endregion

        #region abstracte Methodenimplementierungen

        /// <summary>
        /// A null entity leaves the view model unchanged. ArtID is assigned before FristendeDatum
        /// and FristendeZeit, so when their change callbacks call CalculateFristen, Art is already
        /// looked up from this entity's ArtID.
        /// </summary>
        public override void ReadValues(Frist Item)
        {
            if (Item == null) { return; }

            ID = Item.ID;
            Bezeichnung = Item.Bezeichnung;
            MandantID = Item.MandantID;
            Anlageart = Item.Anlageart;
            ArtID = Item.ArtID;
            Bemerkungen = Item.Bemerkungen;
            Dokumentart = Item.Dokumentart;
            Dokumenteingangsart = Item.Dokumenteingangsart;
            DokumentID = Item.DokumentID;
            FristBerechnung = Item.FristBerechnung;
            FristDatum = Item.FristDatum;
            FristendeDatum = Item.FristendeDatum;
            FristendeZeit = Item.FristendeZeit;
            Grundlage = Item.Grundlage;
            ReferenceEntityKey = Item.ReferenceEntityKey;
            ReferenceEntityType = Item.ReferenceEntityType;
            Status = Item.Status;
            StatusDetails = Item.StatusDetails;
            SubReferenceEntityKey = Item.SubReferenceEntityKey;
            SubReferenceEntityType = Item.SubReferenceEntityType;
            Vorfrist1Datum = Item.Vorfrist1Datum;
            Vorfrist2Datum = Item.Vorfrist2Datum;

            AusführendePersonId = Item.AusführendePersonID;
            // The person view model is only replaced when the navigation property is loaded;
            // otherwise any earlier AusführendePerson stays as it was.
            if (Item.AusführendePerson != null)
            {
                AusführendePerson = new PersonViewModelBase<PersonenBase>(Item.AusführendePerson);
            }

            ZuweisendePersonId = Item.ZuweisendePersonID;
            if (Item.ZuweisendePerson != null)
            {
                ZuweisendePerson = new PersonViewModelBase<PersonenBase>(Item.ZuweisendePerson);
            }

            ZuweisungDatum = Item.ZuweisungDatum;

            // Assigning the list goes through the setter and so also refreshes ZustText; a null
            // collection leaves the previous list in place.
            if (Item.ZustReferenzen != null)
            {
                ZustReferenzen = Item.ZustReferenzen.Select(x => new FristZustReferenzenViewModel(x)).ToList();
            }

            // A new TechDatenType is built on every read, so no instance is shared with the
            // entity.
            TechDaten = new TechDatenType(Item.TechDaten);
        }

        /// <summary>
        /// Item must not be null, because its properties are read directly. Each call passes the
        /// view-model value, the entity's current value and a setter to the base WriteValue.
        /// </summary>
        public override void WriteValues(Frist Item)
        {
            WriteValue(ID, Item.ID, v => Item.ID = v);
            WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
            WriteValue(MandantID, Item.MandantID, v => Item.MandantID = v);
            WriteValue(Anlageart, Item.Anlageart, v => Item.Anlageart = v);
            WriteValue(ArtID, Item.ArtID, v => Item.ArtID = v);
            WriteValue(Bemerkungen, Item.Bemerkungen, v => Item.Bemerkungen = v);
            WriteValue(Dokumentart, Item.Dokumentart, v => Item.Dokumentart = v);
            WriteValue(Dokumenteingangsart, Item.Dokumenteingangsart, v => Item.Dokumenteingangsart = v);
            WriteValue(DokumentID, Item.DokumentID, v => Item.DokumentID = v);
            WriteValue(FristBerechnung, Item.FristBerechnung, v => Item.FristBerechnung = v);
            WriteValue(FristDatum, Item.FristDatum, v => Item.FristDatum = v);
            WriteValue(FristendeDatum, Item.FristendeDatum, v => Item.FristendeDatum = v);
            WriteValue(FristendeZeit, Item.FristendeZeit, v => Item.FristendeZeit = v);
            WriteValue(Grundlage, Item.Grundlage, v => Item.Grundlage = v);
            WriteValue(ReferenceEntityKey, Item.ReferenceEntityKey, v => Item.ReferenceEntityKey = v);
            WriteValue(ReferenceEntityType, Item.ReferenceEntityType, v => Item.ReferenceEntityType = v);
            WriteValue(Status, Item.Status, v => Item.Status = v);
            WriteValue(StatusDetails, Item.StatusDetails, v => Item.StatusDetails = v);
            WriteValue(SubReferenceEntityKey, Item.SubReferenceEntityKey, v => Item.SubReferenceEntityKey = v);
            WriteValue(SubReferenceEntityType, Item.SubReferenceEntityType, v => Item.SubReferenceEntityType = v);
            WriteValue(Vorfrist1Datum, Item.Vorfrist1Datum, v => Item.Vorfrist1Datum = v);
            WriteValue(Vorfrist2Datum, Item.Vorfrist2Datum, v => Item.Vorfrist2Datum = v);

            // Only the IDs and the assignment date reach the entity; the person view models are
            // display-only.
            WriteValue(AusführendePersonId, Item.AusführendePersonID, v => Item.AusführendePersonID = v);
            WriteValue(ZuweisendePersonId, Item.ZuweisendePersonID, v => Item.ZuweisendePersonID = v);
            WriteValue(ZuweisungDatum, Item.ZuweisungDatum, v => Item.ZuweisungDatum = v);

            //Werte in die DB-Entity schreiben
            if (SupportsTechDaten) { WriteTechDaten(Item.TechDaten, TechDaten); }
        }

        public override bool SupportsTechDaten { get { return true; } }

        #endregion

        #region public virtual Properties

        /// <summary>
        /// The validation attribute limits the document ID to 36 characters.
        /// </summary>
        [MaxLength(36)]
        public string DokumentID
        {
            get { return GetValue<string>(); }
            set { SetValue(value, DocumentIdChanged); }
        }

        private void DocumentIdChanged()
        {

        }

        public int ID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Only assigning a new list raises ZustText. Adding to or removing from the current list
        /// in place raises no notification.
        /// </summary>
        public List<FristZustReferenzenViewModel> ZustReferenzen
        {
            get { return GetValue<List<FristZustReferenzenViewModel>>(); }
            set { SetValue(value, OnZustReferenzenChanged); }
        }

        private void OnZustReferenzenChanged()
        {
            Changed(nameof(ZustText));
        }

        /// <summary>
        /// Joins each reference's ZustArtBezeichnung with Environment.NewLine. For example,
        /// references "A" and "B" give "A" and "B" on two lines, and a null list gives an empty
        /// string.
        /// </summary>
        public string ZustText
        {
            get
            {
                var crlf = Environment.NewLine;

                string[] itemlines = ZustReferenzen?.Select(x => x.ZustArtBezeichnung).ToArray() ??
                                     Array.Empty<string>();

                return string.Join(crlf, itemlines);
            }
        }

        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Validation rejects null, empty strings and more than 255 characters.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Geben Sie einen Namen für die Vorlage ein.")]
        [MaxLength(255)]
        public string Bezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int? MandantID
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Worked out afresh from DateTime.Now on every read. The passing of time raises no change
        /// notification, so bindings only refresh when a date property changes.
        /// </summary>
        public string Zustand => GetCurrentZustand(DateTime.Now);

        /// <summary>
        /// Ermittelt die Zustandsbezeichnung der Frist zum angegebenen Stichtag
        /// anhand von Fristende, Vorfristen und Fristdatum.
        /// </summary>
        /// <returns></returns>
        private string GetCurrentZustand(DateTime refDate)
        {
            // The checks run in order and the first match wins. Fristende falls at midnight when
            // no time is set. For example, with FristendeDatum on the 10th, no time and a
            // reference of 09:00 that day, refDate is after Fristende, so the result is
            // "Fristende". "Frist endet heute" is only reached on the end date before the end
            // time, or at exactly midnight when no time is set.
            if (Fristende < refDate) 
            {
                return "Fristende";
            }
            if (FristendeDatum == DateOnly.FromDateTime(refDate)) 
            {
                return "Frist endet heute";
            }
            // The Vorfrist 2 check comes before the Vorfrist 1 check, so once both dates have
            // passed the label shows "2. Vorfrist". Each date counts from midnight of its day, and
            // only if the Fristenart makes it visible.
            if (Art.Vorfrist2Sichtbar && Vorfrist2Datum.HasValue && refDate >= Vorfrist2Datum.Value.ToDateTime(TimeOnly.MinValue))
            {
                // 2.Vorfrist
                return "2. Vorfrist";
            }
            if (Art.Vorfrist1Sichtbar && Vorfrist1Datum.HasValue && refDate >= Vorfrist1Datum.Value.ToDateTime(TimeOnly.MinValue))
            {
                // 1.Vorfrist
                return "1. Vorfrist";
            }
            if (Art.FristdatumSichtbar && FristDatum.HasValue && refDate >= FristDatum.Value.ToDateTime(TimeOnly.MinValue))
            {
                // Fristdatum
                return "Fristdatum";
            }
            // With a hidden Fristdatum and no earlier match the result is "fristgerecht"; with a
            // visible Fristdatum that is not yet reached or not set, it is "vordatiert".
            if (!Art.FristdatumSichtbar)
            {
                return "fristgerecht";
            }

            return "vordatiert";
        }

        public DateOnly? Vorfrist2Datum
        {
            get { return GetValue<DateOnly?>(); }
            set { SetValue(value, OnVorfristDatumChanged); }
        }

        public DateOnly? Vorfrist1Datum
        {
            get { return GetValue<DateOnly?>(); }
            set { SetValue(value, OnVorfristDatumChanged); }
        }

        /// <summary>
        /// Shared by both Vorfrist properties, because either date can change the label.
        /// </summary>
        private void OnVorfristDatumChanged()
        {
            Changed(nameof(Zustand));
        }

        public string SubReferenceEntityName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public FristenSubReferenceEntity? SubReferenceEntityType
        {
            get { return GetValue<FristenSubReferenceEntity?>(); }
            set { SetValue(value); }
        }

        public string SubReferenceEntityKey
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string StatusDetails
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public FristStatus Status
        {
            get { return GetValue<FristStatus>(); }
            set { SetValue(value); }
        }

        public string ReferenceEntityName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public FristenReferenceEntity ReferenceEntityType
        {
            get { return GetValue<FristenReferenceEntity>(); }
            set { SetValue(value); }
        }

        public string ReferenceEntityKey
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [StringLength(2000)]
        public string Grundlage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public DateOnly FristendeDatum
        {
            get { return GetValue<DateOnly>(); }
            set { SetValue(value, OnFristendeDatumChanged); }
        }

        private void OnFristendeDatumChanged()
        {
            // Recalculates with the Fristenart looked up for the current ArtID.
            FristenManager.CalculateFristen(this, Art);
        }

        public TimeOnly? FristendeZeit
        {
            get { return GetValue<TimeOnly?>(); }
            set { SetValue(value, OnFristendeZeitChanged); }
        }

        private void OnFristendeZeitChanged()
        {
            FristenManager.CalculateFristen(this, Art);
        }

        /// <summary>
        /// Combines the end date and time; a null time becomes midnight, since new TimeOnly() is
        /// 00:00.
        /// </summary>
        public DateTime Fristende => new DateTime(FristendeDatum, FristendeZeit ?? new TimeOnly());

        public DateOnly? FristDatum
        {
            get { return GetValue<DateOnly?>(); }
            set { SetValue(value, OnFristDatumChanged); }
        }

        private void OnFristDatumChanged()
        {
            Changed(nameof(Zustand));
        }

        public DateTime FristBerechnung
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public FristDokumentEingangsarten? Dokumenteingangsart
        {
            get { return GetValue<FristDokumentEingangsarten?>(); }
            set { SetValue(value); }
        }

        public FristDokumentarten Dokumentart
        {
            get { return GetValue<FristDokumentarten>(); }
            set { SetValue(value); }
        }

        public int ArtID
        {
            get { return GetValue<int>(); }
            set { SetValue(value, ArtIdChanged); }
        }

        private void ArtIdChanged()
        {
            // Raises Art first so bindings see the new Fristenart, then recalculates the deadlines
            // with it.
            Changed(nameof(Art));
            FristenManager.CalculateFristen(this, Art);
        }

        public FristAnlagearten Anlageart
        {
            get { return GetValue<FristAnlagearten>(); }
            set { SetValue(value); }
        }

        #endregion

        #region public Properties ohne DB-Feld

        /// <summary>
        /// These plain auto-properties do not go through SetValue, so changing them raises no
        /// notification.
        /// </summary>
        public PersonViewModelBase<PersonenBase> ZuweisendePerson { get; set; }

        public PersonViewModelBase<PersonenBase> AusführendePerson { get; set; }

        public DateTime? ZuweisungDatum { get; set; }

        public int? ZuweisendePersonId { get; set; }

        public int? AusführendePersonId { get; set; }

        public FristenartViewModel Art
        {
            // The getter looks up the Fristenart on every read through FristenManager; nothing is
            // cached here.
            get => FristenManager.GetFristenart(ArtID);
        }

        /// <summary>
        /// True for any non-null ID, including an empty string.
        /// </summary>
        public bool HasDocumentId => DokumentID != null;
        
        public RelayCommand SelectTemplateCommand { get; private set; }

        #endregion

        #region Private Methods

        private void StartSelectTemplate()
        {

        }

        #endregion

        #region Internal Methods

        internal string GetFileExtension()
        {
            return null;            
        }
        #endregion
    }
}
