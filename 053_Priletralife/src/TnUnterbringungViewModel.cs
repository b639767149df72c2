/*
 * Presents the accommodation fields of a TeilnehmerInfos entity to bindings through a view model.
 * The nested converter wraps an entity in a new TnUnterbringungViewModel on each Convert and
 * unwraps it on ConvertBack; it is shared through the static Converter property. Every property
 * reads and writes straight through to the wrapped entity, so the entity holds all values and the
 * view model calls Changed after each write.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Ql.UI;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life
{
    public class TnUnterbringungViewModel : ViewModelBase
    {
        /// <summary>
        /// A settable static instance, so XAML can reference one converter for all bindings. Each
        /// conversion still creates a separate view model.
        /// </summary>
        public static IValueConverter Converter { get; set; } = new Personeninfo2TnUnterbringungViewModelConverter();
        class Personeninfo2TnUnterbringungViewModelConverter : IValueConverter
        {
            #region IValueConverter Members

            /// <summary>
            /// Any value that is not a TeilnehmerInfos, including null, yields null instead of a
            /// view model.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                if (value is not null && value is TeilnehmerInfos)
                {
                    return new TnUnterbringungViewModel() { TeilnehmerInfos = (TeilnehmerInfos)value };
                }
                return null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // A null value casts to null and returns null. Any type other than the view model
                // throws InvalidCastException.
                var vm = (TnUnterbringungViewModel)value;
                return vm?.TeilnehmerInfos;
            }

            #endregion
        }

        /// <summary>
        /// Like all properties here, the getter returns null while no entity is wrapped. The setter
        /// needs an entity, because it writes to it without a null check and would throw
        /// NullReferenceException.
        /// </summary>
        public int? Unterbringungsform
        {
            get => TeilnehmerInfos?.Unterbringungsform;
            set
            {
                TeilnehmerInfos.Unterbringungsform = value;
                Changed(() => Unterbringungsform);
            }
        }

        public int? UnterbringungEinrichtungID
        {
            get => TeilnehmerInfos?.UnterbringungEinrichtungID;
            set
            {
                TeilnehmerInfos.UnterbringungEinrichtungID = value;
                Changed(() => UnterbringungEinrichtungID);
            }
        }

        public ZeitraumType UnterbringungZeitraum
        {
            get => TeilnehmerInfos?.UnterbringungZeitraum;
            set
            {
                TeilnehmerInfos.UnterbringungZeitraum = value;
                Changed(() => UnterbringungZeitraum);
            }
        }

        public string UnterbringungHaus
        {
            get => TeilnehmerInfos?.UnterbringungHaus;
            set
            {
                TeilnehmerInfos.UnterbringungHaus = value;
                Changed(() => UnterbringungHaus);
            }
        }

        public string UnterbringungEinheit
        {
            get => TeilnehmerInfos?.UnterbringungEinheit;
            set
            {
                TeilnehmerInfos.UnterbringungEinheit = value;
                Changed(() => UnterbringungEinheit);
            }
        }

        public string UnterbringungZimmer
        {
            get => TeilnehmerInfos?.UnterbringungZimmer;
            set
            {
                TeilnehmerInfos.UnterbringungZimmer = value;
                Changed(() => UnterbringungZimmer);
            }
        }

        public string UnterbringungGruppenleiter
        {
            get => TeilnehmerInfos?.UnterbringungGruppenleiter;
            set
            {
                TeilnehmerInfos.UnterbringungGruppenleiter = value;
                Changed(() => UnterbringungGruppenleiter);
            }
        }

        public bool? LernortWohnen
        {
            get => TeilnehmerInfos?.LernortWohnen;
            set
            {
                TeilnehmerInfos.LernortWohnen = value;
                Changed(() => LernortWohnen);
            }
        }

        /// <summary>
        /// Set only through the converter's object initializer. It is the single backing store for
        /// every property above.
        /// </summary>
        private TeilnehmerInfos TeilnehmerInfos;
        protected override bool ChangeTrackingEnabled => false;
    }
}
