/*
 * Holds contact channels: two phone, two mobile and two e-mail entries, fax, homepage and a
 * remarks text. Each of these raises a change notice only when its value changes. The == and !=
 * operators compare the channels by value, while Equals and GetHashCode keep reference identity,
 * so hashed collections treat equal-looking instances as different. ToString and the copy
 * constructor read the same eight channel properties.
 */
using System;
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class KommunikationType : CommonValueTypeBase
    {
        private string _bemerkungen;
        private string _eMail1;
        private string _eMail2;
        private string _homepage;
        private string _mobil1;
        private string _mobil2;
        private string _telefax;
        private string _telefon1;
        private string _telefon2;

        /// <summary>
        /// Same reference or both null is equal, and one null is not. Otherwise all eight channel
        /// strings must match ordinally. Bemerkungen is not compared, so two instances that differ
        /// only in remarks are ==.
        /// </summary>
        public static bool operator ==(KommunikationType Address1, KommunikationType Address2)
        {
            if (ReferenceEquals(Address1, Address2)) return true;
            if (ReferenceEquals(Address1, null) || ReferenceEquals(Address2, null)) return false;

            return
                (Address1.EMail1 == Address2.EMail1)
                && (Address1.EMail2 == Address2.EMail2)
                && (Address1.Homepage == Address2.Homepage)
                && (Address1.Mobil1 == Address2.Mobil1)
                && (Address1.Mobil2 == Address2.Mobil2)
                && (Address1.Telefax == Address2.Telefax)
                && (Address1.Telefon1 == Address2.Telefon1)
                && (Address1.Telefon2 == Address2.Telefon2);
        }

        public static bool operator !=(KommunikationType Address1, KommunikationType Address2)
        {
            return !(Address1 == Address2);
        }

        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public KommunikationType()
        { }


        /// <summary>
        /// Copies the eight channels but not Bemerkungen, which stays null in the copy; item must
        /// not be null.
        /// </summary>
        public KommunikationType(KommunikationType item)
        {
            EMail1 = item.EMail1;
            EMail2 = item.EMail2;
            Telefon1 = item.Telefon1;
            Telefon2 = item.Telefon2;
            Mobil1 = item.Mobil1;
            Mobil2 = item.Mobil2;
            Homepage = item.Homepage;
            Telefax = item.Telefax;
        }


        /// <summary>
        /// Empty entries still print their separators: with only Telefon1 "111" set, the result is
        /// "Tel: 111, ; Fax:; Mobil: , ; EMail: , ".
        /// </summary>
        public override string ToString()
        {
            return $"Tel: {Telefon1}, {Telefon2}; Fax:{Telefax}; Mobil: {Mobil1}, {Mobil2}; EMail: {EMail1}, {EMail2}";
        }

        /// <summary>
        /// Bemerkungen is stored and serialized like the channels but plays no part in ==, the copy
        /// or ToString.
        /// </summary>
        [DataMember]
        public string Bemerkungen
        {
            get => _bemerkungen;
            set
            {
                if (value == _bemerkungen) return;
                _bemerkungen = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string EMail1
        {
            get => _eMail1;
            set
            {
                // String == is ordinal and case-sensitive, so changing only the letter case of an
                // address counts as a change and raises a notice.
                if (value == _eMail1) return;
                _eMail1 = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string EMail2
        {
            get => _eMail2;
            set
            {
                if (value == _eMail2) return;
                _eMail2 = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Homepage
        {
            get => _homepage;
            set
            {
                if (value == _homepage) return;
                _homepage = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Mobil1
        {
            get => _mobil1;
            set
            {
                if (value == _mobil1) return;
                _mobil1 = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Mobil2
        {
            get => _mobil2;
            set
            {
                if (value == _mobil2) return;
                _mobil2 = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Telefax
        {
            get => _telefax;
            set
            {
                if (value == _telefax) return;
                _telefax = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Telefon1
        {
            get => _telefon1;
            set
            {
                if (value == _telefon1) return;
                _telefon1 = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Telefon2
        {
            get => _telefon2;
            set
            {
                if (value == _telefon2) return;
                _telefon2 = value;
                RaisePropertyChanged();
            }
        }
    }
}
