/*
 * Static mapping helpers that turn source values into the fields and enum values of the PISA data
 * types used by the adapters. Ids are built as pipe-separated strings made of a type prefix, the
 * database name and the numeric id. Gender, marital status, language level, driving licences and
 * working times are mapped from numbers or comma-separated text to enums, with fixed fallbacks,
 * exceptions or silent skipping for unknown values. GetDataTypeFileName maps each PISA type to a
 * short lowercase name. The class holds no state, so its methods can be called in any order.
 */
using Priletra.renvaren.AdapterModels;
using Priletra.renvaren.Controllers;
using Priletra.renvaren.Data.Stammdaten;
using Priletra.renvaren.Data.Subadmin;
using Priletra.renvaren.Data.Teilnehmer;
using System.Text;

namespace Priletra.renvaren.Adapters {
    public class Converter
    {
        internal static string? PersonIDConvert(string DatabaseName, IPerson? Person)
        {
            // Delegates to the int overload with Person.ID.
            return PersonIDConvert(DatabaseName, Person.ID);
        }
        internal static string? PersonIDConvert(string DatabaseName, int PersonID)
        {
            // Example: database "db" and id 42 give "PID|db|42". The TNVID, AID and SID builders
            // below follow the same pattern with another prefix.
            return $"PID|{DatabaseName}|{PersonID}".TrimString(255);
        }

        internal static string? TnvIDConvert(int ID)
        {
            // Unlike the other id builders, this one always reads the database name from
            // Configuration.
            return $"TNVID|{Configuration.DatabaseName}|{ID}".TrimString(255);
        }

        internal static string? AuftragIDConvert(string DatabaseName, IAuftrag Auftrag)
        {
            return $"AID|{DatabaseName}|{Auftrag.ID}".TrimString(255);
        }

        internal static string? StandortIDConvert(string DatabaseName, IAdresse? Address)
        {
            if(Address == null) { throw new ArgumentNullException("Location-Address is NULL!"); }
            var lid = $"SID|{DatabaseName}|{Address.ID}";
            // The untrimmed id and the address go to TransferController.CheckLocation before the
            // id is returned, a step the int overload below does not take.
            TransferController.CheckLocation(lid, Address);
            return lid.TrimString(255);
        }

        public static string? StandortIDConvert(string DatabaseName, int AddressID)
        {
            // Builds the same SID string without the location check.
            var lid = $"SID|{DatabaseName}|{AddressID}";
            return lid.TrimString(255);
        }

        internal static PISARenvarenteilnehmerSPRACHENFELD? SpracheBewerberConvert(ISprache Sprache)
        {
            // Enum.TryParse matches the language name against the field enum by name. No match
            // returns null, so callers can drop that language.
            if (Enum.TryParse(Sprache.Bezeichnung, out PISARenvarenteilnehmerSPRACHENFELD field))
            {
                return field;
            }
            return null;
        }

        internal static PISARenvarenteilnehmerSPRACHENWERT SprachwertBewerberConvert(ISprache Sprache)
        {
            // Level mapping: null and 0 give minimal, 1 gives kommunikationsfähig, 2 gives
            // verhandlungssicher, and 3 and 4 give perfekt.
            switch (Sprache.Ausprägung)
            {
                case null:
                case 0:
                    return PISARenvarenteilnehmerSPRACHENWERT.minimal;

                case 1:
                    return PISARenvarenteilnehmerSPRACHENWERT.kommunikationsfähig;

                case 2:
                    return PISARenvarenteilnehmerSPRACHENWERT.verhandlungssicher;

                case 3:
                case 4:
                    return PISARenvarenteilnehmerSPRACHENWERT.perfekt;

            }
            // Any other level, such as 5 or -1, ends in NotSupportedException rather than a
            // fallback.
            throw new NotSupportedException($"Speechlevel '{Sprache.Ausprägung}' missing!");
        }

