/*
 * Groups a designation, an optional Guid that links to CO-Sach data, and a TRF carrier number.
 * Each property raises a change notification through the base class when it is set to a value that
 * object.Equals considers different. The copy constructor builds a new TRF from the source's
 * number instead of assigning it.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    [DataContract(IsReference = true), Serializable]
    public class TraegerTyp : CommonValueTypeBase
    {
        #region --- Variablen ---
        private BezeichnungTyp _bezeichnung;
        private Guid? _coSachID;
        private TRF _traegernummer;
        #endregion --- Variablen ---
        #region --- Konstruktoren ---
        public TraegerTyp() :
            base() { }

        /// <summary>
        /// The source must not be null. Traegernummer is passed through the TRF constructor rather
        /// than assigned directly.
        /// </summary>
        public TraegerTyp(TraegerTyp Item)
        {
            Bezeichnung = Item.Bezeichnung;
            CoSachID = Item.CoSachID;
            Traegernummer = new TRF(Item.Traegernummer);
        }
        #endregion --- Konstruktoren ---
        #region --- Eigenschaften ---
        /// <summary>
        /// Bezeichnung
        /// </summary>
        [DataMember]
        public BezeichnungTyp Bezeichnung
        {
            get => _bezeichnung; set
            {
                // object.Equals is true for two nulls and otherwise defers to the value's Equals.
                // Whether an equal but distinct instance counts as unchanged therefore depends on
                // that type's Equals.
                if (Equals(value, _bezeichnung)) return;
                _bezeichnung = value;
                RaisePropertyChanged(nameof(Bezeichnung));
            }
        }

        /// <summary>
        /// eindeutige ID (Guid) für Buchprojekt, zum Verbinden und Beeinflussen von Daten aus CO-Sach
        /// </summary>
        [DataMember]
        public Guid? CoSachID
        {
            get => _coSachID; set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares the Guids.
                if (Nullable.Equals(value, _coSachID)) return;
                _coSachID = value;
                RaisePropertyChanged(nameof(CoSachID));
            }
        }
        /// <summary>
        /// Trägernummer ist TRF-Allgemein (Top-Ressource-Facts)
        /// </summary>
        [DataMember]
        public TRF Traegernummer
        {
            get => _traegernummer; set
            {
                if (Equals(value, _traegernummer)) return;
                _traegernummer = value;
                RaisePropertyChanged(nameof(Traegernummer));
            }
        }
        #endregion --- Eigenschaften ---
    }
}
