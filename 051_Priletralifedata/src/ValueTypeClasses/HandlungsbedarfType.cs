/*
 * Holds one pending action item: Bezeichnung, a date, a status, and ZustaendigkeitArt and
 * ZustaendigkeitUser. Each of these raises a change notice only when its value actually changes.
 * Every such notice is followed by ValueChanged, so an owner can react to any edit through one
 * parameterless event.
 */
using System;
using System.Runtime.Serialization;
using Priletra.life.data;

// ReSharper disable once CheckNamespace
namespace Priletra.life.data.ValueTypeClasses
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class HandlungsbedarfType : CommonValueTypeBase
    {
        private string _bezeichnung;
        private DateTime? _datum;
        private int? _status;
        private int? _zustaendigkeitArt;
        private int? _zustaendigkeitUser;

        public HandlungsbedarfType()
        { }

        /// <summary>Raised after any of the values changed, for owners that track the item as a whole.</summary>
        [field: NonSerialized]
        public event Action ValueChanged;

        /// <summary>
        /// PropertyChanged handlers run first, then ValueChanged, once for each changed property; a
        /// setter that returns early raises neither.
        /// </summary>
        protected override void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.RaisePropertyChanged(propertyName);
            ValueChanged?.Invoke();
        }

        /// <summary>
        /// A null source is allowed because of the null-conditional reads and yields an item with
        /// every value null.
        /// </summary>
        public HandlungsbedarfType(HandlungsbedarfType Handlungsbedarf)
        {
            Bezeichnung = Handlungsbedarf?.Bezeichnung;
            Datum = Handlungsbedarf?.Datum;
            Status = Handlungsbedarf?.Status;
            ZustaendigkeitArt = Handlungsbedarf?.ZustaendigkeitArt;
            ZustaendigkeitUser = Handlungsbedarf?.ZustaendigkeitUser;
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
        public DateTime? Datum
        {
            get => _datum;
            set
            {
                // Nullable.Equals counts two nulls or two equal dates as no change.
                if (Nullable.Equals(value, _datum)) return;
                _datum = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int? Status
        {
            get => _status;
            set
            {
                // Lifted == on int?, so null to null is no change, while null to 0 is one.
                if (value == _status)
                {
                    return;
                }

                _status = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int? ZustaendigkeitArt
        {
            get => _zustaendigkeitArt;
            set
            {
                if (value == _zustaendigkeitArt)
                {
                    return;
                }

                _zustaendigkeitArt = value;
                RaisePropertyChanged();
            }
        }

        [DataMember]
        public int? ZustaendigkeitUser
        {
            get => _zustaendigkeitUser;
            set
            {
                if (value == _zustaendigkeitUser)
                {
                    return;
                }

                _zustaendigkeitUser = value;
                RaisePropertyChanged();
            }
        }
    }
}
