/*
 * Holds a teaching time as a UE count, a base UE value, a flag saying whether factors are applied,
 * and a ZeitraumType span. Each property raises a change notification through RaisePropertyChanged
 * only when it is set to a different value.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    [DataContract(IsReference = true), Serializable]
    public class UnterrichtszeitType : CommonValueTypeBase
    {
        #region --- Variablen ---
        private Nullable<bool> _istBerechnet;
        private Nullable<Double> _ue;
        private Nullable<Double> _ueBasis;
        private ZeitraumType _zeitraum;
        #endregion --- Variablen ---
        #region --- Konstruktoren ---
        public UnterrichtszeitType() :
            base() { }

        /// <summary>
        /// The source must not be null. The span is rebuilt through the ZeitraumType constructor
        /// rather than assigned, while the numeric values and the flag are assigned directly.
        /// </summary>
        public UnterrichtszeitType(UnterrichtszeitType item)
        {
            UeBasis = item.UeBasis;
            IstBerechnet = item.IstBerechnet;
            Zeitraum = new ZeitraumType(item.Zeitraum);
            UE = item.UE;
        }
        #endregion --- Konstruktoren ---

        #region --- Eigenschaften ---
        /// <summary>
        /// gibt an, ob angezeigte Unterrichtszeit berechnet ist (Faktoren berücksichtigt sind)
        /// </summary>
        [DataMember]
        public Nullable<bool> IstBerechnet
        {
            set
            {
                // Lifted bool? comparison: null equals only null, so changing null to false counts
                // as a change.
                if (value == _istBerechnet) return;
                _istBerechnet = value;
                // The notification passes the name as a string literal, so renaming the property
                // means updating this text as well.
                RaisePropertyChanged("IstBerechnet");
            }
            get { return _istBerechnet; }
        }
        /// <summary>
        /// Unterrichtszeit in Unterrichtseinheiten (UE)
        /// </summary>
        [DataMember]
        public Nullable<Double> UE
        {
            set
            {
                // Nullable.Equals compares the values when both are set and treats two nulls as
                // equal.
                if (Nullable.Equals(value, _ue)) return;
                _ue = value;
                RaisePropertyChanged("UE");
            }
            get { return _ue; }
        }
        /// <summary>
        /// Unterrichtszeit in berechneter Unterrichtseinheiten (UE als Basis für Berechnung von Personalzeiten)
        /// </summary>
        [DataMember]
        public Nullable<Double> UeBasis
        {
            set
            {
                if (Nullable.Equals(value, _ueBasis)) return;
                _ueBasis = value;
                RaisePropertyChanged("UeBasis");
            }
            get { return _ueBasis; }
        }
        /// <summary>
        /// Unterrichtszeit für vorgebenen Zeitraum
        /// </summary>
        [DataMember]
        public ZeitraumType Zeitraum
        {
            set
            {
                // object.Equals defers to ZeitraumType's Equals, so whether an equal but distinct
                // span is ignored depends on that type's Equals.
                if (Equals(value, _zeitraum)) return;
                _zeitraum = value;
                RaisePropertyChanged("Zeitraum");
            }
            get { return _zeitraum; }
        }
        #endregion --- Eigenschaften ---
    }
}
