/*
 * Presents the Betriebe record linked to a contact. Scalar company flags and values map one to
 * one. The two stored occupational-field IDs become Berufsfeld objects taken from the shared
 * Enumerations.Listings.Berufsfelder list and are turned back into IDs on write. The constructor
 * also exposes that list as the Berufsfelder choice source, and ReadValues and WriteValues each
 * end by resetting change tracking, so after a load or a save the model counts as unchanged.
 */
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    public class BetriebViewModel : SingleDbDataItemViewModel<Betriebe>
    {
        public BetriebViewModel(Betriebe item) : base(item)
        {
            // Inside this class the bare name Berufsfelder means the property, so the shared list
            // is reached by its full path here and in ReadValues; the reset afterwards keeps this
            // assignment from counting as an edit.
            Berufsfelder = Enumerations.Listings.Berufsfelder;
            ResetChangeTracker();
        }

        public override bool SupportsTechDaten => false;

        #region Properties

        public double? RankingWert { get => GetValue<double?>(); set => SetValue(value); }

        public string Wz2008Code { get => GetValue<string>(); set => SetValue(value); }

        public Berufsfeld BerufsfeldPrimär { get => GetValue<Berufsfeld>(); set => SetValue(value); }

        public Berufsfeld BerufsfeldSekundär { get => GetValue<Berufsfeld>(); set => SetValue(value); }

        public bool? IstPraktikumsbetrieb { get => GetValue<bool?>(); set => SetValue(value); }

        public bool? IstAusbildungsbetrieb { get => GetValue<bool?>(); set => SetValue(value); }

        public int? ZuständigerMitarbeiter { get => GetValue<int?>(); set => SetValue(value); }

        public IEnumerable<Berufsfeld> Berufsfelder { get => GetValue<IEnumerable<Berufsfeld>>(); set => SetValue(value); }

        public bool? NurKontaktZuständigerMa { get => GetValue<bool?>(); set => SetValue(value); }

        #endregion Properties

        #region Methods

        public override void ReadValues(Betriebe item)
        {
            RankingWert = item.RankingWert;
            Wz2008Code = item.Wz2008Code;
            // A stored ID with no matching entry, or a null ID, reads as null; WriteValues then
            // compares the stored ID against null, so such an unmatched ID is replaced by null on
            // the next write.
            BerufsfeldPrimär = Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == (item.BerufsfeldPrimaer));
            BerufsfeldSekundär = Enumerations.Listings.Berufsfelder.FirstOrDefault(x => x.ID == (item.BerufsfeldSekundaer));
            IstPraktikumsbetrieb = item.IstPraktikumsbetrieb;
            IstAusbildungsbetrieb = item.IstAusbildungsbetrieb;
            ZuständigerMitarbeiter = item.ZustaendigerMitarbeiter;
            NurKontaktZuständigerMa = item.KontaktNurZustaendigerMitarbeiter;
            ResetChangeTracker();
        }

        public override void WriteValues(Betriebe item)
        {
            if (!Equals(item.RankingWert, RankingWert))
            {
                item.RankingWert = RankingWert;
            }

            if (!Equals(item.Wz2008Code, Wz2008Code))
            {
                item.Wz2008Code = Wz2008Code;
            }

            // BerufsfeldPrimär?.ID maps an empty selection to null, so clearing the choice clears
            // the stored ID; Equals boxes both sides, so equal IDs cause no assignment.
            if (!Equals(item.BerufsfeldPrimaer, BerufsfeldPrimär?.ID))
            {
                item.BerufsfeldPrimaer = BerufsfeldPrimär?.ID;
            }

            if (!Equals(item.BerufsfeldSekundaer, BerufsfeldSekundär?.ID))
            {
                item.BerufsfeldSekundaer = BerufsfeldSekundär?.ID;
            }

            if (!Equals(item.IstPraktikumsbetrieb, IstPraktikumsbetrieb))
            {
                item.IstPraktikumsbetrieb = IstPraktikumsbetrieb;
            }

            if (!Equals(item.IstAusbildungsbetrieb, IstAusbildungsbetrieb))
            {
                item.IstAusbildungsbetrieb = IstAusbildungsbetrieb;
            }

            if (!Equals(item.ZustaendigerMitarbeiter, ZuständigerMitarbeiter))
            {
                item.ZustaendigerMitarbeiter = ZuständigerMitarbeiter;
            }

            if (!Equals(item.KontaktNurZustaendigerMitarbeiter, NurKontaktZuständigerMa))
            {
                item.KontaktNurZustaendigerMitarbeiter = NurKontaktZuständigerMa;
            }

            ResetChangeTracker();
        }

        #endregion Methods
    }
}