        internal static string TätigkeitenBewerberConvert(ITätigkeit Tätigkeit)
        {
            // Example: Bezeichnung "Lager" and Auspraegung 2 give "Lager/2"; a null part becomes
            // an empty string in the concatenation.
            return Tätigkeit.Bezeichnung + "/" + Tätigkeit.Auspraegung;
        }

        internal static string[]? BerufeBewerberConvert(string[]GesuchteBerufe)
        {
            // Returns the same array instance unchanged.
            return GesuchteBerufe;
        }

        internal static PISARenvarenteilnehmerFUEHRERSCHEIN[] FührerscheinBewerberConvert(string? Fahrerlaubnisklassen, bool HatPkw)
        {
            List<PISARenvarenteilnehmerFUEHRERSCHEIN> lics = new List<PISARenvarenteilnehmerFUEHRERSCHEIN>();

            if (HatPkw)
            {
                // BesitztPKW is added first, independent of the listed classes.
                lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.BesitztPKW);
            }

            if (!string.IsNullOrEmpty(Fahrerlaubnisklassen))
            {
                // Spaces are removed before splitting, so "B, BE ,C1" gives B, BE and C1. Matching
                // is case-sensitive, unknown tokens are ignored, and a repeated class is added
                // again.
                var liStr = Fahrerlaubnisklassen.Replace(" ", "").Split(",");
                foreach (var li in liStr)
                {
                    switch (li)
                    {
                        // T and AM both map to the same class T value.
                        case "T":
                        case "AM":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseT);
                            break;

                        case "A1":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseA1); break;

                        case "A2":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseAb); break;

                        case "A":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseAu); break;

