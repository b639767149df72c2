/*
 * Registers report variables on a ListLabel object from print models and database data, each under
 * a dotted name built from a caller-supplied prefix; for example, the prefix "Adresse" leads to
 * names such as "Adresse.Id" and "Adresse.Bundesland.Land.Name". Entity overloads walk a model
 * graph and hand each nested part to another overload with an extended prefix. Every value ends in
 * one of the LlVariablesAdd overloads, which decide per name whether it is registered and with
 * which field type. They share the static SetAllVariables, IsDesignMode and
 * VariableHelpDictionary, and reference numbers read the global Listings.ReferenzNrArten list.
 */
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers;
using Priletra.life.Printing.CommandModels;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Reporting;
using Priletra.life.Reporting.Infrastructure.Services;
using Priletra.life.SqlServer.UsageLogging;
using Priletra.life.Types;
using Priletra.life.ViewModels;
using Priletra.life.Windows;
using Priletra.Setup.Helper;
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.UI.WindowsAndMessaging;
using PrintingViewModels = Priletra.life.Printing.ViewModels;
using PriletraResources = Priletra.life.Resources;

namespace Priletra.life.Printing
{
    public partial class PrintManager : IDisposable
    {
        /// <summary>
        /// Fügt Properties von Type-Entities als Variablen dem <see cref="ListLabel"/>-Object hinzu. 
        /// </summary>
        private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, AuftragPrintModel item, string HelpText = null, bool UseCompatibilityEntries = false)
        {
            // Members are read through null-conditional access, so a missing order still produces
            // the same variable names, just with null values.
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Id", item?.Id, $"Die interne Identifikationsnummer.");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Anzeigename", item?.Anzeigename, $"Der interne Name des Auftrags.");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnzahlTnMin", item?.AnzahlTnMin, $"");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.AnzahlTnMax", item?.AnzahlTnMax, $"");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Leistungsbeschreibung", item?.Leistungsbeschreibung, $"");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Leistungstitel", item?.Leistungstitel, $"");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.GesetzlicheGrundlage", item?.GesetzlicheGrundlage, $"");
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.ProduktId", item?.ProduktId, $"Die interne ID des dem Auftrag zugeordneten Produkts.");
            // Nested models go to their own overloads with the prefix extended, e.g. prefix "A"
            // gives names starting with "A.Produktdaten.".
            LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Produktdaten", item?.Produkt);
            LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Typ", item?.Typ);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.TypId", item?.TypId, $"Die interne ID des Auftragstypen.");
            LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Zeitraum", item?.Zeitraum, "Der Durchführungszeitraum.");
            // Only reference-number types flagged IstAuftrag become variables; the print items are
            // mapped back to their OriginItem entities because LlVariablesAddReferenceNo matches
            // those on ArtID.
            LlVariablesAddReferenceNo(LL, UsedIdentifiers, $"{prefix}.Referenznummern",
                x => x.IstAuftrag, item?.Referenznummern?.Select(x => x.OriginItem));
            // The location is resolved for today's date, so the same order can print a different
            // Standort on another day.
            LlVariablesAddEntity(LL, UsedIdentifiers, $"{prefix}.Standort", AufträgeManager.GetDurchführungsort(item?.OriginItem, DateTime.Today), false);

            LlVariablesAddMerkmale(LL, UsedIdentifiers, $"{prefix}.Merkmale", item?.Merkmale);

            // Compatibility entries register older flat names next to the structured ones, each
            // with a help text naming the replacement variable.
            if (UseCompatibilityEntries)
            {
                foreach (Referenznummerarten Nr in Listings.ReferenzNrArten.Where(x => x.IstAuftrag))
                {
                    // The name comes from Kurzname with dots removed and hyphens and spaces turned
                    // into underscores, e.g. "Nr. A-1 B" becomes "Nr_A_1_B"; the value is the
                    // first matching Wert, empty string if the order has none of that type, or
                    // null if it has no reference list.
                    LlVariablesAdd(LL, UsedIdentifiers,
                        $"{prefix}.{Nr.Kurzname.Replace(".", "").Replace("-", "_").Replace(" ", "_")}",
                        item?.Referenznummern?.Where(x => x.ArtId == Nr.ID).Select(x => x.Wert).DefaultIfEmpty(string.Empty).FirstOrDefault(),
                        $"VERALTET: Verwenden Sie Referenznummern.{Nr.Kurzname.Replace(".", "").Replace("-", "_").Replace(" ", "_")}");
                }

                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Maßnahmenummern", String.Join(Environment.NewLine, item?.MnNummern), null);
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Auftragstyp", item?.Typ?.Bezeichnung, $"VERALTET: Verwenden Sie Typ.Bezeichnung.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Produkt", item?.Produkt?.Bezeichnung, $"VERALTET: Verwenden Sie Produktdaten.Bezeichnung.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.ProduktNr", item?.Produkt?.ProduktNr, $"VERALTET: Verwenden Sie Produktdaten.ProduktNr.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Erlöskonto", item?.Produkt?.Erlöskonto, $"VERALTET: Verwenden Sie Produktdaten.Erlöskonto.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Kostenkonto", item?.Produkt?.Kostenkonto, $"VERALTET: Verwenden Sie Produktdaten.Kostenkonto.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Kostenstelle", item?.Produkt?.Kostenstelle, $"VERALTET: Verwenden Sie Produktdaten.Kostenstelle.");
                LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Kostenträger", item?.Produkt?.Kostentraeger, $"VERALTET: Verwenden Sie Produktdaten.Kostenträger.");
            }

            using QlDataContext db = ConnectionManager.NewDataContext(nameof(LlVariablesAddEntity));
            // Participant figures come straight from the database, not the print model: a fresh
            // no-tracking context loads min/max and the status of every non-deleted
            // Teilnahmeverlauf row in one projection; if no order matches, TnZahl is null and all
            // Teilnehmer variables are registered as null numbers.
            var TnZahl = db.Auftraege.AsNoTracking().Where(a => a.ID == item.Id)
                .Select(
                    a => new
                    {
                        AnzahlTnMin = a.AnzahlTnMin,
                        AnzahlTnMax = a.AnzahlTnMax,
                        TnStatus = a.Teilnahmeverlauf.Where(x => x.TechDaten.Geloescht == false)
                            .Select(x => x.Status)
                    }
                ).FirstOrDefault();
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Min", TnZahl?.AnzahlTnMin);
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Max", TnZahl?.AnzahlTnMax);
            // Counts run over the statuses loaded above; e.g. WARTEND, AKTIV, AKTIV gives Gesamt
            // 3, Aktiv 2, Wartend 1, and a status outside the five listed adds only to Gesamt.
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Gesamt", TnZahl?.TnStatus.Count());
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Wartend", TnZahl?.TnStatus.Count(x => x == (int)AnmeldestatusListing.Value.WARTEND));
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Aktiv", TnZahl?.TnStatus.Count(x => x == (int)AnmeldestatusListing.Value.AKTIV));
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Beendet", TnZahl?.TnStatus.Count(x => x == (int)AnmeldestatusListing.Value.BEENDET));
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Abgebrochen", TnZahl?.TnStatus.Count(x => x == (int)AnmeldestatusListing.Value.ABGEBROCHEN));
            LlVariablesAdd(LL, UsedIdentifiers, $"{prefix}.Teilnehmer.Inaktiv", TnZahl?.TnStatus.Count(x => x == (int)AnmeldestatusListing.Value.INAKTIV));

        }

        /// <summary>
        /// Passes the static type T on, so a null int? is still known to be numeric even though the
        /// boxed value carries no type.
        /// </summary>
        private static void LlVariablesAdd<T>(ListLabel LL, string[] UsedIdentifiers, string VariableName, T Value, string HelpText = null)
        => LlVariablesAdd(typeof(T), LL, UsedIdentifiers, VariableName, Value, HelpText);

        /// <summary>
        /// ValueType matters only when Value is null, since a non-null boxed value carries its own
        /// runtime type.
        /// </summary>
        private static void LlVariablesAdd(Type ValueType, ListLabel LL, string[] UsedIdentifiers, string VariableName, object Value, string HelpText = null)
        {
            // A variable is registered only when it is needed: in design mode, when all variables
            // are forced, when the used names are unknown (null), or when the layout uses the
            // upper-cased name. Names must therefore match the layout case-insensitively.
            if (SetAllVariables || IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Contains(VariableName.ToUpper()))
            {
                // Unwraps Nullable types, e.g. DateTime? becomes DateTime.
                var effectiveType = Nullable.GetUnderlyingType(ValueType) ?? ValueType;
                LlFieldType fieldType;
                // Text and other unmapped types take the else branch even when null, so a null
                // string is added without an explicit field type.
                if (Value == null && TryGetLlFieldType(effectiveType, out fieldType))
                {
                    // LL-Variablen kennen nur NULL oder STRING als untypisierten Sonderfall.
                    // Bei leeren numerischen/datetime-Werten muss daher der passende Typ explizit gesetzt werden.
                    LL.Variables.Add(VariableName, (string)null, fieldType);
                }
                else
                {
                    LL.Variables.Add(VariableName, Value);
                }

                // Help text is passed to the dictionary only when non-empty; entries without one
                // leave it untouched.
                if (!string.IsNullOrEmpty(HelpText))
                    VariableHelpDictionary.AddIfNotExist(VariableName, HelpText);
            }
        }

        /// <summary>
        /// Variant with a string value and an explicit field type; unlike the Type-based overload
        /// it skips names already present, so the first registration of a name wins and later calls
        /// change neither value nor help text.
        /// </summary>
        private static void LlVariablesAdd(ListLabel LL, string[] UsedIdentifiers, string VariableName, string Value, LlFieldType FieldType, string HelpText = null)
        {
            if (SetAllVariables || IsDesignMode || UsedIdentifiers == null || UsedIdentifiers.Contains(VariableName.ToUpper()))
            {
                if (!LL.Variables.Contains(VariableName))
                {
                    LL.Variables.Add(VariableName, Value, FieldType);
                    if (!string.IsNullOrEmpty(HelpText))
                        VariableHelpDictionary.AddIfNotExist(VariableName, HelpText);
                }
            }
        }

        /// <summary>
        /// Maps a CLR type to a ListLabel field type; the return value tells the caller whether an
        /// explicit type is needed for a null value.
        /// </summary>
        private static bool TryGetLlFieldType(Type valueType, out LlFieldType fieldType)
        {
            // Unwrapped again so callers passing a Nullable type directly get the same result as
            // with the underlying type.
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;

            if (valueType == typeof(DateTime))
            {
                fieldType = LlFieldType.Date;
                return true;
            }

            if (valueType == typeof(bool))
            {
                fieldType = LlFieldType.Boolean;
                return true;
            }

            // All built-in integral, floating-point and decimal types map to Numeric; char, enums,
            // Guid and other types are not listed and fall through.
            if (valueType == typeof(byte)
                || valueType == typeof(sbyte)
                || valueType == typeof(short)
                || valueType == typeof(ushort)
                || valueType == typeof(int)
                || valueType == typeof(uint)
                || valueType == typeof(long)
                || valueType == typeof(ulong)
                || valueType == typeof(float)
                || valueType == typeof(double)
                || valueType == typeof(decimal))
            {
                fieldType = LlFieldType.Numeric;
                return true;
            }

            // Text with false means the caller uses the plain Add without a field type.
            fieldType = LlFieldType.Text;
            return false;
        }

        /// <summary>
        /// Sub-objects are expanded below this prefix, e.g. "X.Anschrift", "X.Land"; contact fields
        /// are flat strings under "X.Kommunikation".
        /// </summary>
        private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, AdressePrintModel Address, string HelpText = null)
        {
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", Address?.Id, $"Die interne Identifikationsnummer.");
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Anzeigename", Address?.Anzeigename);
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Anschrift", Address?.Anschrift);
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Bundesland", Address?.Bundesland);
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Land", Address?.Land);
            // The validity period is wrapped in a new period model even when Address is null, so
            // the Gültigkeit sub-variables are still produced with null bounds.
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Gültigkeit", new ZeitraumTypePrintModel(Address?.Gueltigkeit_Von, Address?.Gueltigkeit_Bis));
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.EMail1", Address?.Kommunikation_EMail1);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.EMail2", Address?.Kommunikation_EMail2);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Homepage", Address?.Kommunikation_Homepage);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Mobil1", Address?.Kommunikation_Mobil1);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Mobil2", Address?.Kommunikation_Mobil2);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Telefax", Address?.Kommunikation_Telefax);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Telefon1", Address?.Kommunikation_Telefon1);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kommunikation.Telefon2", Address?.Kommunikation_Telefon2);
        }

        /// <summary>
        /// The state nests its country below its own prefix, giving names like
        /// "X.Bundesland.Land.Code2" when called from the address overload.
        /// </summary>
        private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, BundeslandPrintModel item, string HelpText = null)
        {
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".LsbNr", item?.LsbNr);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Name", item?.Name);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Schlüssel", item?.Schlüssel);
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Land", item?.Land);
        }

        private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, LandPrintModel item, string HelpText = null)
        {
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Name", item?.Name);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Code2", item?.Code2);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Code3", item?.Code3);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Adjektiv", item?.Adjektiv);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".InGeCode", item?.InGeCode);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kurzname", item?.Kurzname);
        }

        /// <summary>
        /// The cast picks the overload for the shared AdressenBase fields; the person-specific
        /// alternative name is added afterwards under ".AbweichenderName".
        /// </summary>
        private static void LlVariablesAddAddress(ListLabel LL, string[] UsedIdentifiers, string prefix, PersonenAdressen Address, bool UseCompatibilityEntries = false)
        {
            LlVariablesAddAddress(LL, UsedIdentifiers, prefix, Address as AdressenBase, UseCompatibilityEntries);
            LlVariablesAddNameType(LL, UsedIdentifiers, $"{prefix}.AbweichenderName", Address?.Name);
        }

        private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string VariableName, FirmenAdressen Address, bool UseCompatibilityEntries = false)
        {
            LlVariablesAddAddress(LL, UsedIdentifiers, VariableName, Address as AdressenBase, UseCompatibilityEntries);
            LlVariablesAddNameType(LL, UsedIdentifiers, $"{VariableName}.AbweichenderName", Address?.Name);
            // Name and company name both expand under the same ".AbweichenderName" prefix, so
            // their sub-variable names share one namespace.
            LlVariablesAddFirmennameType(LL, UsedIdentifiers, $"{VariableName}.AbweichenderName", Address?.Firmenname);
        }

        private static void LlVariablesAddMerkmale(ListLabel LL, string[] UsedIdentifiers, string prefix, IEnumerable<AttributePrintModel> items)
        {
            // Entries without a field name are skipped, since they would produce a name ending in
            // "prefix.".
            foreach (var Merkmal in items.Where(x => !string.IsNullOrWhiteSpace(x.MerkmalFeldname)))
            {
                // Each entry supplies its own declared type, so an empty numeric or date attribute
                // still gets the matching field type; the usage hint becomes the help text.
                LlVariablesAdd(Merkmal.EintragTyp, LL, UsedIdentifiers, $"{prefix}.{Merkmal.MerkmalFeldname}", Merkmal.EintragWert, Merkmal.MerkmalNutzungshinweis);
            }
        }

        private static void LlVariablesAddReferenceNo(ListLabel LL, string[] UsedIdentifiers, string prefix, Func<Referenznummerarten, bool> RefNrArten, IEnumerable<Referenznummern> Referenznummern)
        {
            // The predicate selects which reference-number types from the global list are offered,
            // regardless of whether the item has a value for them.
            foreach (var RefNrArt in Listings.ReferenzNrArten.Where(RefNrArten))
            {
                // A missing number becomes an empty string rather than null, so every selected
                // type is registered as a non-null text value; the type's Bezeichnung serves as
                // help text.
                LlVariablesAdd(LL, UsedIdentifiers,
                    $"{prefix}.{RefNrArt.Kurzname.AsVariableName()}",
                    Referenznummern?.FirstOrDefault(x => x.ArtID == RefNrArt.ID)?.Wert ?? string.Empty,
                    RefNrArt.Bezeichnung);
            }
        }

    }
}
