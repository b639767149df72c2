/*
 * Builds the selectable BAMF course types from three bound values whose third must be a reference
 * date. Every BamfKursarten member whose ZugelasseneKursbeginnAttribute period contains that date
 * is returned as a dictionary from display name to enum value. If the record in the first value
 * holds a type outside that set, the type is added with a marker suffix instead of being cleared.
 * ConvertBack returns an array of two nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.Native;
using seltania.controlsWPF.ValueConverter;
using Raldero.bamf.inge;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
    public class BamfKursartenConverter : System.Windows.Data.IMultiValueConverter
    {
        private static BamfKursartenConverter? _Instance;

        private BamfKursartenConverter()
        { }

        public static BamfKursartenConverter Instance => _Instance ??= new BamfKursartenConverter();

        public object? Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When the client database settings enable the BAMF test environment, the
            // FromDateTest/ToDateTest bounds replace FromDate/ToDate.
            var Test = App.ClientDbSettings.EnableBamfTestEnvironment;
            // Binding parameter true drops the lower bound, so types whose start date lies after
            // the reference date are kept as well.
            var showFutureItems = parameter is true;

            if (values == null || values.Length != 3 || !(values[2] is DateTime))
            {
                return null;
            }

            _ = values[1] as DateTime?;
            var ReferenceDate = (DateTime)values[2];

            var anzuzeigenQuery = Enum.GetValues<BamfKursarten>().Where(x =>
            {
                var attribute = x.GetAttribute<ZugelasseneKursbeginnAttribute>();
                // A missing bound or a missing attribute widens the period to DateTime.MinValue or
                // DateTime.MaxValue, leaving it open on that side.
                return new ZeitraumType((showFutureItems ? DateTime.MinValue : (Test ? attribute?.FromDateTest : attribute?.FromDate)) ?? DateTime.MinValue,
                        (Test ? attribute?.ToDateTest : attribute?.ToDate) ?? DateTime.MaxValue)
                    .Contains(ReferenceDate, null, false, false);
            }).ToArray();

            var resultCollection = new Dictionary<string, object>();
            anzuzeigenQuery.ForEach(x => resultCollection.Add(EnumToDisplayAttributeConverter.Instance.Convert(x).Name, x));

            var kursart = default(BamfKursarten);
            switch (values[0])
            {
                case Schuldaten schuldaten:
                    {
                        if (schuldaten.BamfKursart != null)
                        {
                            kursart = (BamfKursarten)(schuldaten.BamfKursart.Value);
                        }

                        break;
                    }
                case AuftraegeInGeDaten ingeDaten:
                    {
                        if (ingeDaten.Kursart != null)
                        {
                            kursart = (BamfKursarten)ingeDaten.Kursart!;
                        }

                        break;
                    }
            }

            // default(BamfKursarten) stands for no selection, so a stored default value is never
            // appended.
            if (kursart != default(BamfKursarten))
            {
                if (!resultCollection.ContainsValue(kursart))
                {
                    // Keeps an outdated stored type visible and selectable, shown as its display
                    // name followed by " (nach Referenzdatum unzulässig)".
                    resultCollection.Add(EnumToDisplayAttributeConverter.Instance.Convert(kursart).Name + " (nach Referenzdatum unzulässig)", kursart);
                }
            }

            return resultCollection;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return new object[2];
        }
    }
}
