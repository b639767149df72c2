/*
 * Holds Bezeichnung, LosNr, LosLfdNr, VergabeNr, an optional CoSachID and a Massnahmenummer of
 * type MRF. Each of these raises a change notice only when its value changes. The copy constructor
 * takes an extra Tv text, which it passes on when building the copy's MRF.
 */
using System;
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class MassnahmeTyp : CommonValueTypeBase
    {


        private string _bezeichnung;
        private Guid? _coSachID;
        private int? _losLfdNr;
        private int? _losNr;
        private MRF _massnahmenummer;
        private string _vergabeNr;

        public MassnahmeTyp()
        { }
        /// <summary>
        /// Plain values are copied as they are. Massnahmenummer becomes a new MRF made from the
        /// source's number and Tv rather than the same object. Item must not be null.
        /// </summary>
        public MassnahmeTyp(MassnahmeTyp Item, string Tv)
        {
            Bezeichnung = Item.Bezeichnung;
            CoSachID = Item.CoSachID;
            LosLfdNr = Item.LosLfdNr;
            LosNr = Item.LosNr;
            Massnahmenummer = new MRF(Item.Massnahmenummer, Tv);
            VergabeNr = Item.VergabeNr;
        }



        [DataMember]
        public string Bezeichnung
        {
            get => _bezeichnung;
            set
            {
                if (value == _bezeichnung)
                {
                    return;
                }

                _bezeichnung = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public Guid? CoSachID
        {
            get => _coSachID;
            set
            {
                // Nullable.Equals treats two null IDs as equal and otherwise compares the Guid
                // values.
                if (Nullable.Equals(value, _coSachID))
                {
                    return;
                }

                _coSachID = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int? LosLfdNr
        {
            get => _losLfdNr;
            set
            {
                // Lifted == on int? makes null and 0 differ, so clearing a 0 raises a notice.
                if (value == _losLfdNr)
                {
                    return;
                }

                _losLfdNr = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int? LosNr
        {
            get => _losNr;
            set
            {
                if (value == _losNr)
                {
                    return;
                }

                _losNr = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public MRF Massnahmenummer
        {
            get => _massnahmenummer;
            set
            {
                // Static object.Equals handles a null on either side before MRF's own Equals
                // decides, so assigning an equal number raises no notice.
                if (Equals(value, _massnahmenummer))
                {
                    return;
                }

                _massnahmenummer = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string VergabeNr
        {
            get => _vergabeNr;
            set
            {
                if (value == _vergabeNr)
                {
                    return;
                }

                _vergabeNr = value;
                RaisePropertyChanged();
            }
        }
    }
}
