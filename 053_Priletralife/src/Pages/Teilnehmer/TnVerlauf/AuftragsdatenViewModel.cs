/*
 * Holds one AuftraegeDebitoren record in observable, change-tracked properties that report
 * SupportsTechDaten as true. ReadValues is the only place shown that fills them, and WriteValues
 * copies nothing back to the entity.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    public class AufträgeDebitorenViewModel : SingleDbDataItemViewModel<AuftraegeDebitoren>
    {
        public AufträgeDebitorenViewModel() { }
        public AufträgeDebitorenViewModel(AuftraegeDebitoren DbEntry)
            : base(DbEntry)
        {
        }
        protected override bool ChangeTrackingEnabled => true;

        /// <summary>
        /// Stores the entity itself as well as two of its values. KontaktId takes the entry's
        /// DebitorID, not its ID. Ansprechpartner and Korrespondenzanschrift are left untouched
        /// here, so they keep whatever was last assigned to them.
        /// </summary>
        public override void ReadValues(AuftraegeDebitoren Item)
        {
            Debitor = Item;
            ID = Item.ID;
            KontaktId = Item.DebitorID;
        }

        public override void WriteValues(AuftraegeDebitoren Item)
        {
        }

        public override bool SupportsTechDaten => true;

        public int ID
        {
            get => GetValue<int>(nameof(ID));
            set => SetValue<int>(value);
        }

        public int KontaktId
        {
            get => GetValue<int>(nameof(KontaktId));
            set => SetValue<int>(value);
        }

        public AuftraegeDebitoren Debitor
        {
            get => GetValue<AuftraegeDebitoren>(nameof(Debitor));
            set => SetValue<AuftraegeDebitoren>(value);
        }

        public ObservableCollection<KontakteAnsprechpartner> Ansprechpartner
        {
            get => GetValue<ObservableCollection<KontakteAnsprechpartner>>(nameof(Ansprechpartner));
            set => SetValue<ObservableCollection<KontakteAnsprechpartner>>(value);
        }

        public FirmenAdressen Korrespondenzanschrift
        {
            get => GetValue<FirmenAdressen>(nameof(Korrespondenzanschrift));
            set => SetValue<FirmenAdressen>(value);
        }
    }
}
