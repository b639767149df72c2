/*
 * Holds one bank account's details as bindable values: identifiers, holder and institute, SEPA
 * mandate data and a validity period. Two read-only values are derived: FormattedIBAN from IBAN,
 * and DisplayNumber, which chooses between FormattedIBAN and Nummer by Kontoklasse. The IBAN,
 * Kontoklasse and Nummer setters raise extra change notices for these derived values. Each setter
 * returns early, without a notice, when the new value equals the stored one.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

using Raldero.Infrastructure.Extensions;
using Raldero.Types;
using Priletra.life.data;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class BankkontoType : CommonValueTypeBase
    {
        private int? _ausführungsmodalität;
        private string _bankleitzahl;
        private string _bemerkungen;
        private string _gläubigerID;
        private ZeitraumType _gültigkeit;
        private string _iban;
        private string _inhaber;
        private string _institut;
        /// <summary>
        /// Non-nullable, so a fresh account has class 0 until set; DisplayNumber compares it with
        /// the IBAN member of Bankkonto_Klasse.
        /// </summary>
        private int _kontoklasse;
        private int? _mandatsart;
        private string _nummer;
        private bool _sepaLastschriftmandat;
        private DateTime? _sepaLastschriftmandatDatum;
        private string _swift;

        public BankkontoType()
        { }

        /// <summary>
        /// Every value is assigned through the setters. Only Gültigkeit gets a new ZeitraumType
        /// built from the source's period, so the copy does not share that object with the source.
        /// Konto must not be null.
        /// </summary>
        public BankkontoType(BankkontoType Konto)
        {
            Ausführungsmodalität = Konto.Ausführungsmodalität;
            Bankleitzahl = Konto.Bankleitzahl;
            Bemerkungen = Konto.Bemerkungen;
            GläubigerID = Konto.GläubigerID;
            Gültigkeit = new ZeitraumType(Konto.Gültigkeit);
            IBAN = Konto.IBAN;
            Inhaber = Konto.Inhaber;
            Institut = Konto.Institut;
            Kontoklasse = Konto.Kontoklasse;
            Mandatsart = Konto.Mandatsart;
            Nummer = Konto.Nummer;
            SepaLastschriftmandat = Konto.SepaLastschriftmandat;
            SepaLastschriftmandatDatum = Konto.SepaLastschriftmandatDatum;
            SWIFT = Konto.SWIFT;
        }

        /// <summary>
        /// Null when IBAN is null because of the null-conditional call; the formatting itself comes
        /// from the ToFormattedIBAN extension.
        /// </summary>
        public string FormattedIBAN => IBAN?.ToFormattedIBAN();

        public string DisplayNumber
        {
            get
            {
                // The formatted IBAN is shown only when Kontoklasse is the IBAN class and an
                // IBAN exists; otherwise Nummer is shown, which may be null.
                if (Kontoklasse == (int)Bankkonto_Klasse.IBAN && !String.IsNullOrWhiteSpace(FormattedIBAN))
                {
                    return FormattedIBAN;
                }
                else
                {
                    return Nummer;
                }
            }
        }

        [DataMember]
        public int? Ausführungsmodalität
        {
            get => _ausführungsmodalität;
            set
            {
                // Lifted == on int? counts null and null as equal and null and any number as
                // different, so clearing an already empty value raises no notice.
                if (value == _ausführungsmodalität)
                {
                    return;
                }

                _ausführungsmodalität = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Bankleitzahl
        {
            get => _bankleitzahl;
            set
            {
                if (value == _bankleitzahl)
                {
                    return;
                }

                _bankleitzahl = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Bemerkungen
        {
            get => _bemerkungen;
            set
            {
                if (value == _bemerkungen)
                {
                    return;
                }

                _bemerkungen = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string GläubigerID
        {
            get => _gläubigerID;
            set
            {
                if (value == _gläubigerID)
                {
                    return;
                }

                _gläubigerID = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public ZeitraumType Gültigkeit
        {
            get => _gültigkeit;
            set
            {
                // Static object.Equals counts identical references or two nulls as equal and a
                // null on one side as different. Otherwise ZeitraumType's own Equals decides
                // whether a notice is raised.
                if (Equals(value, _gültigkeit))
                {
                    return;
                }

                _gültigkeit = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string IBAN
        {
            get => _iban;
            set
            {
                // String == compares content ordinally and case-sensitively, so re-entering an
                // IBAN in other letter case counts as a change and raises both notices.
                if (value == _iban)
                {
                    return;
                }

                _iban = value;
                RaisePropertyChanged();
                // FormattedIBAN is computed from IBAN, so listeners of the formatted text refresh
                // on each IBAN change.
                RaisePropertyChanged(nameof(FormattedIBAN));
            }
        }

        [DataMember]
        public string Inhaber
        {
            get => _inhaber;
            set
            {
                if (value == _inhaber)
                {
                    return;
                }

                _inhaber = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Institut
        {
            get => _institut;
            set
            {
                if (value == _institut)
                {
                    return;
                }

                _institut = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int Kontoklasse
        {
            get => _kontoklasse;
            set
            {
                if (value == _kontoklasse)
                {
                    return;
                }

                _kontoklasse = value;
                RaisePropertyChanged();
                // DisplayNumber depends on the class, so it is announced alongside it.
                RaisePropertyChanged(nameof(DisplayNumber));
            }
        }

        [DataMember]
        public int? Mandatsart
        {
            get => _mandatsart;
            set
            {
                if (value == _mandatsart)
                {
                    return;
                }

                _mandatsart = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Nummer
        {
            get => _nummer;
            set
            {
                if (value == _nummer)
                {
                    return;
                }

                _nummer = value;
                RaisePropertyChanged();
                // Nummer is what DisplayNumber shows outside the IBAN case, hence the second
                // notice.
                RaisePropertyChanged(nameof(DisplayNumber));
            }
        }

        [DataMember]
        public bool SepaLastschriftmandat
        {
            get => _sepaLastschriftmandat;
            set
            {
                if (value == _sepaLastschriftmandat)
                {
                    return;
                }

                _sepaLastschriftmandat = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public DateTime? SepaLastschriftmandatDatum
        {
            get => _sepaLastschriftmandatDatum;
            set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares the dates, so
                // assigning null twice raises no notice.
                if (Nullable.Equals(value, _sepaLastschriftmandatDatum))
                {
                    return;
                }

                _sepaLastschriftmandatDatum = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string SWIFT
        {
            get => _swift;
            set
            {
                if (value == _swift)
                {
                    return;
                }

                _swift = value;
                RaisePropertyChanged();
            }
        }
    }
}
