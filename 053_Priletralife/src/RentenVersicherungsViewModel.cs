/*
 * Exposes a person's pension insurance data from a PersonInfoViewModel to bindings, and checks the
 * insurance number. The string fields are parsed from and written back to the wrapped object. RVNr
 * and RVBereichsnummer are coupled: the area number is derived from the insurance number when none
 * is stored, and it follows a new insurance number while it still matches the old one. IsDRVBund
 * caches a reflection lookup that every area-number change resets. Birth date, birth-name initial
 * and gender are loaded lazily from the database for the obsolete check in RVNrWarnung, which uses
 * CalcPrüfziffer.
 */
using ConcurrentDataLocking;
using KBSTools.DLMS;
using Raldero.Components.Forms;
using Raldero.Components.UI;
using Priletra.Content.CalcCostPrognose;
using Priletra.life.Calendar;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Personen.WeitereInfos.ViewModels;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Priletra.life
{
    public class RentenVersicherungsViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Twelve factors, used in order by CalcPrüfziffer: one for each of ten digit positions and
        /// two for the letter position.
        /// </summary>
        private static int[] PrüfsummenMultiplikatoren =  new int[]{ 2, 1, 2, 5, 7, 1, 2, 1, 2, 1, 2, 1 };


        /// <summary>
        /// Each Convert call wraps the PersonInfoViewModel in a new instance, so cached values such
        /// as _IsDRVBund and _RvPersonData live only as long as that wrapper.
        /// </summary>
        public static IValueConverter Converter { get; set; } = new Personeninfo2RentenVersicherungsViewModelConverter();

        [FROM(QBASE.PersonenBase)]
        [WHERE(QBASE.PersonenBase, "ID =", " @p0 ")]
        private class LoadRVData : LoadClassBase
        {
            [COLUMN(QBASE.PersonenBase, "Geburtsdatum")]
            public DateTime? Geburtsdatum { get; set; }

            /// <summary>
            /// Computed in SQL as the upper-cased first letter of the left-trimmed birth name.
            /// </summary>
            [COLUMN("UPPER(SUBSTRING(LTRIM(QBASE.PersonenBase.Geburtsname), 1, 1))")]
            public string AnfangGeburtsname { get; set; }

            [COLUMN(QBASE.PersonenBase, "Geschlecht")]
            public int? Geschlecht { get; set; }
            
            /// <summary>
            /// Returns null if no person has this ID.
            /// </summary>
            public static LoadRVData FirstOrDefault(QlDataContext db, int TnID)
            {
                return Load<LoadRVData>(db, new object[] { TnID }).FirstOrDefault();
            }

            public static LoadRVData FirstOrDefaultSafe(QlDataContext db, int TnID)
            {
                // Runs the same query through db.ExecuteFunction instead of calling it directly.
                return db.ExecuteFunction(x => FirstOrDefault(x, TnID));
            }
        }


        private class Personeninfo2RentenVersicherungsViewModelConverter : IValueConverter
        {

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                // Any value that is not a PersonInfoViewModel, including null, converts to null.
                if (value is PersonInfoViewModel dArbeitStelle) return new RentenVersicherungsViewModel() { PersonenInfos = dArbeitStelle };
                return null;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return ((RentenVersicherungsViewModel)value)?.PersonenInfos;
            }
        }

        public PersonInfoViewModel PersonenInfos { get; set; }

        public LbrSendViewModel.RV_Träger? RVBereichsnummer
        {
            get
            {
                // The getter has a side effect: if no area number is stored but an insurance
                // number is, the BRNRAD group is parsed out of it and written back to
                // PersonenInfos.
                if (PersonenInfos.RvBereichsnummer == null && !string.IsNullOrWhiteSpace(RVNr))
                {
                    Group NrGroup = LbrSendViewModel.RVNummerRegEx.Match(PersonenInfos.Rentenversicherungsnummer).Groups["BRNRAD"];
                    if (NrGroup.Success && !string.IsNullOrWhiteSpace(NrGroup.Value))
                        PersonenInfos.RvBereichsnummer = NrGroup.Value;
                }
                // The stored string is parsed as an integer and cast to the enum; a stored "04"
                // yields the member with value 4.
                if (PersonenInfos.RvBereichsnummer != null)  return (LbrSendViewModel.RV_Träger)int.Parse(PersonenInfos.RvBereichsnummer);
                return null;
            }
            set
            {
                // Stored as two digits, so 4 becomes "04". The DRV cache is reset because it
                // depends on this value, and RVNr is also announced.
                PersonenInfos.RvBereichsnummer = value == null ? (string)null : ((int)value).ToString("00");
                SetDrvBundNull();
                Changed("RVBereichsnummer");
                Changed("RVNr");

            }
        }

        /// <summary>
        /// Diese Variable findet bewusst kaltblüttig und nachhaltig keinen Hook zu irgendeinem anderen
        /// wert im ViewModel. Wenn es also nach dem setzen der Werte, tatsächlich Auswirkungen auf die anderen Werte gibt
        /// muss ich herausfinden, wer einen Hook drauf haben will....
        /// </summary>
        public void SetDrvBundNull()
        {
            // Clears the IsDRVBund cache so the next read recomputes it from the current area
            // number.
            _IsDRVBund = null;
            Changed("IsDRVBund");
        }

        /// <summary>
        /// Ermittlung der DRV-Bundesträger Kennung.
        /// FieldInfo, GetField und GetCustomAttributes sind so performanceintensiv, weswegen ich es im viewmodel hole
        /// </summary>
        private  bool? _IsDRVBund = null;
        public bool IsDRVBund
        {
            get
            {
                // The reflection lookup runs only while the cache is empty. A null area number, or
                // one with no matching enum field, leaves the cache null, so the lookup is tried
                // again on the next read.
                if (_IsDRVBund is null)
                {
                    if (RVBereichsnummer  != null)
                    {
                        // The field is found by the enum's name; a value with no named member
                        // formats as a number and GetField returns null.
                        var fi =  typeof(LbrSendViewModel.RV_Träger).GetField(RVBereichsnummer.ToString());
                        if (fi != null)
                        {
                            _IsDRVBund= fi.GetCustomAttributes(typeof(DisplayAttribute), false)
                            .OfType<DisplayAttribute>()
                            .Any(x => x.GroupName == "DRV Bund");
                        }
                    }
                }
                if (_IsDRVBund == null )
                    return false;
                else
                    return _IsDRVBund.Value;
            }
        }


        public string Arbeitsgruppe
        {
            get {
                return PersonenInfos.RvATAD;
            }
            set {
                PersonenInfos.RvATAD = value;
                Changed("Arbeitsgruppe");
            }
        }


        public string Maßnahmeart
        {
            get
            {
                return PersonenInfos.RvMSATNR;
            }
            set
            {
                PersonenInfos.RvMSATNR = value;
                Changed("Maßnahmeart");
            }
        }

        public LbrSendViewModel.Leistungsdurchführung? Leistungsdurchführung
        {
            get
            {
                // A missing or non-numeric RvDF reads as null instead of throwing.
                if (string.IsNullOrWhiteSpace(PersonenInfos.RvDF) || !int.TryParse(PersonenInfos.RvDF, out int enumID)) return null;
                return (LbrSendViewModel.Leistungsdurchführung)enumID;
            }
            set
            {
                // Only the last decimal digit of the enum's integer value is stored as a
                // one-character string, for example 3 becomes "3".
                if (value is null)
                    PersonenInfos.RvDF = null;
                else
                    PersonenInfos.RvDF = ((int)value % 10).ToString("0");
                Changed("Leistungsdurchführung");
            }
        }

        /// <summary>
        /// Die primitive Aussage, ob was in der Rentenversicherungsnummer steht oder nicht stehen muss, wird in den ProperthyRule-Systemen aufgrund von Status-Abfragen gefüllt.
        /// </summary>
        public string RVNr 
        { 
            get
            {
                return this.PersonenInfos?.Rentenversicherungsnummer;
            }
            set
            {
                // set PersonenInfos
                // den bestehenden an die RVNr angepassten BereichsnummerWert prüfen
                bool paßtMitDatenbankWert = RVBereichsnummer.HasValue;
                // Reading RVBereichsnummer can itself derive it from the old number. When both an
                // area number and an old insurance number exist, the area number counts as
                // matching only if it equals the old number's BRNRAD. With no old number it counts
                // as matching, and with no area number it does not.
                if (paßtMitDatenbankWert && !string.IsNullOrWhiteSpace(PersonenInfos.Rentenversicherungsnummer))
                {
                    // Prüfung, ob die aktuelle Bereichsnummer zur bisherigen RVNr paßt.
                    Match VarRVNrMatch = LbrSendViewModel.RVNummerRegEx.Match(PersonenInfos.Rentenversicherungsnummer);
                    if (VarRVNrMatch.Success && VarRVNrMatch.Groups["BRNRAD"].Success)
                    {
                        paßtMitDatenbankWert = (int)this.RVBereichsnummer.Value == int.Parse(VarRVNrMatch.Groups["BRNRAD"].Value);
                    }
                }
                // The new number is stored before the area number is updated, so the
                // RVBereichsnummer setter below raises RVNr for the new value.
                PersonenInfos.Rentenversicherungsnummer = value;
                // A matching area number follows the new insurance number: it is cleared for a
                // blank number and re-derived from BRNRAD otherwise. An area number that differs
                // from the old number is kept.
                if (paßtMitDatenbankWert)
                {
                    if (string.IsNullOrWhiteSpace(PersonenInfos.Rentenversicherungsnummer))
                    {
                        this.RVBereichsnummer = null;
                    }
                    else
                    {
                        Match VarRVNrMatch = LbrSendViewModel.RVNummerRegEx.Match(PersonenInfos.Rentenversicherungsnummer);
                        if (VarRVNrMatch.Success  && VarRVNrMatch.Groups["BRNRAD"].Success)
                        {
                            this.RVBereichsnummer = (LbrSendViewModel.RV_Träger)int.Parse(VarRVNrMatch.Groups["BRNRAD"].Value);
                        }
                    }
                }
                Changed("RVNr");
            }
        }

        #region Rentenversicherungsnummernprüfung
        /// <summary>
        /// Needs at least 11 characters, with digits at every index except 8; any other character
        /// there makes int.Parse throw. Each digit is multiplied by its factor and the decimal
        /// digits of each product are summed; the result is that sum mod 10.
        /// </summary>
        internal static int CalcPrüfziffer(string RVNr)
        {
            int aktzahl;
            int PmTest = 0;
            int rückgabe = 0;
            // Indexes 0 to 10; index 8 uses two factors and the others one each, so all twelve
            // factors are consumed.
            for (int i = 0; i <= 10; i++)
            {
                if (i == 8)
                {
                    // For a letter, % 32 gives its place in the alphabet; 'M' is 77 and 77 % 32 =
                    // 13.
                    aktzahl = RVNr[i] % 32;
                    // The tens and units of that place get separate factors. With PmTest at 8 and
                    // 'M', this gives 1*2*100 + 3*1 = 203, whose digits later add 2+0+3 = 5.
                    aktzahl = ((int) Math.Round(Math.Floor(aktzahl / 10.0d))) * PrüfsummenMultiplikatoren[PmTest] * 100 +
                              (aktzahl % 10) * PrüfsummenMultiplikatoren[PmTest + 1];
                    PmTest+= 2;
                }
                else
                {
                    // Ordinary positions, for example digit 9 with factor 7 gives 63.
                    aktzahl = (int)int.Parse(RVNr[i].ToString()) * PrüfsummenMultiplikatoren[PmTest];
                    PmTest++;
                }
                // Adds the product's decimal digits, so 63 contributes 6+3 = 9. Floor of x/10.0
                // equals integer division for these non-negative values.
                while (aktzahl > 0)
                {
                    rückgabe += (aktzahl %10);
                    aktzahl = ((int)Math.Round(Math.Floor(aktzahl / 10.0d)));
                }
            }
            return rückgabe % 10;
        }

        private LoadRVData RvPersonData {
            get
            {
                // Loaded at most once per instance with a short-lived data context. If no row is
                // found the field stays null, and the next access queries again.
                if (_RvPersonData == null && this.PersonenInfos != null)
                {
                    using (QlDataContext db = ConnectionManager.NewDataContext("RvPersonData"))
                    {
                         _RvPersonData = LoadRVData.FirstOrDefault(db, PersonenInfos.PersonID);
                    }
                }
                return _RvPersonData;
            }

        }

        /// <summary>
        /// These three values are null when PersonenInfos is null or the person has no database
        /// row.
        /// </summary>
        internal DateTime? PersonGeburtsdatum => RvPersonData?.Geburtsdatum;

        internal string PersonAnfangGeburtsname => RvPersonData?.AnfangGeburtsname;

        internal Raldero.Types.Enums.Geschlecht? PersonGeschlecht => (Raldero.Types.Enums.Geschlecht?) RvPersonData?.Geschlecht;

        private LoadRVData _RvPersonData;

        /// <summary>
        /// Ist Obsolete, da der ProperthyRule-Layer jetzt bessere Meldungen produziert.
        /// Diese Methode ist jetzt nur noch zu ansehzwecken hier.
        /// </summary>
        [Obsolete]
        public string RVNrWarnung
        {
            get
            {
                // Collects one line per finding; RVNrPassend records whether the parts needed for
                // the check digit were all found.
                StringBuilder sb = new StringBuilder();
                //prüfung der Rentenversicherungsnummer
                String RVNrTest = this.RVNr;
                if (!string.IsNullOrWhiteSpace(RVNrTest))
                {
                    try
                    {
                        Match PpMatch = LbrSendViewModel.RVNummerRegEx.Match(RVNrTest);
                        if (PpMatch.Success)
                        {
                            bool RVNrPassend = true;
                            // The area number must parse as an integer that is one of the
                            // RV_Träger enum values.
                            if (!PpMatch.Groups["BRNRAD"].Success || !int.TryParse(PpMatch.Groups["BRNRAD"].Value, out int rvnrTest) ||
                                !typeof(LbrSendViewModel.RV_Träger).GetEnumValues().Cast<int>().Contains(rvnrTest))
                            {
                                sb.AppendLine("Es wurde keine gültige Bereichsnummer in der Versicherungsnummer gefunden");
                                RVNrPassend = false;
                            }

                            if (!PpMatch.Groups["Geburtsdatum"].Success || string.IsNullOrWhiteSpace(PpMatch.Groups["Geburtsdatum"].Value))
                            {
                                sb.AppendLine("Es wurde kein gültiges Geburtsdatum in der Versicherungsnummer gefunden");
                                RVNrPassend = false;
                            }
                            else if (PersonGeburtsdatum != null)
                            {
                                // The stored birth date is compared in ddMMyy form; 5 March 1961
                                // becomes "050361". No stored date means no comparison.
                                if (PpMatch.Groups["Geburtsdatum"].Value != PersonGeburtsdatum.Value.ToString("ddMMyy"))
                                {
                                    sb.AppendLine("Das Geburtsdatum in den Stammdaten passt nicht zur Versicherungsnummer");
                                }
                            }

                            // The birth-name initial is compared case-insensitively against the
                            // SQL-computed initial, and only when one is stored.
                            if (!PpMatch.Groups["AnfangGeburtsname"].Success || string.IsNullOrWhiteSpace(PpMatch.Groups["AnfangGeburtsname"].Value))
                            {
                                sb.AppendLine("Der Anfangsbuchstabe vom Geburtsname in der Versicherungsnummer wurde nicht gefunden");
                                RVNrPassend = false;
                            }
                            else if (!string.IsNullOrWhiteSpace(PersonAnfangGeburtsname) && PpMatch.Groups["AnfangGeburtsname"].Value.ToUpper() != PersonAnfangGeburtsname)
                            {
                                sb.AppendLine("Der Geburtsname in den Stammdaten passt nicht zur Versicherungsnummer");
                            }


                            if (!PpMatch.Groups["Seriennummer"].Success || string.IsNullOrWhiteSpace(PpMatch.Groups["Seriennummer"].Value))
                            {
                                sb.AppendLine("Das Geschlecht in der Versicherungsnummer wurde nicht gefunden");
                                RVNrPassend = false;
                            }
                            else
                            {
                                // A mismatch is reported when the SeriennummerMaennlich group is
                                // empty while the stored gender value is 0, or when that group is
                                // filled while the stored gender is not männlich, which includes
                                // an unknown gender.
                                if ((PersonGeschlecht != null && string.IsNullOrWhiteSpace(PpMatch.Groups["SeriennummerMaennlich"].Value) && (int?)PersonGeschlecht == 0)
                                 || (!string.IsNullOrWhiteSpace(PpMatch.Groups["SeriennummerMaennlich"].Value) && (int?)PersonGeschlecht != (int)Raldero.Types.Enums.Geschlecht.männlich))
                                {
                                    sb.AppendLine("Das Geschlecht in den Stammdaten passt nicht zur Versicherungsnummer");
                                }
                            }


                            // The check digit is only computed when all the parts feeding
                            // CalcPrüfziffer were found. They are concatenated in the order area
                            // number, birth date, initial and serial number.
                            if (!PpMatch.Groups["Pruefziffer"].Success || !int.TryParse(PpMatch.Groups["Pruefziffer"].Value, out int rvnrPruefziffer))
                            {
                                sb.AppendLine("Die Prüfziffer der Versicherungsnummer konnte nicht richtig gelesen werden");
                            }
                            else if (RVNrPassend)
                            {
                                int l = CalcPrüfziffer(string.Concat(PpMatch.Groups["BRNRAD"].Value, PpMatch.Groups["Geburtsdatum"].Value, PpMatch.Groups["AnfangGeburtsname"].Value, PpMatch.Groups["Seriennummer"].Value));
                                if (rvnrPruefziffer != l) sb.AppendLine("Die Versicherungsnummer ist nicht gültig");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception thrown while checking, such as a parse failure inside
                        // CalcPrüfziffer, becomes a message line instead of propagating.
                        sb.AppendLine($"Fehler beim Prüfen der Versicherungsnummer: {e.Message}");
                    }
                }
                // Null means no findings, including when no insurance number is set or the pattern
                // does not match at all.
                return sb.Length > 0 ? sb.ToString().Trim() : null;
            }
        }
        #endregion

        protected override bool ChangeTrackingEnabled => false;
    }
}
