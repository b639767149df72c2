/*
 * Builds the named variables that a print job hands to a form template. Each entry of Variablen
 * becomes one to three dictionary entries. Dates, numbers and combination values are wrapped in a
 * WritableTuple with an LlFieldType, so the report engine receives a typed field instead of a bare
 * object. Variablen is then set to null, and the DokumentID of the template, read as a
 * FormularEnum, decides which extra data is added. That extra data comes from the db context, from
 * TnData, from MainModule.ActMandant and from the Daten argument, whose runtime type has to fit
 * the form group because it is cast directly. Keys are added with Dictionary.Add, so a key
 * produced twice throws an ArgumentException and stops the build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Threading;
using evrilix.Reporting;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using NLog;
using Priletra.life.Classes;
using Priletra.life.Customer;
using Priletra.life.DataView;
using Priletra.life.Debitors;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Mandate;
using Priletra.life.Reports.Preview;
using static Priletra.life.data.Common;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.UserSettings;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using MessageBox = DevExpress.Xpf.Core.DXMessageBox;
using Binding = System.Windows.Data.Binding;
using Paragraph = DevExpress.XtraRichEdit.API.Native.Paragraph;
using Raldero.Types.Enums;
using static Priletra.life.Enumerations.EnumFunctions;
namespace Priletra.life.Formulare
{
    /// <summary>
    /// Interaktionslogik für FormularVorlagenPage.xaml
    /// </summary>
    public partial class FormularVorlagenPage
    {
        /// <summary>
        /// Returns the variable dictionary for one template. Daten has to be a
        /// BamfAnmeldedatenPageViewModel for the BAMF registration and proof forms, and a
        /// DatenAghMaßnahmebericht for the two course report lists. Other form groups do not read
        /// it.
        /// </summary>
        private Dictionary<string, object> GetPrintVariables(Formularvorlagen Formularvorlage, ref object Daten)
        {
            var vars = new Dictionary<string, object>();
            // Walks the user-edited variables in list order. An entry whose name collides with an
            // earlier one, or with a key added later in the switch, makes Add throw.
            foreach (var v in Variablen)
            {
                // Date variables are tagged LlFieldType.Date, so the template can format and
                // compare them as dates rather than as text.
                if (v is VariableDate)
                {
                    vars.Add(v.LLName.AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = v.Value,
                        Item2 = LlFieldType.Date
                    });
                }
                else if (v is VariableNumber)
                {
                    vars.Add(v.LLName.AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = v.Value,
                        Item2 = LlFieldType.Numeric
                    });
                }
                else if(v is VariableBooleanNumberCombination)
                {
                    // The number part is read from NumberValue, and the flag part from Value.
                    vars.Add($"{v.LLName}Number".AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = ((VariableBooleanNumberCombination) v).NumberValue,
                        Item2 = LlFieldType.Numeric
                    });
                    vars.Add($"{v.LLName}Boolean".AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = ((VariableBooleanNumberCombination) v).Value,
                        Item2 = LlFieldType.Boolean
                    });
                }
                else if (v is VariableBooleanNumberTextCombination)
                {
                    vars.Add($"{v.LLName}Number".AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = ((VariableBooleanNumberTextCombination)v).NumberValue,
                        Item2 = LlFieldType.Numeric
                    });
                    vars.Add($"{v.LLName}Boolean".AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = ((VariableBooleanNumberTextCombination)v).Value,
                        Item2 = LlFieldType.Boolean
                    });
                    vars.Add($"{v.LLName}Text".AsVariableName(), new WritableTuple<object, LlFieldType>
                    {
                        Item1 = ((VariableBooleanNumberTextCombination)v).TextValue,
                        Item2 = LlFieldType.Text
                    });
                }
                else
                {
                    // Comment variables carry no printable value and produce no key.
                    if (v is VariableComment) continue;
                    // Any other variable kind is added as its raw value with no type tag, and the
                    // engine takes whatever type the value has.
                    vars.Add(v.LLName.AsVariableName(), v.Value);
                }
            }
            // Variablen is cleared once it has been consumed. The caller has to fill it again
            // before the next call, because a foreach over null throws a NullReferenceException.
            Variablen = null;
            // Forms without a matching case get only the user variables built above.
            switch ((FormularEnum) Formularvorlage.DokumentID)
            {
                case FormularEnum.Anwesenheitsliste_Anerkennung:
                case FormularEnum.Anwesenheitsliste_Neutral:
                case FormularEnum.Tnliste_Neutral:
                case FormularEnum.Anwesenheitsliste_Teilzeit:
                case FormularEnum.Anwesenheitsliste_Konversion:
                case FormularEnum.Tnliste_Teilzeit:
                case FormularEnum.Teilnahmeliste_Stadtteilmütter:
                case FormularEnum.Wgz:
                case FormularEnum.Anmeldebescheinigung:
                case FormularEnum.ULR_Liste:
                    // The client name is looked up first on the active registration's own
                    // Teilnahmeverlauf row. Rows without a debtor are filtered out, so a
                    // registration with no debtor gives null here.
                    var auftraggeber = db.Teilnahmeverlauf
                        .Where(x => x.ID == TnData.ActiveRegistration.ID &&
                                    x.DebitorID != null)
                        .Select(x => x.Debitor.Debitor.Firmenname.Name1).FirstOrDefault();
                    // The fallback reads the debtors of the registration's order.
                    // OrderByDescending on the boolean IstPrimaer puts primary debtors (true)
                    // before the others, so FirstOrDefault prefers the primary one.
                    if (string.IsNullOrEmpty(auftraggeber))
                    {
                        auftraggeber = db.AuftraegeDebitoren
                            .Where(x => x.AuftragID == TnData
                                            .ActiveRegistration.AuftragID)
                            .OrderByDescending(x => x.IstPrimaer)
                            .Select(x => x.Debitor.Firmenname.Name1).FirstOrDefault();
                    }
                    // The literal "keine Angabe" is printed when neither lookup finds a name.
                    vars.Add("Auftraggeber", string.IsNullOrEmpty(auftraggeber) ? "keine Angabe" : auftraggeber);
                    break;
                case FormularEnum.Teilnehmerbericht:
                case FormularEnum.Teilnehmerbericht_KvT:
                case FormularEnum.Teilnehmerbericht_Teilzeit:
                case FormularEnum.Teilbericht_Partizipation:
                case FormularEnum.TeilAghBericht:
                    // The participant report forms use the same two-step client lookup as the
                    // attendance lists above.
                    var auftraggeberBericht = db.Teilnahmeverlauf
                        .Where(x => x.ID == TnData.ActiveRegistration.ID &&
                                    x.DebitorID != null)
                        .Select(x => x.Debitor.Debitor.Firmenname.Name1).FirstOrDefault();
                    if (string.IsNullOrEmpty(auftraggeberBericht))
                    {
                        auftraggeberBericht = db.AuftraegeDebitoren
                            .Where(x => x.AuftragID == TnData
                                            .ActiveRegistration.AuftragID)
                            .OrderByDescending(x => x.IstPrimaer)
                            .Select(x => x.Debitor.Firmenname.Name1).FirstOrDefault();
                    }
                    vars.Add("Auftraggeber", string.IsNullOrEmpty(auftraggeberBericht) ? "keine Angabe" : auftraggeberBericht);
                    {
                        // Reads the result record that belongs to the whole registration. A null
                        // TeilnahmeverlaufAbschnittID marks a record that is not tied to a
                        // section. If several such rows exist, only the first one is used.
                        var berichte = db.Massnahmeergebnisse
                            .Where(x => x.TeilnahmeverlaufID == TnData.ActiveRegistration.ID &&
                                        x.TeilnahmeverlaufAbschnittID == null)
                            .Select(x => new
                            {
                                x.MassnahmzielErreicht,
                                x.ZielNichtErreichtGrund,
                                x.AussagenVermittlungsfaehigkeit,
                                x.Kurzbeurteilung
                            })
                            .FirstOrDefault();
                        // With no record, Ergebnis is false and the three text fields below are
                        // empty strings.
                        vars.Add("Ergebnis", berichte?.MassnahmzielErreicht ?? false);
                        // Null and empty texts are both collapsed to string.Empty, so the template
                        // never receives null for these keys.
                        vars.Add("Begruendung",
                            berichte == null || string.IsNullOrEmpty(berichte.ZielNichtErreichtGrund)
                                ? string.Empty
                                : berichte.ZielNichtErreichtGrund);
                        vars.Add("BerufsbezogeneFeststellung",
                            berichte == null || string.IsNullOrEmpty(berichte.AussagenVermittlungsfaehigkeit)
                                ? string.Empty
                                : berichte.AussagenVermittlungsfaehigkeit);
                        // The key is spelled "Teilnehmerberurteilung", and the template has to use
                        // that exact spelling.
                        vars.Add("Teilnehmerberurteilung",
                            berichte == null || string.IsNullOrEmpty(berichte.Kurzbeurteilung)
                                ? string.Empty
                                : berichte.Kurzbeurteilung);
                    }
                    break;
                case FormularEnum.Anmeldung_IntKurs:
                case FormularEnum.Anmeldung_Leistung:
                case FormularEnum.Hko_Antrag:
                case FormularEnum.Einladung_Orientierungskurs:
                    // This is a direct cast, so a Daten of another non-null type throws
                    // InvalidCastException. A null Daten passes, and the null-conditional reads
                    // below then fall back to defaults.
                    var BamfAnmeldedaten = (BamfAnmeldedatenPageViewModel) Daten;
                    // The file number and the personal code are taken from the participant's
                    // reference numbers through MainModule.GetReferenzNr, with null passed as the
                    // third argument.
                    vars.Add("Tn.Az.Aktenzeichen",MainModule.GetReferenzNr(RefNrArten.Fremdaz, TnData.Data, null));
                    vars.Add("Tn.Az.Quelle","XXX");
                    vars.Add("Tn.Personenkennziffer",MainModule.GetReferenzNr(RefNrArten.OEkurs, TnData.Data, null));
                    // Each address field becomes an empty string when the participant has no main
                    // address. Every key is therefore present whether or not an address exists.
                    vars.Add("Tn.Straße", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Strasse : "");
                    vars.Add("Tn.Zustellzusatz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Zustellzusatz : "");
                    vars.Add("Tn.Plz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Plz : "");
                    vars.Add("Tn.Ort", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Ort : "");
                    vars.Add("Tn.Geburtsort",TnData.Data.Geburtsort);
                    vars.Add("Tn.Geburtsdatum", new WritableTuple<object, LlFieldType>
                    {
                        Item1 = TnData.Data.Geburtsdatum,
                        Item2 = LlFieldType.Date
                    });
                    vars.Add("Tn.Geburtsname",TnData.Data.Geburtsname);
                    // Nationalities are joined by appending each country adjective plus ", ".
                    // Example: the adjectives "deutsch" and "italienisch" build "deutsch,
                    // italienisch, ", and TrimEnd strips the trailing comma and space to give
                    // "deutsch, italienisch". With no entries the result is "".
                    var staatsangehörigkeiten = "";
                    foreach (var eintrag in TnData.Staatsangehörigkeiten)
                    {
                        staatsangehörigkeiten += $"{eintrag.Land.Adjektiv}, ";
                    }
                    vars.Add("Tn.Staatsangehörigkeit",staatsangehörigkeiten.TrimEnd(", ".ToCharArray()));
                    vars.Add("Tn.Telefon1",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon1 : "");
                    vars.Add("Tn.Telefon2",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon2 : "");
                    vars.Add("Tn.Mobil1",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil1 : "");
                    vars.Add("Tn.Mobil2",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil2 : "");
                    // SingleOrDefault expects at most one info row per participant and throws if
                    // there are more. Only the five benefit flags are fetched.
                    var datenTeilnehmerZusatz = db.TeilnehmerInfos
                        .Where(x => x.TeilnehmerID == TnData.ID)
                        .Select(x => new
                        {
                            x.ALGI,
                            x.ALGIbis,
                            x.ALGII,
                            x.Sozialhilfe,
                            x.Härtefall
                        })
                        .SingleOrDefault();
                    // The reference date for the unemployment-benefit check is the BAMF
                    // registration date, or the current time when there is no school data or no
                    // Daten.
                    var now = BamfAnmeldedaten?.Schulisch?.BamfAnmeldedatum ?? DateTime.Now;
                    // Without an info row, all four benefit flags are reported as false.
                    if (datenTeilnehmerZusatz != null)
                    {
                        // SGB III counts only when ALGI is true and its end date is not before the
                        // reference date. A missing end date falls back to DateTime.Now, which is
                        // read after the reference date was taken. When there is also no
                        // registration date, the result is therefore true. With a registration
                        // date in the future and no end date, the result is false.
                        vars.Add("Tn.LeistungenSGBIII",
                            datenTeilnehmerZusatz.ALGI == true && (datenTeilnehmerZusatz.ALGIbis ?? DateTime.Now) >= now);
                        // Nullable flags default to false so that the template always gets a
                        // boolean.
                        vars.Add("Tn.LeistungenSGBII",
                            datenTeilnehmerZusatz.ALGII ?? false);
                        vars.Add("Tn.LeistungenSGBXII",
                            datenTeilnehmerZusatz.Sozialhilfe ?? false);
                        vars.Add("Tn.Härtefall",
                            datenTeilnehmerZusatz.Härtefall ?? false);
                    }
                    else
                    {
                        vars.Add("Tn.LeistungenSGBIII",false);
                        vars.Add("Tn.LeistungenSGBII",false);
                        vars.Add("Tn.LeistungenSGBXII",false);
                        vars.Add("Tn.Härtefall",false);
                    }

                    // Without school data, every education, course and test key is still added, as
                    // null, false or "". The tuples keep their field type even when their value is
                    // null, so templates that expect these variables still find them with the
                    // right type.
                    if (BamfAnmeldedaten?.Schulisch == null)
                    {
                        vars.Add("Tn.EntgeltGrenze", false);
                        vars.Add("Kurs.Anmeldedatum", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Kurs.AntragKostenbefreiung", false);
                        vars.Add("Kurs.Kursabschnitt", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Kurs.Kursart", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Numeric
                        });
                        // The description falls back to the NochNichtZugeordnet level, while the
                        // code itself is left empty.
                        var iscedLevel = ISCEDLevels.NochNichtZugeordnet;
                        vars.Add("Bildung.IscedLevel.Code", "");
                        vars.Add("Bildung.IscedLevel.Beschreibung", iscedLevel.GetEnumDescription());
                        vars.Add("Bildung.AnzahlSchuljahre", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Bildung.Muttersprache", "");
                        vars.Add("Bildung.Niederschwellig", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Boolean
                        });
                        vars.Add("Bildung.Schreibkundigkeit", "");
                        vars.Add("Bildung.Sprachlevel", "");
                        vars.Add("Test.Träger.Anzeigename", "");
                        vars.Add("Test.Träger.Ort", "");
                        vars.Add("Test.Träger.Kennziffer", "");
                        vars.Add("Test.Datum", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Test.ExternerTräger", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = false,
                            Item2 = LlFieldType.Boolean
                        });
                        vars.Add("Test.Status", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Test.Verzicht", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = false,
                            Item2 = LlFieldType.Boolean
                        });
                    }
                    else
                    {
                        // Filled from the school data of the registration view model, and a
                        // missing entry for the income limit becomes false.
                        vars.Add("Tn.EntgeltGrenze",
                            BamfAnmeldedaten.Schulisch.BamfEntgeltUnterhalbGrenze ?? false);
                        vars.Add("Kurs.Anmeldedatum", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfAnmeldedatum,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Kurs.AntragKostenbefreiung",BamfAnmeldedaten.Schulisch.BamfAntragKostenbefreiung);
                        vars.Add("Kurs.Kursabschnitt",new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfKursabschnitt,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Kurs.Kursart",new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfKursart,
                            Item2 = LlFieldType.Numeric
                        });
                        // Starts from NochNichtZugeordnet and replaces it only when a level string
                        // was entered.
                        var iscedLevel = ISCEDLevels.NochNichtZugeordnet;
                        if (!string.IsNullOrEmpty(BamfAnmeldedaten.Schulisch.IscedLevel))
                        {
                            // Takes the first enum member, in declaration order, whose code
                            // matches the entered level. If the code is longer than the input, the
                            // input has to equal the code's leading characters; otherwise the two
                            // must be equal exactly. Example: the input "AB" matches a code "ABC"
                            // by prefix and a code "AB" exactly, but it never matches a code "A".
                            // The comparison is case-sensitive. When nothing matches,
                            // FirstOrDefault returns the enum's zero value.
                            iscedLevel = Enum.GetValues(typeof(ISCEDLevels))
                                .OfType<ISCEDLevels>()
                                .Where(e =>
                                {
                                    var code = e.GetEnumCode();
                                    if (code.Length > BamfAnmeldedaten.Schulisch.IscedLevel.Length)
                                    {
                                        return BamfAnmeldedaten.Schulisch.IscedLevel ==
                                               code[..BamfAnmeldedaten.Schulisch.IscedLevel.Length];
                                    }

                                    return BamfAnmeldedaten.Schulisch.IscedLevel == code;
                                })
                                .FirstOrDefault();
                        }

                        // The printed code is the raw input in upper case. The null-conditional
                        // keeps a null input as null.
                        vars.Add("Bildung.IscedLevel.Code",BamfAnmeldedaten.Schulisch.IscedLevel?.ToUpper());
                        vars.Add("Bildung.IscedLevel.Beschreibung",iscedLevel.GetEnumDescription());
                        // The school-years count and the low-threshold flag are passed as typed
                        // numeric and boolean fields.
                        vars.Add("Bildung.AnzahlSchuljahre",new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.AnzahlSchuljahre,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Bildung.Muttersprache",BamfAnmeldedaten.Schulisch.Muttersprache);
                        vars.Add("Bildung.Niederschwellig",new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.Niederschwellig,
                            Item2 = LlFieldType.Boolean
                        });
                        // The stored number is cast to Schreibkundigkeiten and printed as its
                        // description. A missing value gives null here, while the branch without
                        // school data uses "".
                        vars.Add("Bildung.Schreibkundigkeit",
                            BamfAnmeldedaten.Schulisch.Schreibkundigkeit.HasValue
                                ? ((Schreibkundigkeiten) BamfAnmeldedaten.Schulisch.Schreibkundigkeit.Value).GetEnumDescription()
                                : null);
                        // An empty language entry prints as "", which skips the enum lookup.
                        if (string.IsNullOrEmpty(BamfAnmeldedaten.Schulisch.Sprachkundigkeit))
                        {
                            vars.Add("Bildung.Sprachlevel","");
                        }
                        else
                        {
                            // Uses the same prefix-or-exact code matching as the ISCED lookup,
                            // here over Sprachlevels. An unmatched code falls back to the enum's
                            // zero value.
                            var sprachkundigkeit = Enum.GetValues(typeof(Sprachlevels)).OfType<Sprachlevels>().Where(e =>
                            {
                                var code = e.GetEnumCode();
                                if (code.Length > BamfAnmeldedaten.Schulisch.Sprachkundigkeit.Length)
                                {
                                    return BamfAnmeldedaten.Schulisch.Sprachkundigkeit ==
                                           code[..BamfAnmeldedaten.Schulisch.Sprachkundigkeit.Length];
                                }

                                return BamfAnmeldedaten.Schulisch.Sprachkundigkeit == code;
                            }).FirstOrDefault();
                            // The level description and SprachkundigkeitExt are joined with no
                            // separator between them.
                            vars.Add("Bildung.Sprachlevel",
                                $"{sprachkundigkeit.GetEnumDescription()}{BamfAnmeldedaten.Schulisch.SprachkundigkeitExt}");
                        }

                        // The external test provider is loaded only when the external flag is set
                        // and an ID is stored. Otherwise the three provider fields are empty
                        // strings.
                        if (BamfAnmeldedaten.Schulisch.BamfTestExtern &&
                            BamfAnmeldedaten.Schulisch.BamfTestExternID.HasValue)
                        {
                            // Single throws if no contact has the stored ID. Including Adressen
                            // loads the addresses with the contact, so the town lookup below runs
                            // on loaded data.
                            var extTestTraeger = db.Kontakte.Include("Adressen").Single(a =>
                                a.ID == BamfAnmeldedaten.Schulisch.BamfTestExternID);
                            vars.Add("Test.Träger.Anzeigename",
                                extTestTraeger.Anzeigename);
                            // The provider's town comes from its single non-deleted main address.
                            // It is null when there is none, and SingleOrDefault throws when there
                            // are several.
                            vars.Add("Test.Träger.Ort",
                                extTestTraeger.Adressen.Where(a => a.IstHauptanschrift && !a.TechDaten.Geloescht)
                                    .Select(a => a.Anschrift.Ort).SingleOrDefault());
                            // The provider code is read from its reference numbers, with "--"
                            // passed as the third argument.
                            vars.Add("Test.Träger.Kennziffer",
                                MainModule.GetReferenzNr(RefNrArten.OEkurs, extTestTraeger, "--"));
                        }
                        else
                        {
                            vars.Add("Test.Träger.Anzeigename","");
                            vars.Add("Test.Träger.Ort","");
                            vars.Add("Test.Träger.Kennziffer","");
                        }

                        // The test date, the external flag, the status and the waiver are passed
                        // as typed fields straight from the school data.
                        vars.Add("Test.Datum", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfTestdatum,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Test.ExternerTräger", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfTestExtern,
                            Item2 = LlFieldType.Boolean
                        });
                        vars.Add("Test.Status", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfTestStatus,
                            Item2 = LlFieldType.Numeric
                        });
                        vars.Add("Test.Verzicht", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedaten.Schulisch.BamfTestVerzicht,
                            Item2 = LlFieldType.Boolean
                        });
                    }
                    // The course provider fields always describe the active client of the
                    // application. They are added whatever school data exists.
                    vars.Add("Kurs.Träger.Anzeigename",MainModule.ActMandant.Anzeigename);
                    // The town comes from the client's single non-deleted main address.
                    // SingleOrDefault throws if more than one address qualifies.
                    vars.Add("Kurs.Träger.Ort", MainModule.ActMandant.Adressen.Where(a => a.IstHauptanschrift && !a.TechDaten.Geloescht).Select(a=>a.Anschrift.Ort).SingleOrDefault());
                    vars.Add("Kurs.Träger.Kennziffer",MainModule.GetReferenzNr(RefNrArten.OEkurs, MainModule.ActMandant, "--"));
                    
                    // The course number and the course location need an active registration with
                    // an order. Without them, only an empty address object is supplied.
                    if (TnData.ActiveRegistration != null && TnData.ActiveRegistration.Auftrag != null)
                    {
                        // Finds the listing entry for the BAMF course identifier type. Single
                        // throws unless exactly one entry has that EnumID.
                        var refNrArt = Enumerations.Listings.ReferenzNrArten.Single(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.BamfKurskennung);
                        // Reads the order's non-deleted reference number of that type without
                        // change tracking. A missing number gives string.Empty, and more than one
                        // row makes SingleOrDefault throw.
                        vars.Add("Kurs.Kursnummer",
                            db.Referenznummern.AsNoTracking()
                                .Where(x => x.AuftragID == TnData.ActiveRegistration.AuftragID && x.ArtID == refNrArt.ID && x.TechDaten.Geloescht == false)
                                .Select(x => x.Wert)
                                .SingleOrDefault() ?? string.Empty);
                        // When the order has a loaded location, its address object is passed as
                        // the course location. The value is an address object, not a formatted
                        // string.
                        if (TnData.ActiveRegistration.Auftrag.Standort != null)
                        {
                            vars.Add("Kurs.Kursortanschrift",
                                TnData.ActiveRegistration.Auftrag.Standort.Anschrift);
                        }
                        else
                        {
                            // Otherwise the location is searched among the client's company
                            // addresses by the order's StandortID. DefaultIfEmpty supplies an
                            // empty AdressenType, so First always succeeds and the key is always
                            // set.
                            var org = MainModule.ActMandant.Adressen.OfType<FirmenAdressen>().Where(ad =>
                                    TnData.ActiveRegistration.Auftrag.StandortID == ad.ID)
                                .Select(ad => ad.Anschrift)
                                .DefaultIfEmpty(new AdressenType())
                                .First();
                            vars.Add("Kurs.Kursortanschrift",
                                org);
                        }
                    }
                    else
                    {
                        vars.Add("Kurs.Kursortanschrift",
                            new AdressenType());
                    }
                    break;
                case FormularEnum.Nachweis_Konversion:
                case FormularEnum.Nachweis_Leistung:
                case FormularEnum.Nachweis_Leistung_Pa:
                case FormularEnum.Nachweis_Niederschwellig:
                case FormularEnum.Nachweis_Partizipation:
                case FormularEnum.Nachweis_Stadtteilmütter:
                case FormularEnum.Nachweis_Neutral:
                case FormularEnum.Nachweis_Neutral_Det:
                case FormularEnum.Nachweis_Teilzeit:
                case FormularEnum.TeilAghNachweis:
                    // The proof forms repeat the participant block of the registration forms, but
                    // they add no education or test data and only two course fields.
                    var BamfAnmeldedatenN = (BamfAnmeldedatenPageViewModel) Daten;
                    // The Aktenzeichen source is written as the fixed literal "XXX", the same as
                    // in the registration forms.
                    vars.Add("Tn.Az.Aktenzeichen",MainModule.GetReferenzNr(RefNrArten.Fremdaz, TnData.Data, null));
                    vars.Add("Tn.Az.Quelle","XXX");
                    vars.Add("Tn.Straße",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Strasse : "");
                    vars.Add("Tn.Zustellzusatz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Zustellzusatz : "");
                    vars.Add("Tn.Plz",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Plz : "");
                    vars.Add("Tn.Ort",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Ort : "");
                    vars.Add("Tn.Geburtsort",TnData.Data.Geburtsort);
                    vars.Add("Tn.Geburtsdatum", new WritableTuple<object, LlFieldType>
                    {
                        Item1 = TnData.Data.Geburtsdatum,
                        Item2 = LlFieldType.Date
                    });
                    vars.Add("Tn.Geburtsname",TnData.Data.Geburtsname);
                    // Nationalities are joined and trimmed the same way as above, for example
                    // "deutsch, italienisch".
                    var staat = "";
                    foreach (var s in  TnData.Staatsangehörigkeiten)
                    {
                        staat += $"{s.Land.Adjektiv}, ";
                    }
                    vars.Add("Tn.Staatsangehörigkeit",staat.TrimEnd(", ".ToCharArray()));
                    vars.Add("Tn.Telefon1",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon1 : "");
                    vars.Add("Tn.Telefon2",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Telefon2 : "");
                    vars.Add("Tn.Mobil1",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil1 : "");
                    vars.Add("Tn.Mobil2",TnData.HauptAdresse != null ? TnData.HauptAdresse.Kommunikation.Mobil2 : "");
                    // The same single-row benefit lookup as above; it throws if there is more than
                    // one info row.
                    var datenTeilnehmerZusatzN = db.TeilnehmerInfos
                        .Where(x => x.TeilnehmerID == TnData.ID)
                        .Select(x => new
                        {
                            x.ALGI,
                            x.ALGIbis,
                            x.ALGII,
                            x.Sozialhilfe,
                            x.Härtefall
                        })
                        .SingleOrDefault();
                    // Here Daten must not be null, because Schulisch is read without a null check
                    // on the view model itself. Only missing school data falls back to
                    // DateTime.Now.
                    var nowN = BamfAnmeldedatenN.Schulisch?.BamfAnmeldedatum ?? DateTime.Now;
                    if (datenTeilnehmerZusatzN != null)
                    {
                        // Same rule as for the registration forms: ALGI has to be set, and its end
                        // date (or now, if missing) must not be before the reference date.
                        vars.Add("Tn.LeistungenSGBIII",
                            datenTeilnehmerZusatzN.ALGI == true && (datenTeilnehmerZusatzN.ALGIbis ?? DateTime.Now) >= nowN);
                        vars.Add("Tn.LeistungenSGBII",
                            datenTeilnehmerZusatzN.ALGII ?? false);
                        vars.Add("Tn.LeistungenSGBXII",
                            datenTeilnehmerZusatzN.Sozialhilfe ?? false);
                        vars.Add("Tn.Härtefall",
                            datenTeilnehmerZusatzN.Härtefall ?? false);
                    }
                    else
                    {
                        vars.Add("Tn.LeistungenSGBIII",false);
                        vars.Add("Tn.LeistungenSGBII",false);
                        vars.Add("Tn.LeistungenSGBXII",false);
                        vars.Add("Tn.Härtefall",false);
                    }

                    // The income-limit flag is false when there is no school data.
                    vars.Add("Tn.EntgeltGrenze",
                        BamfAnmeldedatenN.Schulisch?.BamfEntgeltUnterhalbGrenze ?? false);
                    // The client's name, town and code are filled the same way as for the
                    // registration forms.
                    vars.Add("Kurs.Träger.Anzeigename",MainModule.ActMandant.Anzeigename);
                    vars.Add("Kurs.Träger.Ort",MainModule.ActMandant.Adressen.Where(a => a.IstHauptanschrift && !a.TechDaten.Geloescht).Select(a=>a.Anschrift.Ort).SingleOrDefault());
                    vars.Add("Kurs.Träger.Kennziffer",MainModule.GetReferenzNr(RefNrArten.OEkurs, MainModule.ActMandant, "--"));
                    // The registration date and the fee exemption come from the school data.
                    // Without it they are a null typed date and false.
                    if (BamfAnmeldedatenN.Schulisch != null)
                    {
                        vars.Add("Kurs.Anmeldedatum", new WritableTuple<object, LlFieldType>
                        {
                            Item1 = BamfAnmeldedatenN.Schulisch.BamfAnmeldedatum,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Kurs.AntragKostenbefreiung", BamfAnmeldedatenN.Schulisch.BamfAntragKostenbefreiung);
                    }
                    else
                    {
                        vars.Add("Kurs.Anmeldedatum",new WritableTuple<object, LlFieldType>
                        {
                            Item1 = null,
                            Item2 = LlFieldType.Date
                        });
                        vars.Add("Kurs.AntragKostenbefreiung",false);
                    }
                    break;
                // The insert file gets only the participant's address and birth data, with no
                // reference numbers or course data.
                case FormularEnum.Einlagedatei:
                    vars.Add("Tn.Straße",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Strasse : "");
                    vars.Add("Tn.Zustellzusatz", TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Zustellzusatz : "");
                    vars.Add("Tn.Plz",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Plz : "");
                    vars.Add("Tn.Ort",TnData.HauptAdresse != null ? TnData.HauptAdresse.Anschrift.Ort : "");
                    vars.Add("Tn.Geburtsort",TnData.Data.Geburtsort);
                    vars.Add("Tn.Geburtsdatum", new WritableTuple<object, LlFieldType>
                    {
                        Item1 = TnData.Data.Geburtsdatum,
                        Item2 = LlFieldType.Date
                    });
                    break;
                case FormularEnum.Tnliste_Massnahmebericht:
                case FormularEnum.Anwesenheitsliste_Massnahmebericht:
                    // The course report lists expect Daten to be the report data object. The cast
                    // throws on any other non-null type.
                    var maßnahmeData = (DatenAghMaßnahmebericht) Daten;
                    vars.Add("Auftrag.Bezeichnung",maßnahmeData.Leistungstitel);
                    vars.Add("Auftrag.Nummer",maßnahmeData.AghNummer);
                    vars.Add("Auftrag.Teilnehmeranzahl",maßnahmeData.Teilnehmer);
                    // The period bounds are added as raw values without a date tag, unlike the
                    // typed dates used elsewhere.
                    vars.Add("Auftrag.Zeitraum.Von",maßnahmeData.Zeitraum.Von);
                    vars.Add("Auftrag.Zeitraum.Bis",maßnahmeData.Zeitraum.Bis);
                    // The location is the postcode and the town joined by ConcatString with a
                    // space. It is an empty string when the report has no location.
                    vars.Add("Auftrag.Ort",
                        maßnahmeData.Standort == null
                            ? ""
                            : maßnahmeData.Standort.Anschrift.Plz.ConcatString(
                                maßnahmeData.Standort.Anschrift.Ort, " "));
                    break;
            }

            // The dictionary holds the user variables plus whatever the form group added. Forms
            // outside the cases above get only the user variables.
            return vars;
        }
    }
}
