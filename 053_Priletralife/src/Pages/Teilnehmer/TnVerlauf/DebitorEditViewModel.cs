/*
 * Edits one of two parallel reference pairs on a Teilnahmeverlauf and writes each change straight
 * into the entity passed in. With DebitorArt AuftragDebitor, DebitorID and AnsprechpartnerID map
 * to the record's DebitorID and DebitorAnsprechpartnerID. With any other art they map to
 * BetreuungKontaktID and BetreuungKontaktAnsprechpartnerID. DebitorKontaktID holds the contact
 * behind the current choice: for a debtor it is looked up through AuftraegeDebitoren, and for a
 * contact it is the chosen ID itself. The constructor records the starting IDs so that
 * RejectValues can write them back, and the label texts all switch on DebitorArt.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using System.Linq;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    public class DebitorEditViewModel : ViewModelBase
    {
        MaßnahmedatenDebitorArten _DebitorArt;
        /// <summary>
        /// Holds whichever of DebitorID or BetreuungKontaktID matched the art at construction.
        /// RejectValues uses the same art switch to put it back.
        /// </summary>
        private readonly int? OldDebitorID;
        /// <summary>
        /// Last row read by LoadDebitor. It stays null when no row matched the ID.
        /// </summary>
        AuftraegeDebitoren Debitor;
        int? _DebitorKontaktID;
        private readonly int? OldAnsprechpartnerID;

        public Teilnahmeverlauf Teilnahmeverlauf
        {
            get => GetValue<Teilnahmeverlauf>(nameof(Teilnahmeverlauf));
            set => SetValue<Teilnahmeverlauf>(value);
        }
        public MaßnahmedatenDebitorArten DebitorArt
        {
            get => _DebitorArt;
            // Also raises change notifications for the texts and the ContentMode derived from the
            // art, so that bindings re-read them.
            set
            {
                _DebitorArt = value;

                Changed(nameof(DebitorArt));
                Changed(nameof(DebitorArtBezeichnung));
                Changed(nameof(DebitorArtLabel));
                Changed(nameof(this.ContentMode));
            }
        }
        /// <summary>
        /// Any art other than AuftragDebitor, including values not listed, yields "Kontakt".
        /// </summary>
        public string ContentMode
        {
            get
            {
                switch (this.DebitorArt)
                {
                    case MaßnahmedatenDebitorArten.AuftragDebitor:
                        return "AuftragDebitor";
                    case MaßnahmedatenDebitorArten.Kontakt:
                        return "Kontakt";
                    default:
                        return "Kontakt";
                }
            }
        }


        public string DebitorArtBezeichnung
        {
            get
            {
                switch (this.DebitorArt)
                {
                    case MaßnahmedatenDebitorArten.AuftragDebitor:
                        return "Debitor/Kostenträger";
                    case MaßnahmedatenDebitorArten.Kontakt:
                        return "Maßnahmebetreuung";
                    default:
                        return  "NOT IMPLEMENTET DebitorArt!";
                }
            }
        }

        public string DebitorNullText
        {
            get
            {
                switch (this.DebitorArt)
                {
                    case MaßnahmedatenDebitorArten.AuftragDebitor:
                        return "Selbstzahler";
                    case MaßnahmedatenDebitorArten.Kontakt:
                        return "Keine";
                    default:
                        return "NOT IMPLEMENTET DebitorArt!";
                }
            }
        }
        public string DebitorArtLabel => this.DebitorArtBezeichnung + ":";


        /// <summary>
        /// Reads Teilnahmeverlauf, so that property must be set before this one is read.
        /// </summary>
        public int? DebitorID
        {
            get
            {
                return (this.DebitorArt == MaßnahmedatenDebitorArten.AuftragDebitor) ? this.Teilnahmeverlauf.DebitorID : this.Teilnahmeverlauf.BetreuungKontaktID;
            }
            // Setting any value, including null, clears AnsprechpartnerID, so a contact person
            // picked for the previous selection does not stay attached to the new one. The debtor
            // lookup runs only for a non-null ID.
            set
            {
                if (this.DebitorArt == MaßnahmedatenDebitorArten.AuftragDebitor)
                {
                    this.Teilnahmeverlauf.DebitorID = value;
                    if (value.HasValue)
                    {
                        LoadDebitor();
                    }
                }
                else
                {
                    this.Teilnahmeverlauf.BetreuungKontaktID = value;
                    this.DebitorKontaktID = this.Teilnahmeverlauf.BetreuungKontaktID;
                }
                AnsprechpartnerID = null;
            }
        }

        /// <summary>
        /// Opens its own data context and reads the AuftraegeDebitoren row whose ID equals the
        /// DebitorID just stored. For example, DebitorID 12 finds row 12, and that row's DebitorID
        /// becomes DebitorKontaktID. When no row matches, DebitorKontaktID keeps its old value.
        /// </summary>
        void LoadDebitor()
        {
            using (var DbContext = ConnectionManager.NewDataContext(nameof(LoadDebitor)))
            {
                Debitor = DbContext.AuftraegeDebitoren.Where(x => x.ID == DebitorID).FirstOrDefault();
                if (Debitor != null)
                {
                    this.DebitorKontaktID = Debitor.DebitorID;
                }
            }
        }

        /// <summary>
        /// Chooses the target field by the current DebitorArt. Assigning through AnsprechpartnerID
        /// also raises its change notification.
        /// </summary>
        internal void RejectValues()
        {
            if (this.DebitorArt == MaßnahmedatenDebitorArten.AuftragDebitor)
            {
                this.Teilnahmeverlauf.DebitorID = OldDebitorID;
            }
            else
            {
                this.Teilnahmeverlauf.BetreuungKontaktID = OldDebitorID;
            }
            AnsprechpartnerID = OldAnsprechpartnerID;
        }

        public int? DebitorKontaktID
        {
            get => _DebitorKontaktID;
            set
            {
                _DebitorKontaktID = value;
                Changed(nameof(this.DebitorKontaktID));
            }
        }
        public int? AnsprechpartnerID
        {
            // Uses the same art switch as DebitorID, so each art keeps its own contact person
            // field.
            get => ((DebitorArt == MaßnahmedatenDebitorArten.AuftragDebitor)) ? Teilnahmeverlauf.DebitorAnsprechpartnerID : Teilnahmeverlauf.BetreuungKontaktAnsprechpartnerID;
            set
            {
                if (DebitorArt == MaßnahmedatenDebitorArten.AuftragDebitor)
                {
                    Teilnahmeverlauf.DebitorAnsprechpartnerID = value;
                }
                else
                {
                    Teilnahmeverlauf.BetreuungKontaktAnsprechpartnerID = value;
                }
                Changed(nameof(AnsprechpartnerID));
            }
        }

        /// <summary>
        /// Teilnahmeverlauf is assigned first because DebitorID and AnsprechpartnerID read it. The
        /// old values are captured only after DebitorArt is set, so they come from the fields that
        /// belong to this art. For a debtor, DebitorKontaktID stays null when TnV.Debitor is null.
        /// </summary>
        public DebitorEditViewModel(Teilnahmeverlauf TnV, MaßnahmedatenDebitorArten Art)
        {
            this.Teilnahmeverlauf = TnV;
            DebitorArt = Art;
            switch (Art)
            {
                case MaßnahmedatenDebitorArten.AuftragDebitor:
                    if (TnV.Debitor != null)
                    {
                        DebitorKontaktID = TnV.Debitor.DebitorID;
                    }
                    break;
                case MaßnahmedatenDebitorArten.Kontakt:
                default:
                    DebitorKontaktID = TnV.BetreuungKontaktID;
                    break;
            }
            OldDebitorID = DebitorID;
            OldAnsprechpartnerID = AnsprechpartnerID;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