                        case "B":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseB); break;

                        case "BE":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseBE); break;

                        case "C1":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseC1); break;

                        case "C1E":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseC1E); break;

                        case "C":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseC); break;

                        case "CE":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseCE); break;

                        case "D1":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseD1); break;

                        case "D1E":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseD1E); break;

                        case "D":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseD); break;

                        case "DE":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseDE); break;

                        case "L":
                            lics.Add(PISARenvarenteilnehmerFUEHRERSCHEIN.FuehrerscheinKlasseL); break;
                    }
                }
            }
            return lics.ToArray();
        }

        internal static string? AnsprechpartnerBaConvert(IPersonSmall? AnsprechpartnerBA)
        {
            // Null input gives null, whereas a contact with no usable parts gives an empty string.
            if (AnsprechpartnerBA == null) { return null; }
            // Example: Anrede "Frau", Nachname "Muster", Telefon "123" and no e-mail give "Frau
            // Muster" and "Telefon: 123" on separate lines.
            string c1 = (string.IsNullOrEmpty(AnsprechpartnerBA.Anrede) ? string.Empty : AnsprechpartnerBA.Anrede + " ") + AnsprechpartnerBA.Nachname;
            string c2 = (string.IsNullOrEmpty(AnsprechpartnerBA.Telefon) ? string.Empty : "Telefon: " + AnsprechpartnerBA.Telefon) ?? "";
            string c3 = (string.IsNullOrEmpty(AnsprechpartnerBA.EMail) ? string.Empty : "E-Mail: " + AnsprechpartnerBA.EMail) ?? "";
            var sb = new StringBuilder();
            // Each present part is written with AppendLine, so a non-empty result ends with a line
            // break.
            if (!string.IsNullOrEmpty(c1))
            {
                sb.AppendLine(c1);
            }
            if (!string.IsNullOrEmpty(c2))
            {
                sb.AppendLine(c2);
            }
            if (!string.IsNullOrEmpty(c3))
            {
                sb.AppendLine(c3);
            }
            return sb.ToString();
        }

        public static string GetDataTypeFileName(Type typ)
        {
            // The comparison is by exact type; a subclass or any other type ends in
            // ArgumentException.
            if (typ == typeof(Data.Stammdaten.PISA))
            {
                return "stammdaten";
            }
            if (typ == typeof(Data.Subadmin.PISA))
            {
                return "subadmin";
            }
            if (typ == typeof(Data.SubadminTn.PISA))
            {
                return "subadmintn";
            }
            if (typ == typeof(Data.Projekt.PISA))
            {
                return "projekt";
            }
            if (typ == typeof(Data.Teilnehmer.PISA))
            {
                return "teilnehmer";
            }
            throw new ArgumentException("DataTypeFileName-Type missing!");
        }

        internal static PISARenvarensubadminGESCHLECHT GeschlechtSubAdminConvert(int? Value)
        {
            if (Value.HasValue)
            {
                // Values below 2 are cast to the enum directly; null and values of 2 or more fall
                // back to Item0.
                return Value < 2 ? (PISARenvarensubadminGESCHLECHT)Value.Value : PISARenvarensubadminGESCHLECHT.Item0;
            }
            return PISARenvarensubadminGESCHLECHT.Item0;
        }

        internal static renvarenstammdatenGESCHLECHT GeschlechtTeilnehmerConvert(int? Value)
        {
            if (Value.HasValue)
            {
                // Same mapping as the subadmin converter, applied to the master-data gender enum.
                return Value < 2 ? (renvarenstammdatenGESCHLECHT)Value.Value : renvarenstammdatenGESCHLECHT.Item0;
            }
            return renvarenstammdatenGESCHLECHT.Item0;
        }

        internal static PISARenvarenteilnehmerGESCHLECHT GeschlechtBewerberConvert(int? Value)
        {
            if (Value.HasValue)
            {
                // The number is inverted before the cast, so 0 gives enum value 1 and 1 gives 0.
                // Null and values of 2 or more give Item1.
                return Value < 2 ? (PISARenvarenteilnehmerGESCHLECHT)(1 - Value.Value) : PISARenvarenteilnehmerGESCHLECHT.Item1;
            }
            return PISARenvarenteilnehmerGESCHLECHT.Item1;
        }

        internal static renvarenstammdatenFAMILIENSTAND FamilienstandConvert(string Value)
        {
            // Input is lowercased and stripped of spaces before parsing, so "Ledig" matches ledig.
            // Empty or unmatched input also falls back to ledig.
            if (!string.IsNullOrEmpty(Value) && Enum.TryParse(Value.ToLower().Replace(" ", ""), out renvarenstammdatenFAMILIENSTAND result))
            {
                return result;
            }
            return renvarenstammdatenFAMILIENSTAND.ledig;
        }

        internal static PISARenvarenteilnehmerARBEITSZEIT[] ArbeitszeitBewerberConverter(string Arbeitszeiten)
        {
            List<PISARenvarenteilnehmerARBEITSZEIT> workTimes = new List<PISARenvarenteilnehmerARBEITSZEIT>();
            if (!string.IsNullOrEmpty(Arbeitszeiten))
            {
                // Tokens are split the same way as licence classes; unknown or differently cased
                // tokens are dropped.
                var liStr = Arbeitszeiten.Replace(" ", "").Split(",");
                foreach (var li in liStr)
                {
                    switch (li)
                    {
                        case "Praktikum":
                            workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.Praktikum);
                            break;

                        case "Arbeitsplatz":
                        // Arbeitsplatz and Vollzeit both map to Vollzeit, and only this value is
                        // checked for duplicates: "Vollzeit,Arbeitsplatz,Teilzeit,Teilzeit" gives
                        // Vollzeit, Teilzeit, Teilzeit.
                        case "Vollzeit":
                            if (!workTimes.Contains(PISARenvarenteilnehmerARBEITSZEIT.Vollzeit))
                            {
                                workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.Vollzeit);
                            }
                            break;

                        case "Teilzeit":
                            workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.Teilzeit); break;

                        case "MiniJob":
                            workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.MiniJob); break;

                        case "FreieMitarbeit":
                            workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.FreieMitarbeit); break;

                        case "Ausbildungsplatz":
                            workTimes.Add(PISARenvarenteilnehmerARBEITSZEIT.Ausbildungsplatz); break;
                    }
                }
            }
            return workTimes.ToArray();
        }
    }
}
