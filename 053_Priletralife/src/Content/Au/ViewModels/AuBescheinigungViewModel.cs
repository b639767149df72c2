/*
 * Edits one AnwesenheitAUB entry. ReadValues copies the entity into change-notifying properties,
 * and WriteValues copies them back, assigning each scalar field only when it differs. The two
 * selector properties AubArt and AubBezug drive the stored flags Erstbescheinigung and KindKrank
 * through change callbacks, and each callback also raises a change for the derived label Art.
 * Print models are built straight from an instance, and the dialog offers only the Handlungsbedarf
 * and Markierungen commands.
 */
using Priletra.life.Aw;
using Priletra.life.Content.Doku;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Cloning;
using Priletra.life.Content.Au.Models;
using Priletra.life.Content.Doku.Interfaces;
using Raldero.Components.Dialogs;

namespace Priletra.life.Content.Au.ViewModels
{
    public class AuBescheinigungViewModel : Doku.EntryBaseDataItemViewModel<AnwesenheitAUB>, ISupportsTeilnahmeverlaufId, ISupportsAwSync
    {
        #region Construction
        /// <summary>
        /// HasScan does not come from the entity; the caller has to supply it.
        /// </summary>
        public AuBescheinigungViewModel(AnwesenheitAUB dbItem, EntryCategories[] categories, bool hasScan, bool isReadOnly = false, bool isVorgängerTn = false)
            : base(dbItem, categories, isReadOnly, isVorgängerTn)
        {
            HasScan = hasScan;
        }
        #endregion


        #region Properties
        public int TeilnahmeverlaufId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public ZeitraumTypeViewModel Zeitraum
        {
            get => GetValue<ZeitraumTypeViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// A plain auto-property that raises no change notification, unlike the GetValue/SetValue
        /// properties.
        /// </summary>
        public int? AuftragId { get; set; }
        #endregion


        #region Zeitbestätigung
        public AwHerkunft AwHerkunft => AwHerkunft.AUBescheinigung;
        #endregion

        #region Properties
        public DateTime? Ausstellungsdatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public string? Aussteller
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        public string? Bemerkungen
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        public DateTime? Eingereicht
        {
            // When nothing is stored, the getter returns TechDaten.ErstelltDatum. Because of that,
            // WriteValues compares and writes this fallback, so an entity with a null Eingereicht
            // receives the creation date once ErstelltDatum has a value.
            get => GetValue<DateTime?>() ?? TechDaten.ErstelltDatum;
            set => SetValue(value);
        }

        public bool Erstbescheinigung
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public bool? KindKrank
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

        public string? KindName
        {
            get => GetValue<string?>();
            set => SetValue(value);
        }

        public AubArten AubArt
        {
            get => GetValue<AubArten>();
            // Setting a new value runs AubArtChanged through the SetValue callback.
            set => SetValue(value, AubArtChanged);
        }

        private void AubArtChanged()
        {
            // Only AubArten.Erstbescheinigung gives true; any other value, such as
            // Folgebescheinigung, sets the flag to false.
            Erstbescheinigung = (AubArt == AubArten.Erstbescheinigung);
            RaisePropertyChanged(nameof(Art));
        }

        public AubKindKrankArten? AubBezug
        {
            get => GetValue<AubKindKrankArten?>();
            set => SetValue(value, AubBezugChanged);
        }

        private void AubBezugChanged()
        {
            // A null AubBezug gives KindKrank null, KindKrank gives true, and any other value (for
            // example Arbeitnehmer) gives false.
            KindKrank = (AubBezug.HasValue ? (AubBezug == AubKindKrankArten.KindKrank) : null);
            RaisePropertyChanged(nameof(Art));
        }

        /// <summary>
        /// Applies the same rules as AuPrintModel.Art. It is recomputed on every read and announced
        /// by the two change callbacks.
        /// </summary>
        public string Art
        {
            get
            {
                if (KindKrank != null)
                {
                    if (KindKrank == true)
                        return "Kind krank";
                }

                if (Erstbescheinigung)
                    return "Erstbescheinigung";
                else
                    return "Folgebescheinigung";
            }
        }

        public bool HasScan
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        #endregion

        #region ISupportsDokuApplication members
        public override DokuDataType DataType => DokuDataType.AuBescheinigung;
        #endregion

        #region Read/Write Values
        /// <summary>
        /// The order below matters: Erstbescheinigung and KindKrank are first copied directly and
        /// then re-derived through the AubArt and AubBezug callbacks, so both paths end at the same
        /// values.
        /// </summary>
        public override void ReadValues(AnwesenheitAUB item)
        {
            base.ReadValues(item);

            TeilnahmeverlaufId = item.TeilnahmeverlaufID;
            Ausstellungsdatum = item.Datum;
            // Builds a new Zeitraum view model on every read, which replaces any earlier instance.
            Zeitraum = new ZeitraumTypeViewModel(item.Zeitraum);
            Aussteller = item.Aussteller;
            Bemerkungen = item.Bemerkungen;
            Eingereicht = item.Eingereicht;
            Erstbescheinigung = item.Erstbescheinigung;
            AubArt = item.Erstbescheinigung ? AubArten.Erstbescheinigung : AubArten.Folgebescheinigung;
            KindKrank = item.KindKrank;
            // Maps null to null, true to KindKrank and false to Arbeitnehmer, which is the inverse
            // of AubBezugChanged, so the KindKrank value survives the round trip.
            AubBezug = item.KindKrank == null ? null : (item.KindKrank == true ? AubKindKrankArten.KindKrank : AubKindKrankArten.Arbeitnehmer);
            KindName = item.KindName;
        }

        /// <summary>
        /// Assumes ReadValues has run, because Zeitraum must not be null for the call below.
        /// </summary>
        public override void WriteValues(AnwesenheitAUB item)
        {
            base.WriteValues(item);

            if (!Equals(TeilnahmeverlaufId, item.TeilnahmeverlaufID))
                item.TeilnahmeverlaufID = TeilnahmeverlaufId;

            if (!Equals(Ausstellungsdatum, item.Datum))
                item.Datum = Ausstellungsdatum;

            // Written without a difference check and delegated to the Zeitraum view model, which
            // writes into the entity's existing Zeitraum object.
            Zeitraum.WriteValues(item.Zeitraum);

            if (!Equals(Aussteller, item.Aussteller))
                item.Aussteller = Aussteller;
            if (!Equals(Bemerkungen, item.Bemerkungen))
                item.Bemerkungen = Bemerkungen;
            if (!Equals(Eingereicht, item.Eingereicht))
                item.Eingereicht = Eingereicht;
            if (!Equals(Erstbescheinigung, item.Erstbescheinigung))
                item.Erstbescheinigung = Erstbescheinigung;
            if (!Equals(KindKrank, item.KindKrank))
                item.KindKrank = KindKrank;
            if (!Equals(KindName, item.KindName))
                item.KindName = KindName;
        }
        #endregion


        #region Dialog Commands
        /// <summary>
        /// Only these two commands are offered for this entry type.
        /// </summary>
        public override IEnumerable<ContentUiCommand> GetDialogCommands()
        {
            return [
                HandlungsbedarfDialogCommand, 
                MarkierungenDialogCommand];
        }
        #endregion
    }
}
