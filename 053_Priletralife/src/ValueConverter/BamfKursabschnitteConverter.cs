/*
 * Builds the selectable BAMF course sections from four bound values: the edited record, its course
 * type (enum or int), the course start and a reference date. The sections that
 * ZugelasseneKursabschnitteAttribute allows for that type and date come back as a dictionary from
 * display name to enum value. The result is null when the input is unusable or no section is
 * allowed. As a side effect, Convert clears a stored section on Schuldaten or AuftraegeInGeDaten
 * when that section is not among the allowed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using seltania.controlsWPF.ValueConverter;
using Raldero.bamf.inge;
using Raldero.Infrastructure;
using Priletra.life.BO;
using Priletra.life.Content.Auftrag.InGe.ViewModels;
using Priletra.life.data.EntityClasses;


namespace Priletra.life.ValueConverter;
public class BamfKursabschnitteConverter: IMultiValueConverter
{
    private static BamfKursabschnitteConverter? _Instance;

    private BamfKursabschnitteConverter()
    { }

    public static BamfKursabschnitteConverter Instance => _Instance ??= new BamfKursabschnitteConverter();

    public object? Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Anything other than exactly four bound values gives null, so no list is offered.
        if (values.Length != 4)
        {
            return null;
        }

        // DependencyProperty.UnsetValue arrives while a source binding has not resolved; like
        // null, it ends with no list.
        if (values[1] == null || values[1] == DependencyProperty.UnsetValue)
        {
            return null;
        }
        if (values[1] is not (BamfKursarten or int))
        {
            return null;
        }
        // An int passes only if it names a defined BamfKursarten member, so an unknown number
        // yields null instead of an undefined enum value.
        if (values[1] is int tValue)
        {
            if (!Enum.IsDefined(typeof(BamfKursarten), tValue))
            {
                return null;
            }
        }
        var kursart = (BamfKursarten)(int)values[1]!;
        var kursbeginn = values[2] as DateTime?;
        // Without a reference date today (midnight) is used; Distinct prevents the duplicate-key
        // exception in Add below.
        var anzuzeigenQuery = ZugelasseneKursabschnitteAttribute.GetAttribute(values[3] as DateTime? ?? DateTime.Today, kursart).GetZugelasseneKursabschnitte(kursbeginn).Distinct();
        if (anzuzeigenQuery.Any())
        {
            var resultCollection = new Dictionary<string, object>();
            // Keys are display names and values the enum members, which is the pair later checked
            // with ContainsValue.
            anzuzeigenQuery.ForEach(x => resultCollection.Add(EnumToDisplayAttributeConverter.Instance.Convert(x).Name, x));
            var auswahl = default(BamfKursabschnitte);
            // Reads the record's current section; for any type other than the three handled here,
            // auswahl stays default, which counts as no selection.
            switch (values[0])
            {
                case Schuldaten schuldaten:
                    {
                        if (schuldaten.BamfKursabschnitt != null)
                        {
                            auswahl = (BamfKursabschnitte)(schuldaten.BamfKursabschnitt.Value);
                        }
                        break;
                    }
                case AuftraegeInGeDaten ingeDaten:
                    {
                        if (ingeDaten.Kursabschnitt != null)
                        {
                            auswahl = (BamfKursabschnitte)(ingeDaten.Kursabschnitt.Value);
                        }
                        break;
                    }
                case AuftragInGeDatenViewModel vmodel:
                    {
                        if (vmodel.Kursabschnitt != null)
                        {
                            auswahl = vmodel.Kursabschnitt.Value;
                        }
                        break;
                    }
            }
            // A stored value equal to default(BamfKursabschnitte) is treated like no selection and
            // is never cleared.
            if (auswahl != default(BamfKursabschnitte))
            {
                if (!resultCollection.ContainsValue(auswahl))
                {
                    // Only the two entity types are reset; an AuftragInGeDatenViewModel keeps its
                    // value even when it is missing from the list.
                    switch (values[0])
                    {
                        case Schuldaten schuldaten:
                            {
                                schuldaten.BamfKursabschnitt = null;
                                break;
                            }
                        case AuftraegeInGeDaten ingeDaten:
                            {
                                ingeDaten.Kursabschnitt = null;
                                break;
                            }
                    }
                }
            }
            return resultCollection;
        }

        return null;
    }

    /// <summary>
    /// Returns one Binding.DoNothing per target type, so no source is updated; a null targetTypes
    /// gives null.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) =>
        targetTypes?.Select(x => Binding.DoNothing as object).ToArray()!;
}
