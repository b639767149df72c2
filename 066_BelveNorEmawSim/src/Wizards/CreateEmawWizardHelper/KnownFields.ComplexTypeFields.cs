/*
 * Turns one XSD complex type found at a document path into a flat array of XmlElementInfo column
 * descriptors for the emaw creation wizard. Some complex types (date, time, reference numbers,
 * amounts, weekday sets) become one or seven columns directly. For these, a FieldInfo from the
 * shared info dictionary wins over built-in defaults. Other types are handled generically: a "Typ"
 * selector picks the subtype, and each child element then gets Hat/Anzahl selectors and a
 * recursive GetFields call. The method writes address and profession defaults into info. Through
 * ref parameters it records the first large repeating element as a table (ChildFields,
 * ChildCountField).
 */
using System.Collections.Generic;
using Raldero.emaw.dyn.xsdSchema.Types;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xmlDocument;
using System.Linq;
using System.Threading;
using System;
using Raldero.emaw.dyn;
using System.Text.Json;
using System.Text.Json.Serialization;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        /// <summary>
        /// Returns null whenever cancellation is seen at a checkpoint, so callers must treat null
        /// as "cancelled" and not as "no fields". The selector parameter is the innermost
        /// Hat/Anzahl/Typ selector that governs this subtree; new selectors created here take it as
        /// their parent, which builds a chain. The ChildFields and ChildCountField references are
        /// shared across the whole recursion, so whatever one branch writes is seen by every later
        /// sibling.
        /// </summary>
        private static IEnumerable<XmlElementInfo> GetFieldsFromComplexType(XsdSchema schema, ComplexType type, Dictionary<string, FieldInfo> info, ref IEnumerable<XmlElementInfo> ChildFields, ref SelectiveXmlElementInfo ChildCountField, XmlElement Bezug, string path, string infoPath, SelectiveXmlElementInfo selector, CancellationToken cancellationToken)
        {
            // Takes the last path segment, e.g. "emaw/abschnitt/x/beginnDatum" gives
            // "beginnDatum"; it becomes the column name and decides date and time getters further
            // down.
            var pathLast = path.Split('/').Last();

            // Capitalises only the first character, so "beginnDatum" becomes "BeginnDatum". The
            // path must not end with '/', because an empty last segment makes Substring(0, 1)
            // throw.
            var pathLastUpper = pathLast.Substring(0, 1).ToUpper() + pathLast.Substring(1);

            // First cancellation checkpoint; it runs before any lookup or mutation of info, so a
            // cancelled call leaves the dictionary untouched.
            if (cancellationToken.IsCancellationRequested) return null;

            // Under the ereignisalt branch of a KorrekturTyp none of the direct mappings below
            // apply. Such types always fall through to the generic Typ and element handling, where
            // their selectors are hidden.
            if (!path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisalt/Typ"))
            {
                // The ereignisneu branch gets defaults that are always shown
                // (FieldDisplay.ShowField) and read flat properties such as
                // ereignis_Eintritt_Datum, unlike the section-based getters in the else branch.
                if (path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisneu/Typ"))
                {
                    // A configured FieldInfo for this path, or null; every mapping below uses it
                    // through ?? and otherwise builds its own default FieldInfo.
                    var info1 = GetInfo(info, infoPath, path);

                    // A date type maps to a single Date column. When info1 sets
                    // IgnoreLastSelector, the column is attached to the selector's parent, so the
                    // innermost Hat/Anzahl does not control it. The last argument is true only for
                    // a generic value type: typeof(bool?) (Nullable<bool>) gives true,
                    // typeof(bool) or no info gives false.
                    if (type.Name == "{http://ba.emaw.types}DatumTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ereignis_Eintritt_Datum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                // Without overrides the limits span the full int range,
                                // int.MinValue to int.MaxValue, so the column itself places no
                                // bound on the value.
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // Time values are plain String columns checked by a pattern: hours 0–23,
                    // optionally single digit, minutes 00–60, or exactly 24:00. "7:05" and "24:00"
                    // match, "24:30" does not.
                    if (type.Name == "{http://ba.emaw.types}UhrzeitTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ereignis_Eintritt_Uhrzeit, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                // Unlike the other types, the time mask falls back to the same
                                // pattern when no OverwriteMask is set, so a time column always
                                // has a mask.
                                Mask = info1?.OverwriteMask ?? "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)",
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // Birth dates use a Date column like DatumTyp, but Mask is taken only from
                    // OverwriteMask and stays null without an override.
                    if (type.Name == "{http://ba.emaw.types}GeburtsDatumTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path,  null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Person_Geburt_Datum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                Mask = info1?.OverwriteMask,
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // The default mask takes three digits, a slash, one to six digits, a slash and
                    // one digit, e.g. "123/4567/8". The getter turns the Traegernummer into a
                    // string.
                    if (type.Name == "{http://ba.emaw.types}TraegerreferenzTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]{3}/[0-9]{1,6}/[0-9]", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.BezugMassnahme.Träger.Traegernummer.ToString(), null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                Mask = info1?.OverwriteMask,
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // Adds a two-digit group to the Traegerreferenz form, e.g. "123/4567/01/8".
                    // The default getter formats Massnahmenummer with MrfFormat.CompleteWithDash.
                    if (type.Name == "{http://ba.emaw.types}MassnahmereferenzTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]{3}/[0-9]{1,6}/[0-9]{2}/[0-9]", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.BezugMassnahme.Massnahme.Massnahmenummer.ToString(Priletra.life.data.ValueTypeClasses.MrfFormat.CompleteWithDash), null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                Mask = info1?.OverwriteMask,
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // Amount columns are Double with a comma decimal and exactly two decimals,
                    // e.g. "12,50"; "12,5" and "12.50" do not match.
                    if (type.Name == "{http://ba.emaw.types}VorkommaNachkommaTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Double, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]+\\,[0-9]{2}", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Geldbetrag, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                Mask = info1?.OverwriteMask,
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // Double025 columns allow only quarter steps after the comma: "3,75" matches,
                    // "3,10" does not. The getter is the same Geldbetrag as for plain amounts.
                    if (type.Name == "{http://ba.emaw.types}VorkommaNachkomma025SchritteTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Double025, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]+\\,(00|25|50|75)", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Geldbetrag, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {
                                Mask = info1?.OverwriteMask,
                                Max = info1?.OverwriteMax ?? int.MaxValue,
                                Min = info1?.OverwriteMin ?? int.MinValue,
                                IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,
                            }
                        };
                    }

                    // The weekday set expands into seven separate Bool columns, one per child
                    // element. Each child is looked up on its own, so any single day can be
                    // configured without affecting the others.
                    if (type.Name == "{http://ba.emaw.types}ArbeitstageTyp")
                    {
                        var montags = GetInfo(info, infoPath + "/montags", path + "/montags");
                        var dienstags = GetInfo(info, infoPath + "/dienstags", path + "/dienstags");
                        var mittwochs = GetInfo(info, infoPath + "/mittwochs", path + "/mittwochs");
                        var donnerstags = GetInfo(info, infoPath + "/donnerstags", path + "/donnerstags");
                        var freitags = GetInfo(info, infoPath + "/freitags", path + "/freitags");
                        var samstags = GetInfo(info, infoPath + "/samstags", path + "/samstags");
                        var sonntags = GetInfo(info, infoPath + "/sonntags", path + "/sonntags");

                        // Each day column takes Mask, Max and Min from its own entry, but
                        // IgnoreSelectedOnSet from info1, the entry for the whole weekday path.
                        // The short names "Mo" to "So" are the column captions.
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Bool, "Mo", path + "/montags", montags ?? new FieldInfo(path + "/montags", "Mo", "Montag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Montag, null, null, false), montags != null && montags.IgnoreLastSelector ? selector?.Selector : selector, (montags?.Type?.IsValueType ?? false) && montags.Type.IsGenericType && montags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = montags?.OverwriteMask, Max = montags?.OverwriteMax ?? int.MaxValue, Min = montags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Di", path + "/dienstags", dienstags ?? new FieldInfo(path + "/dienstags", "Di", "Dienstag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Dienstag, null, null, false), dienstags != null && dienstags.IgnoreLastSelector ? selector?.Selector : selector, (dienstags?.Type?.IsValueType ?? false) && dienstags.Type.IsGenericType && dienstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = dienstags?.OverwriteMask, Max = dienstags?.OverwriteMax ?? int.MaxValue, Min = dienstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Mi", path + "/mittwochs", mittwochs ?? new FieldInfo(path + "/mittwochs", "Mi", "Mittwoch", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Mittwoch, null, null, false), mittwochs != null && mittwochs.IgnoreLastSelector ? selector?.Selector : selector, (mittwochs?.Type?.IsValueType ?? false) && mittwochs.Type.IsGenericType && mittwochs.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = mittwochs?.OverwriteMask, Max = mittwochs?.OverwriteMax ?? int.MaxValue, Min = mittwochs?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Do", path + "/donnerstags", donnerstags ?? new FieldInfo(path + "/donnerstags", "Do", "Donnerstag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Donnerstag, null, null, false), donnerstags != null && donnerstags.IgnoreLastSelector ? selector?.Selector : selector, (donnerstags?.Type?.IsValueType ?? false) && donnerstags.Type.IsGenericType && donnerstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = donnerstags?.OverwriteMask, Max = donnerstags?.OverwriteMax ?? int.MaxValue, Min = donnerstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Fr", path + "/freitags", freitags ?? new FieldInfo(path + "/freitags", "Fr", "Freitag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Freitag, null, null, false), freitags != null && freitags.IgnoreLastSelector ? selector?.Selector : selector, (freitags?.Type?.IsValueType ?? false) && freitags.Type.IsGenericType && freitags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = freitags?.OverwriteMask, Max = freitags?.OverwriteMax ?? int.MaxValue, Min = freitags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Sa", path + "/samstags", samstags ?? new FieldInfo(path + "/samstags", "Sa", "Samstag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Samstag, null, null, false), samstags != null && samstags.IgnoreLastSelector ? selector?.Selector : selector, (samstags?.Type?.IsValueType ?? false) && samstags.Type.IsGenericType && samstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = samstags?.OverwriteMask, Max = samstags?.OverwriteMax ?? int.MaxValue, Min = samstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "So", path + "/sonntags", sonntags ?? new FieldInfo(path + "/sonntags", "So", "Sonntag", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.ArbeitstageAn.Sonntag, null, null, false), sonntags != null && sonntags.IgnoreLastSelector ? selector?.Selector : selector, (sonntags?.Type?.IsValueType ?? false) && sonntags.Type.IsGenericType && sonntags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = sonntags?.OverwriteMask, Max = sonntags?.OverwriteMax ?? int.MaxValue, Min = sonntags?.OverwriteMin ?? int.MinValue },
                        };
                    }
                }
                else
                {
                    // Reached for every path that is in neither correction branch. Defaults here
                    // depend on whether the path lies inside an ereignis section.
                    var info1 = GetInfo(info, infoPath, path);

                    // True only when nothing is configured and the fourth segment is "ereignis".
                    // For "emaw/a/b/ereignis/beginn", Skip(3) yields "ereignis", so the defaults
                    // become ShowField | ReadOnly instead of FieldDisplay.Default.
                    var ereignisAbschnitt = info1 == null && path.Split('/').Skip(3).FirstOrDefault() == "ereignis";

                    if (type.Name == "{http://ba.emaw.types}DatumTyp")
                    {
                        // The getter is chosen by case-insensitive substring: "eintritt" is tested
                        // first, then "austritt", and anything else reads EreignisBeginn. A name
                        // containing both words therefore takes the Eintritt date.
                        if (pathLastUpper.ToLower().Contains("eintritt"))
                        {
                            return new XmlElementInfo[]
                            {
                                new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.EreignisEintritt?.Datum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                                {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                            };
                        }
                        else if (pathLastUpper.ToLower().Contains("austritt"))
                        {
                            return new XmlElementInfo[]
                            {
                                new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.EreignisAustritt?.Datum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                                {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                            };
                        }
                        else
                        {
                            return new XmlElementInfo[]
                            {
                                new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.EreignisBeginn?.Datum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                                {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                            };
                        }
                    }

                    // Must come before the general UhrzeitTyp test below; otherwise every time
                    // column would match there first, and names containing "bis" would never read
                    // EreignisEintritt.Uhrzeit.
                    if (type.Name == "{http://ba.emaw.types}UhrzeitTyp" && pathLastUpper.ToLower().Contains("bis"))
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.EreignisEintritt?.Uhrzeit, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask ?? "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)", Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // All remaining time columns read EreignisBeginn.Uhrzeit; the ?. makes the
                    // value null when no Beginn is present.
                    if (type.Name == "{http://ba.emaw.types}UhrzeitTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.EreignisBeginn?.Uhrzeit, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask ?? "(([0-1]?[0-9]|2[0-3]):([0-5][0-9]|60)|24:00)", Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // The null-conditional chain yields null when BezogenePerson or Geburtsdata is
                    // missing, rather than throwing.
                    if (type.Name == "{http://ba.emaw.types}GeburtsDatumTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Date, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.BezogenePerson?.Geburtsdata?.Geburtsdatum, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // Inside an ereignis section the getter prefers BezugErg's Traegernummer. When
                    // BezugErg is null, the ?. gives null and ?? falls back to BezugMassnahme.
                    // Outside a section only BezugMassnahme is read.
                    if (type.Name == "{http://ba.emaw.types}TraegerreferenzTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]{3}/[0-9]{1,6}/[0-9]", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignisAbschnitt ? (ereignis => ereignis.BezugErg?.Träger.Traegernummer.ToString() ?? ereignis.BezugMassnahme.Träger.Traegernummer.ToString()) : (ereignis => ereignis.BezugMassnahme.Träger.Traegernummer.ToString()), null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // Same reference format and getter as the ereignisneu case; only the display
                    // default differs.
                    if (type.Name == "{http://ba.emaw.types}MassnahmereferenzTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.String, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]{3}/[0-9]{1,6}/[0-9]{2}/[0-9]", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.BezugMassnahme.Massnahme.Massnahmenummer.ToString(Priletra.life.data.ValueTypeClasses.MrfFormat.CompleteWithDash), null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // Same as the ereignisneu amount mapping except for the section-dependent
                    // display default.
                    if (type.Name == "{http://ba.emaw.types}VorkommaNachkommaTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Double, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]+\\,[0-9]{2}", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.Geldbetrag, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    if (type.Name == "{http://ba.emaw.types}VorkommaNachkomma025SchritteTyp")
                    {
                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Double025, pathLastUpper, path, info1 ?? new FieldInfo(path, pathLastUpper, path, "[0-9]+\\,(00|25|50|75)", null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.Geldbetrag, null, null, false), info1 != null && info1.IgnoreLastSelector ? selector?.Selector : selector, (info1?.Type?.IsValueType ?? false) && info1.Type.IsGenericType && info1.Type != typeof(string))
                            {Mask = info1?.OverwriteMask, Max = info1?.OverwriteMax ?? int.MaxValue, Min = info1?.OverwriteMin ?? int.MinValue, IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false },
                        };
                    }

                    // Same seven-column expansion as the ereignisneu branch. Every default day
                    // column inherits the ereignisAbschnitt display choice.
                    if (type.Name == "{http://ba.emaw.types}ArbeitstageTyp")
                    {
                        var montags = GetInfo(info, infoPath + "/montags", path + "/montags");
                        var dienstags = GetInfo(info, infoPath + "/dienstags", path + "/dienstags");
                        var mittwochs = GetInfo(info, infoPath + "/mittwochs", path + "/mittwochs");
                        var donnerstags = GetInfo(info, infoPath + "/donnerstags", path + "/donnerstags");
                        var freitags = GetInfo(info, infoPath + "/freitags", path + "/freitags");
                        var samstags = GetInfo(info, infoPath + "/samstags", path + "/samstags");
                        var sonntags = GetInfo(info, infoPath + "/sonntags", path + "/sonntags");

                        return new XmlElementInfo[]
                        {
                            new XmlElementInfo(ColumnType.Bool, "Mo", path + "/montags", montags ?? new FieldInfo(path + "/montags", "Mo", "Montag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Montag, null, null, false), montags != null && montags.IgnoreLastSelector ? selector?.Selector : selector, (montags?.Type?.IsValueType ?? false) && montags.Type.IsGenericType && montags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = montags?.OverwriteMask, Max = montags?.OverwriteMax ?? int.MaxValue, Min = montags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Di", path + "/dienstags", dienstags ?? new FieldInfo(path + "/dienstags", "Di", "Dienstag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Dienstag, null, null, false), dienstags != null && dienstags.IgnoreLastSelector ? selector?.Selector : selector, (dienstags?.Type?.IsValueType ?? false) && dienstags.Type.IsGenericType && dienstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = dienstags?.OverwriteMask, Max = dienstags?.OverwriteMax ?? int.MaxValue, Min = dienstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Mi", path + "/mittwochs", mittwochs ?? new FieldInfo(path + "/mittwochs", "Mi", "Mittwoch", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Mittwoch, null, null, false), mittwochs != null && mittwochs.IgnoreLastSelector ? selector?.Selector : selector, (mittwochs?.Type?.IsValueType ?? false) && mittwochs.Type.IsGenericType && mittwochs.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = mittwochs?.OverwriteMask, Max = mittwochs?.OverwriteMax ?? int.MaxValue, Min = mittwochs?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Do", path + "/donnerstags", donnerstags ?? new FieldInfo(path + "/donnerstags", "Do", "Donnerstag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Donnerstag, null, null, false), donnerstags != null && donnerstags.IgnoreLastSelector ? selector?.Selector : selector, (donnerstags?.Type?.IsValueType ?? false) && donnerstags.Type.IsGenericType && donnerstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = donnerstags?.OverwriteMask, Max = donnerstags?.OverwriteMax ?? int.MaxValue, Min = donnerstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Fr", path + "/freitags", freitags ?? new FieldInfo(path + "/freitags", "Fr", "Freitag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Freitag, null, null, false), freitags != null && freitags.IgnoreLastSelector ? selector?.Selector : selector, (freitags?.Type?.IsValueType ?? false) && freitags.Type.IsGenericType && freitags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = freitags?.OverwriteMask, Max = freitags?.OverwriteMax ?? int.MaxValue, Min = freitags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "Sa", path + "/samstags", samstags ?? new FieldInfo(path + "/samstags", "Sa", "Samstag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Samstag, null, null, false), samstags != null && samstags.IgnoreLastSelector ? selector?.Selector : selector, (samstags?.Type?.IsValueType ?? false) && samstags.Type.IsGenericType && samstags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = samstags?.OverwriteMask, Max = samstags?.OverwriteMax ?? int.MaxValue, Min = samstags?.OverwriteMin ?? int.MinValue },
                            new XmlElementInfo(ColumnType.Bool, "So", path + "/sonntags", sonntags ?? new FieldInfo(path + "/sonntags", "So", "Sonntag", null, null, null, false, false, ereignisAbschnitt ? FieldDisplay.ShowField | FieldDisplay.ReadOnly : FieldDisplay.Default, null, ereignis => ereignis.ArbeitstageAn.Sonntag, null, null, false), sonntags != null && sonntags.IgnoreLastSelector ? selector?.Selector : selector, (sonntags?.Type?.IsValueType ?? false) && sonntags.Type.IsGenericType && sonntags.Type != typeof(string)){IgnoreSelectedOnSet = info1 != null ? info1.IgnoreSelectedOnSet : false,  Mask = sonntags?.OverwriteMask, Max = sonntags?.OverwriteMax ?? int.MaxValue, Min = sonntags?.OverwriteMin ?? int.MinValue },
                        };
                    }
                }
            }

            // Keeps the path as passed in, because a resolved Typ below extends path with
            // "/Typ{...}". The address and profession defaults are keyed on this unextended path.
            var originalPath = path;

            // Adds default address fields to the shared info dictionary once per address path,
            // only outside KorrekturTyp and outside ereignis sections. The guard looks only for
            // keys under "/ort". The three "str" and "postfach" keys must not already exist
            // either, or Dictionary.Add throws.
            if (type.Name == "{http://ba.emaw.types}AdresseTyp" && !path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}") && !info.Keys.Any(k => k.StartsWith(originalPath + "/ort")) && path.Split('/').Skip(3).FirstOrDefault() != "ereignis")
            {
                // The postal-code mask allows 1–15 characters from the XML character ranges (tab,
                // CR, LF, and space through U+FFFD without the surrogate block). The place name
                // allows 1–64 of them.
                info.Add(originalPath + "/ort/plz", new FieldInfo(originalPath + "/ort/plz", "Plz", originalPath + "/ort/plz", @"[\r\n\t\u0020-\uD7FF\uE000-\uFFFD]{1,15}", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Ebene5, (ereignis, value) => ereignis.Ebene5plz = ereignis.Ebene5plz));
                info.Add(originalPath + "/ort/postort", new FieldInfo(originalPath + "/ort/postort", "Ort", originalPath + "/ort/postort", @"[\r\n\t\u0020-\uD7FF\uE000-\uFFFD]{1,64}", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Ebene5Text, (ereignis, value) => ereignis.Ebene5Text = ereignis.Ebene5Text));
                // Street and house number both name the postfach path in their array argument. The
                // street setter touches Hausnummer only when Ebene3 does not end with "-", and
                // touches Ebene4 only when Hausnummer is blank.
                info.Add(originalPath + "/str/strasse", new FieldInfo(originalPath + "/str/strasse", "Straße/Postfach", originalPath + "/str/strasse", @"[\r\n\t\u0020-\uD7FF\uE000-\uFFFD]{1,64}", null, null, false, false, FieldDisplay.ShowField, new[] { originalPath + "/postfach" }, ereignis => ereignis.Ebene3, (ereignis, value) => {ereignis.Ebene3 = ereignis.Ebene3; if (ereignis.Ebene3?.EndsWith("-") != true) ereignis.Hausnummer = ereignis.Hausnummer; if (string.IsNullOrWhiteSpace(ereignis.Hausnummer)) ereignis.Ebene4 = ereignis.Ebene4; }));
                info.Add(originalPath + "/str/hausnummer", new FieldInfo(originalPath + "/str/hausnummer", "Hausnummer", originalPath + "/str/hausnummer", @"[\r\n\t\u0020-\uD7FF\uE000-\uFFFD]{0,16}", null, null, false, false, FieldDisplay.ShowField, new[] { originalPath + "/postfach" }, ereignis => ereignis.Hausnummer, (ereignis, value) => ereignis.Hausnummer = ereignis.Hausnummer));
                // The postfach column is a nullable bool (typeof(bool?)). It reads true only when
                // Ebene5 is set and Ebene5plz is non-empty. Setting it to false clears both
                // Ebene5plz and Ebene5; any other value changes nothing.
                info.Add(originalPath + "/postfach", new FieldInfo(originalPath + "/postfach", "Pf", originalPath + "/postfach", null, null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Ebene5 != null && !string.IsNullOrEmpty(ereignis.Ebene5plz), (ereignis, value) => {if (ereignis != null && value is false) {ereignis.Ebene4 = ereignis.Ebene4; ereignis.Ebene5plz = ereignis.Ebene5 = null;}}, typeof(bool?)));
            }

            // The same once-per-path registration for profession fields, guarded by any existing
            // key under "/dkz". It is skipped for KorrekturTyp paths and ereignis sections.
            if (type.Name == "{http://ba.emaw.types}BerufsbezeichnungTyp" && !originalPath.StartsWith("emaw/ereignis/Typ{KorrekturTyp}") && !info.Keys.Any(k => k.StartsWith(path + "/dkz")) && path.Split('/').Skip(3).FirstOrDefault() != "ereignis")
            {
                // The Dkz mask takes four or five digits, a hyphen and three digits, e.g.
                // "1234-567" or "12345-678".
                info.Add(originalPath + "/dkz", new FieldInfo(originalPath + "/dkz", "Dkz", "Dokumentationskennziffer", @"[0-9]{4}[\-][0-9]{3}|[0-9]{5}[\-][0-9]{3}", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Ebene3, (ereignis, value) => ereignis.Ebene3 = ereignis.Ebene3));
                info.Add(originalPath + "/beruf", new FieldInfo(originalPath + "/beruf", "Beruf", "Berufsbezeichnung", @"[\r\n\t\u0020-\uD7FF\uE000-\uFFFD]{1,128}", null, null, false, false, FieldDisplay.ShowField, null, ereignis => ereignis.Ebene4, (ereignis, value) => ereignis.Ebene4 = ereignis.Ebene4));
            }

            // Collects the Typ selector, Hat/Anzahl selectors and the fields of every child
            // element, in document order.
            var result = new List<XmlElementInfo>();

            if (cancellationToken.IsCancellationRequested) return null;

            // Candidate keys for a configured "Typ" entry that chooses or fixes the concrete
            // subtype of this complex type.
            var pathTyp = path + "/Typ";
            var infoPathTyp = infoPath + "/Typ";

            var Typinfo = GetInfo(info, pathTyp, infoPathTyp);

            // A Typ entry means either one fixed subtype (FixedValue) or a free choice among all
            // leaf subtypes.
            if (Typinfo is not null)
            {
                if (Typinfo.FixedValue != null)
                {
                    // The fixed value may be any object; its string form is the subtype name,
                    // either qualified or local.
                    var t = Typinfo.FixedValue?.ToString();

                    if (t != null)
                    {
                        // Qualifies a bare name with the schema namespace so it matches
                        // ComplexType.Name, e.g. "FooTyp" with target namespace "urn:x" becomes
                        // "{urn:x}FooTyp". Names that already contain '}' are left as they are.
                        if (!t.Contains('}')) t = $"{{{schema.TargetNameSpace}}}{t}";

                        // On a match, both paths are extended with the local name, e.g. "emaw/a"
                        // becomes "emaw/a/Typ{FooTyp}", and the subtype's elements are walked
                        // below. Without a match, type and paths stay as they are, but the Typ
                        // entry is still added.
                        if (type.TryFindSubType(t, out ComplexType complexType))
                        {
                            type = complexType;
                            infoPath = $"{infoPathTyp}{{{complexType.Name.Split('}').Last()}}}";
                            path = $"{path}/Typ{{{complexType.Name.Split('}').Last()}}}";
                        }

                        // The Typ column uses the unextended infoPathTyp and offers only the fixed
                        // name. It is added to the result but not made the selector, so the
                        // children below stay under the incoming selector.
                        var identry = new SelectiveXmlElementInfo(ColumnType.Array, "Typ", infoPathTyp, Typinfo, SelectiveXmlElementInfo.TypeXmlCheckFunction, Typinfo.IgnoreLastSelector ? selector?.Selector : selector, (Typinfo.Type?.IsValueType ?? false) && Typinfo.Type.IsGenericType && Typinfo.Type != typeof(string))
                        {
                            Optionen = new[] { t },
                        };

                        // Inside ereignisalt the Typ column is never shown, even though it still
                        // takes part in the result.
                        if (path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisalt/Typ"))
                        {
                            identry.Display = FieldDisplay.DontShowField;
                        }

                        result.Add(identry);
                    }
                }
                else
                {
                    // Collects every serialised subtype without elements, keyed by its local name
                    // after '}'. ToDictionary throws if two subtypes from different namespaces
                    // share a local name.
                    var types = type.AllSubTypes().Select(t => new { key = t.Name.Split('}').Last(), value = t }).Where(t => t.value.ToSerialize && !t.value.Elemente.Any()).ToDictionary(t => t.key, t => t.value);

                    // The options list is the dictionary keys in enumeration order; these are the
                    // values offered in the Typ choice.
                    var options = types.Keys.ToArray();

                    // Replaces the local selector, so every subtype's fields below hang under this
                    // Typ choice and can be shown or applied per chosen option.
                    selector = new SelectiveXmlElementInfo(ColumnType.Array, "Typ", path + "/Typ", Typinfo, SelectiveXmlElementInfo.TypeXmlCheckFunction, Typinfo.IgnoreLastSelector ? selector?.Selector : selector, (Typinfo.Type?.IsValueType ?? false) && Typinfo.Type.IsGenericType && Typinfo.Type != typeof(string))
                    {
                        Optionen = options
                    };

                    if (path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisalt/Typ"))
                    {
                        selector.Display = FieldDisplay.DontShowField;
                    }

                    result.Add(selector);

                    // Each subtype is recursed with its own "Typ{key}" path and setToRequested
                    // false. The fields of all subtypes end up side by side, each under the shared
                    // selector.
                    foreach (var t in types)
                    {
                        if (cancellationToken.IsCancellationRequested) return null;

                        result.AddRange(GetFields(schema, info, ref ChildFields, ref ChildCountField, Bezug, cancellationToken, pathTyp + "{" + t.Key + "}", t.Value, infoPathTyp + "{" + t.Key + "}", selector, false));
                    }

                    // Returns early: in the free-choice case the base type's own Elemente are not
                    // walked here, only the subtype recursions above.
                    return result.ToArray();
                }
            }

            else if (path.EndsWith("/ereignis") && !Bezug.IsNull())
            {
                // With no Typ entry, an ereignis path that has a Bezug takes the subtype from the
                // referenced XML, starting at segment index 3. A null CurrentType adds nothing,
                // and the base type is walked unchanged.
                var t = GetBezugData(path.Split('/'), 3, Bezug).CurrentType;

                if (t != null)
                {
                    if (!t.Contains('}')) t = $"{{{schema.TargetNameSpace}}}{t}";

                    if (type.TryFindSubType(t, out ComplexType complexType))
                    {
                        type = complexType;
                        infoPath = $"{infoPathTyp}{{{complexType.Name.Split('}').Last()}}}";
                        path = $"{path}/Typ{{{complexType.Name.Split('}').Last()}}}";
                    }

                    // Typinfo is always null in this branch, so the parent selector is the
                    // incoming one unchanged and the last argument is false. The generated
                    // FieldInfo is hidden (HideField) and carries the resolved type name.
                    var identry = new SelectiveXmlElementInfo(ColumnType.Array, "Typ", infoPathTyp, new FieldInfo(path, type.Name, path, null, null, null, false, false, FieldDisplay.HideField, null, type.Name), SelectiveXmlElementInfo.TypeXmlCheckFunction, Typinfo != null && Typinfo.IgnoreLastSelector ? selector?.Selector : selector, (Typinfo?.Type?.IsValueType ?? false) && Typinfo.Type.IsGenericType && Typinfo.Type != typeof(string))
                    {
                        Optionen = new[] { t },
                    };

                    if (path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisalt/Typ"))
                    {
                        identry.Display = FieldDisplay.DontShowField;
                    }

                    result.Add(identry);
                }
            }

            // Walks the elements of the possibly resolved type, so a fixed or Bezug-derived
            // subtype contributes its own elements here.
            foreach (var e in type.Elemente)
            {
                if (cancellationToken.IsCancellationRequested) return null;

                // Single elements keep a plain info path, repeatable ones get the "[%_%]"
                // placeholder, e.g. "x/adresse" or "x/kind[%_%]". MaxOccurs -1 stands for
                // unbounded throughout.
                var infoPathOfChildren = infoPath + "/" + e.Name + ((e.MaxOccurs == 1) ? "" : "[%_%]");
                var childPath = path + "/" + e.Name;
                // Set only for optional elements that get no selector of their own (simple-typed
                // ones) and passed on to the recursion.
                bool setToRequested = false;

                // By default the child inherits this level's selector; it is replaced only when
                // the element gets its own Hat/Anzahl column.
                var sel = selector;

                // Complex elements whose count can vary get a selector column. min 0 / max 1 gives
                // a Bool "Hat…", min 0 / max 3 gives an "Anzahl…" count, and min 1 / max 1 gets
                // none.
                if (e.ElementType is ComplexType && (e.MaxOccurs > e.MinOccurs || e.MaxOccurs == -1))
                {
                    // Builds the selector name from the element name, e.g. "kind" with MaxOccurs 1
                    // becomes "HatKind", otherwise "AnzahlKind". An empty element name would make
                    // Substring throw.
                    var hasProp = (e.MaxOccurs == 1 ? "Hat" : "Anzahl") + e.Name.Substring(0, 1).ToUpper() + e.Name.Substring(1);

                    // Four candidate keys are tried: the selector under the child path and info
                    // path, then beside the element under this level's path and info path.
                    var prop = GetInfo(info, childPath + "/" + hasProp, infoPathOfChildren + "/" + hasProp, path + "/" + hasProp, infoPath + "/" + hasProp);

                    if (prop is null)
                    {
                        // The same section test as ereignisAbschnitt, but independent of whether
                        // an info entry exists.
                        var abschnitt = path.Split('/').Skip(3).FirstOrDefault() == "ereignis";

                        // Default getter: under KorrekturTyp it reads presence or count from
                        // BezugXmlEreignis by the full child path, and in ereignis sections by
                        // segments from index 3. Elsewhere it prefills: PrefillRnd.Next(2) is 0 or
                        // 1, so Hat is true half the time. Anzahl becomes 1 when MinOccurs is 0,
                        // else MinOccurs. Only that plain Hat case declares typeof(bool).
                        prop = new FieldInfo(childPath + "/" + hasProp, hasProp, childPath, null, null, null, false, false, abschnitt ? FieldDisplay.ShowField | FieldDisplay.NotSelectable : FieldDisplay.Default, null,
                            path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}") ? ((e.MaxOccurs == 1)
                                        ? (typ => !GetBezugData(childPath, typ.BezugXmlEreignis).IsNull())
                                        : (typ => GetBezugData(childPath, typ.BezugXmlEreignis).GetCount()))
                        : abschnitt ? ((e.MaxOccurs == 1)
                                        ? (typ => !GetBezugData(childPath.Split('/'), 3, typ.BezugXmlEreignis).IsNull())
                                        : (typ => GetBezugData(childPath.Split('/'), 3, typ.BezugXmlEreignis).GetCount()))
                        : (e.MaxOccurs == 1)
                                        ? (_ => PrefillRnd.Next(2) > 0)
                                        : (e.MinOccurs == 0)
                                        ? (_ => 1)
                                        : (_ => e.MinOccurs)
                        , null, !(path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}") || abschnitt) && e.MaxOccurs == 1 ? typeof(bool) : null)
                    ;
                    }

                    // Repeating elements get a count selector: a Table column when unbounded or
                    // above 5 and no table is claimed yet, otherwise Int. MaxOccurs -1 becomes
                    // int.MaxValue. Single elements get a Bool presence selector. Either way the
                    // previous sel becomes the parent, so selectors nest.
                    sel = e.MaxOccurs != 1
                        ? new SelectiveXmlElementInfo((e.MaxOccurs == -1 || e.MaxOccurs > 5) && ChildFields == null ? ColumnType.Table : ColumnType.Int
                            , hasProp, childPath + "/" + hasProp, prop, SelectiveXmlElementInfo.CountXmlCheckFunction, sel, (prop?.Type?.IsValueType ?? false) && prop.Type.IsGenericType && prop.Type != typeof(string))
                        {
                            MinOccurs = e.MinOccurs,
                            MaxOccurs = e.MaxOccurs == -1 ? int.MaxValue : e.MaxOccurs,
                        }
                        : new SelectiveXmlElementInfo(ColumnType.Bool, hasProp, childPath + "/" + hasProp, prop, SelectiveXmlElementInfo.HasXmlCheckFunction, sel, (prop?.Type?.IsValueType ?? false) && prop.Type.IsGenericType && prop.Type != typeof(string));

                    // Selector columns inside ereignisalt are never shown.
                    if (path.StartsWith("emaw/ereignis/Typ{KorrekturTyp}/ereignisalt/Typ"))
                    {
                        sel.Display = FieldDisplay.DontShowField;
                    }

                    // The selector is added before the child fields, so it always precedes the
                    // columns it controls.
                    result.Add(sel);
                }
                else if (e.MinOccurs == 0)
                    setToRequested = true;

                // A single occurrence recurses once, with the child path and the selector chosen
                // above.
                if (e.MaxOccurs == 1)
                {
                    var ChildResult = GetFields(schema, info, ref ChildFields, ref ChildCountField, Bezug, cancellationToken, childPath, e.ElementType, infoPathOfChildren, sel, setToRequested);

                    // Checked after the recursion because a cancelled child returns null;
                    // AddRange(null) would throw ArgumentNullException.
                    if (cancellationToken.IsCancellationRequested) return null;

                    result.AddRange(ChildResult);
                }
                else
                {
                    // The first large repeating element (unbounded or above 5) claims the shared
                    // table slot. Its fields go to ChildFields, not into this result. Later large
                    // repeats see a non-null ChildFields and are expanded inline by the loop
                    // below.
                    if ((e.MaxOccurs == -1 || e.MaxOccurs > 5) && ChildFields == null)
                    {
                        // Remembers the count selector of the table element for the caller.
                        ChildCountField = sel;

                        // Set to an empty array before recursing, so large repeats nested inside
                        // this element find the slot taken and are expanded inline.
                        ChildFields = new XmlElementInfo[0];

                        // Name of an optional per-row Select column, e.g. "kind" gives
                        // "SelectKind"; it exists only when info configures it.
                        var propName = "Select" + e.Name.Substring(0, 1).ToUpper() + e.Name.Substring(1);

                        var selectInfo = GetInfo(info, childPath + "/" + propName, infoPathOfChildren + "/" + propName, path + "/" + propName, infoPath + "/" + propName);

                        if (selectInfo != null)
                        {
                            // The per-row Bool column lives under the row placeholder path and
                            // becomes the selector of the row fields below. Its last argument is
                            // always false.
                            sel = new SelectiveXmlElementInfo(ColumnType.Bool, propName, childPath + "[%_%]/" + propName, selectInfo, SelectiveXmlElementInfo.HasXmlCheckFunction, Typinfo != null && Typinfo.IgnoreLastSelector ? selector?.Selector : selector, false);
                        }

                        // Row fields are built once with the "[%_%]" placeholder in both paths and
                        // assigned to ChildFields after the recursive call returns.
                        ChildFields = GetFields(schema, info, ref ChildFields, ref ChildCountField, Bezug, cancellationToken, childPath + "[%_%]", e.ElementType, infoPathOfChildren + "[%_%]", sel, setToRequested);

                        // The type pattern skips the reorder when the recursion returned null
                        // because of cancellation.
                        if (selectInfo != null && ChildFields is XmlElementInfo[] itms)
                        {
                            // Moves fields whose selector or parent selector is the Select column
                            // behind it, and other fields before it. For example [a(sel), b,
                            // c(sel)] becomes [b, sel, a, c]. Fields nested deeper than two levels
                            // count as "other".
                            ChildFields = itms.Where(c => c.Selector != sel && c.Selector?.Selector != sel).Concat(new XmlElementInfo[] { sel }).Concat(itms.Where(c => c.Selector == sel || c.Selector?.Selector == sel)).ToArray();
                        }
                    }
                    else
                    {
                        // Expands small or inline repeats into numbered copies: MaxOccurs 3 gives
                        // x[1], x[2], x[3], and unbounded gives five. The copies share the "[%_%]"
                        // info path, so one configuration applies to all of them.
                        for (int i = 1; i <= (e.MaxOccurs == -1 ? 5 : e.MaxOccurs); i++)
                        {
                            if (cancellationToken.IsCancellationRequested) return null;

                            // All copies hang under the same Anzahl selector, which lets the
                            // chosen count decide how many copies are used.
                            result.AddRange(GetFields(schema, info, ref ChildFields, ref ChildCountField, Bezug, cancellationToken, $"{childPath}[{i}]", e.ElementType, infoPathOfChildren + "[%_%]", sel, setToRequested));
                        }
                    }
                }
            }

            // Result order is: the optional Typ entry first, then, for each element, its selector
            // followed by its fields.
            return result.ToArray();
        }
    }
}
