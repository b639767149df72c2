/*
 * Holds an optional decimal amount with a currency code, raising a change notice only when a value
 * really changes.
 */
using System;
using System.Runtime.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class AmountType : CommonValueTypeBase
    {
        private decimal? _amount;
        private string _currency;

        public AmountType()
        {
        }

        /// <summary>
        /// Defaults Currency to "EUR", whereas the parameterless constructor leaves it null.
        /// </summary>
        public AmountType(decimal? Amount)
        {
            this.Amount = Amount;
            Currency = "EUR";
        }

        public AmountType(decimal? Amount, string Currency)
        {
            this.Amount = Amount;
            this.Currency = Currency;
        }

        [DataMember]
        public decimal? Amount
        {
            get => _amount;
            set
            {
                if (value == _amount) return;
                _amount = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public string Currency
        {
            get => _currency;
            set
            {
                if (value == _currency) return;
                _currency = value;
                RaisePropertyChanged();
            }
        }

        public override string ToString()
        {
            // N2 follows the current culture, so 1234.5 prints as "1.234,50 EUR" under German
            // settings; a null amount prints as empty, giving " EUR".
            return $"{Amount:N2} {Currency}";
        }
    }
}
