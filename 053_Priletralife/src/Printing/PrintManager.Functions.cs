/*
 * Static callbacks for a reporting engine's custom formula functions. Each function gets an
 * evaluate handler, and Merkmal and RefNr also get an autocomplete handler and a syntax-check
 * handler. GeschlechtFunction picks one of its string arguments based on a gender enum value.
 * MerkmalFunction fetches a feature value for a context and id and maps its CLR type to an
 * LlParamType. RefNrFunction resolves a reference-number kind from a name and then reads that
 * number for the entity. The allowed context lists, MerkmalAllowedContextStrings and
 * RefNrAllowedContextStrings, are shared between autocomplete and syntax checking.
 */
using evrilix.Reporting;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Infrastructure;
using Priletra.life.Models;
using System;
using System.Linq;

namespace Priletra.life.Printing;

public partial class PrintManager : IDisposable
{
    #region Calculation of fields and lines

    static void GeschlechtFunction(object sender, EvaluateFunctionEventArgs e)
    {
        Log.Debug("Called");

        // If any argument has the wrong runtime type, the handler returns without setting
        // ResultValue. Formula numbers arrive as double, which is why Parameter1 is matched as
        // double.
        if (e.Parameter1 is not double @enum) return;
        if (e.Parameter2 is not string @string) return;
        if (e.Parameter3 is not string stringNull) return;

        // The double is truncated to int before the enum cast, so 1.0 becomes 1. Values with no
        // matching member fall to the error text.
        var geschlecht = (Raldero.Types.Enums.Geschlecht)(int)@enum;
        // Diverse and NochNichtEingetragen use the optional Parameter4 when it is given, and
        // otherwise use the male string.
        e.ResultValue = geschlecht switch
        {
            Raldero.Types.Enums.Geschlecht.Diverse => e.Parameter4 ?? @string,
            Raldero.Types.Enums.Geschlecht.Männlich => @string,
            Raldero.Types.Enums.Geschlecht.Weiblich => stringNull,
            Raldero.Types.Enums.Geschlecht.NochNichtEingetragen => e.Parameter4 ?? @string,
            _ => "FEHLER: Geschlecht fehlt",
        };
    }

    static void MerkmalFunction(object sender, EvaluateFunctionEventArgs e)
    {
        Log.Debug("Called");

        // The cast throws unless Parameter2 is a boxed double. Convert.ToInt32 rounds ties to
        // even, so 2.5 gives 2.
        var end = Convert.ToInt32((double)e.Parameter2);
        var endString = e.Parameter3.ToString();
        // The type is preset to string, so the unknown-context branch, which calls no getter,
        // reports a String result.
        Type type = typeof(string);

        var result = e.Parameter1.ToString().ToLower() switch
        {
            "person" => MerkmaleManager.GetValueSd(endString, end, out type),
            "tn" => MerkmaleManager.GetValueTnv(endString, end, out type),
            "auftrag" => MerkmaleManager.GetValueAuftrag(endString, end, out type),
            "adresse" => MerkmaleManager.GetValueAdresse(endString, end, out type),
            "kontakt" => MerkmaleManager.GetValueKontakt(endString, end, out type),
            _ => "Fehlerhafter Kontext: " + e.Parameter1,
        };

        e.ResultValue = result;
        // A null type from a getter yields LlParamType.All instead of a concrete type.
        e.ResultType = type == null ? LlParamType.All :
            ConvertToLlType(type);
    }

    /// <summary>
    /// The checks run in order: numeric, then bool, then date. Any other type, for example Guid,
    /// maps to String.
    /// </summary>
    static LlParamType ConvertToLlType(Type type)
    {
        if (type.IsNumeric())
        {
            return LlParamType.Double;
        }
        if (type.IsBool())
        {
            return LlParamType.Bool;
        }
        if (type.IsDate())
        {
            return LlParamType.Date;
        }

        return LlParamType.String;
    }

    private static void MerkmalAutoComplete(object sender, ParameterAutoCompleteEventArgs e)
    {
        Log.Debug("Called");
        var index = e.ParameterIndex;
        // Index 0 suggests context names and index 2 suggests field names. The id at index 1 gets
        // no suggestions.
        switch (index)
        {
            case 0:
                foreach (var val in MerkmalAllowedContextStrings)
                {
                    // Values are wrapped in quotes so they are inserted as string literals in the
                    // formula.
                    e.Values.Add("\"" + val + "\"");
                }
                break;
            case 2:
                // Blank field names are dropped, and duplicates are collapsed before sorting.
                foreach (var item in Enumerations.Listings.Filterfelder
                    .Where(x => !string.IsNullOrWhiteSpace(x.Feldname))
                    .Select(x => x.Feldname)
                    .Distinct()
                    .OrderBy(x => x)
                    .ToArray())
                {
                    e.Values.Add("\"" + item + "\"");
                }
                break;
            default:
                break;
        }
    }

    private static void MerkmalFunctionCheckSyntax(object sender, CheckFunctionSyntaxEventArgs e)
    {
        Log.Debug("Called");

        // The result starts as invalid and is set valid only after the context, id and name checks
        // all pass.
        e.IsValid = false;
        // The context match here ignores case using the current culture, while evaluation
        // lowercases with ToLower.
        if (e.Parameter1 is string @string &&
            MerkmalAllowedContextStrings.Contains(@string, StringComparer.CurrentCultureIgnoreCase))
        {
            if (e.Parameter2 is not double)
            {
                e.ErrorText = "Die Kontext-Id fehlt.";
                return;
            }
            if (e.Parameter3 is not string)
            {
                e.ErrorText = "Geben Sie den Namen des merkmals an";
                return;
            }
            e.IsValid = true;
        }
        else
        {
            e.ErrorText = "Der Kontext fehlt oder ist nicht einer von: " + String.Join(", ", MerkmalAllowedContextStrings);
        }
    }

    static void RefNrFunction(object sender, EvaluateFunctionEventArgs e)
    {
        Log.Debug("Called");

        var end = Convert.ToInt32(e.Parameter2);
        var typ = e.Parameter3.ToString();

        // Kinds are filtered by the flag for the context, and an unknown context keeps every kind.
        // The first kind whose shortened Kurzname or Bezeichnung equals the argument wins,
        // compared ordinally without case.
        var idx = Enumerations.Listings.ReferenzNrArten.Where(x =>
            e.Parameter1.ToString().ToLower() switch
            {
                "person" => x.IstPerson,
                "adresse" => x.IstAdresse,
                "auftrag" => x.IstAuftrag,
                "kontakt" => x.IstFirma,
                _ => true,
            }).FirstOrDefault(x => String.Compare(ShortTypeName(x.Kurzname), typ, StringComparison.
            OrdinalIgnoreCase) == 0 || String.Compare(x.Bezeichnung, typ, StringComparison.OrdinalIgnoreCase)
            == 0)?.EnumID;
        // When no kind matches, idx falls back to 0 and that enum value is used.
        var art = Raldero.Infrastructure.EnumHelper<Raldero.Types.Enums.RefNrArten>.GetValue(idx ?? 0).Value;

        // Each context loads its entity by the id and reads the number of the resolved kind.
        var nummer = e.Parameter1.ToString().ToLower() switch
        {
            "person" => MainModule.GetReferenzNr(art, Managers.TeilnahmeManager.GetPerson(end)),
            "adresse" => MainModule.GetReferenzNr(art, Managers.TeilnahmeManager.GetAdresse(end)),
            "auftrag" => MainModule.GetReferenzNr(art, Managers.TeilnahmeManager.GetAuftrag(end)),
            "kontakt" => MainModule.GetReferenzNr(art, Managers.TeilnahmeManager.GetKontakt(end)),
            _ => "Fehlerhafter Kontext: " + e.Parameter1,
        }; ;

        e.ResultValue = nummer;
        e.ResultType = LlParamType.String;
    }

    private static string ShortTypeName(string type)
    {
        // Removes every ShortRegEx match from Kurzname. Autocomplete uses the same transform, so
        // its suggestions match what the lookup compares.
        return ShortRegEx.Replace(type, String.Empty);
    }

    private static void RefNrAutoComplete(object sender, ParameterAutoCompleteEventArgs e)
    {
        Log.Debug("Called");
        var index = e.ParameterIndex;
        switch (index)
        {
            case 0:
                foreach (var val in RefNrAllowedContextStrings)
                {
                    e.Values.Add("\"" + val + "\"");
                }
                return;
            case 2:
                // Each kind adds two suggestions, its shortened Kurzname and its Bezeichnung, and
                // both are accepted by the lookup.
                foreach (var item in Enumerations.Listings.ReferenzNrArten.OrderBy(x => x.Bezeichnung).ToArray())
                {
                    e.Values.Add("\"" + ShortTypeName(item.Kurzname) + "\"");
                    e.Values.Add("\"" + item.Bezeichnung + "\"");
                }
                break;
            default:
                return;
        }
    }

    private static void RefNrFunctionCheckSyntax(object sender, CheckFunctionSyntaxEventArgs e)
    {
        Log.Debug("Called");

        e.IsValid = false;
        if (e.Parameter1 is string @string &&
            RefNrAllowedContextStrings.Contains(@string, StringComparer.CurrentCultureIgnoreCase))
        {
            if (e.Parameter2 is not double)
            {
                e.ErrorText = "Die Kontext-Id fehlt.";
                return;
            }
            if (e.Parameter3 is not string)
            {
                e.ErrorText = "Geben Sie die Art der Referenznummer an";
                return;
            }
            e.IsValid = true;
        }
        else
        {
            e.ErrorText = "Der Kontext fehlt oder ist nicht einer von: " + String.Join(", ", RefNrAllowedContextStrings);
        }
    }

    #endregion

    /// <summary>
    /// These handlers are empty, so auto-defined fields and new lines get no custom handling.
    /// </summary>
    public static void LLAutoDefineField(object sender, AutoDefineElementEventArgs e)
    {
    }

    public static void LLAutoDefineNewLine(object sender, AutoDefineNewLineEventArgs e)
    {
    }
}
