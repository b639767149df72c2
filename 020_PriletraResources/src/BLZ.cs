/*
 * Turns an embedded fixed-width bank code file into BlzModel records. The Bankleitzahlen getter
 * fills its list on first read by calling LoadData. LoadData cuts each line by character position
 * and keeps only records whose Merkmal is "1". GetBankleitzahlenStream hands out the same raw
 * bytes as a read-only stream instead.
 */
using System.Collections.Generic;
using System;

using Priletra.Resources.My.Resources;

namespace Priletra.Resources
{
    public class BLZ
    {

        #region Resources

        /// <summary>
        /// Stays null until the getter first runs; assigning null through the setter makes the next
        /// read load the file again.
        /// </summary>
        private List<BlzModel> _Bankleitzahlen = null;

        public static System.IO.Stream GetBankleitzahlenStream()
        {
            return new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.BLZ_mit_IBAN_Regeln, false);
        }

        #endregion

        #region Properties

        public List<BlzModel> Bankleitzahlen
        {
            get
            {
                if (_Bankleitzahlen == null)
                {
                    _Bankleitzahlen = new List<BlzModel>();
                    // LoadData is called with AllBranches left false, so the list holds only
                    // entries whose Merkmal is "1".
                    LoadData(ref _Bankleitzahlen);
                }

                return _Bankleitzahlen;
            }
            set
            {
                _Bankleitzahlen = value;
            }
        }

        #endregion


        private void LoadData(ref List<BlzModel> Liste, bool AllBranches = false)
        {

            Liste.Clear();

            using (System.IO.MemoryStream MS = new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.BLZ_mit_IBAN_Regeln, false))
            {
                // Code page 1252 is not built into .NET Core and later, so the provider must be
                // registered before GetEncoding(1252), or that call throws.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                System.IO.StreamReader SR = new System.IO.StreamReader(MS, System.Text.Encoding.GetEncoding(1252));

                while (!SR.EndOfStream)
                {
                    string Line = SR.ReadLine();

                    // Fields are cut at fixed offsets: for example, BLZ is characters 0 to 7 and
                    // BlzNachfolge is 160 to 167. Every line must therefore be at least 168
                    // characters long, or Substring throws ArgumentOutOfRangeException.
                    BlzModel Entry = new BlzModel
                    {
                        BLZ = Line.Substring(0, 8),
                        Merkmal = Line.Substring(8, 1),
                        Bezeichnung = Line.Substring(9, 58).Trim(),
                        Plz = Line.Substring(67, 5),
                        Ort = Line.Substring(72, 35).Trim(),
                        Kurzbezeichnung = Line.Substring(107, 27).Trim(),
                        PAN = Line.Substring(134, 5),
                        BIC = Line.Substring(139, 11),
                        Prüfzifferberechnungsmethode = Line.Substring(150, 2),
                        Datensatznummer = Line.Substring(152, 6),
                        Änderungskennzeichen = Line.Substring(158, 1),
                        BlzLöschung = Line.Substring(159, 1),
                        BlzNachfolge = Line.Substring(160, 8)
                    };

                    // 2012-09-28 : IBAN-Regel ergänzt, die aus der Bankleitzahl die IBAN errechnet
                    if (Line.Length >= 174)
                    {
                        // The rule occupies characters 168 to 173, which is why the check above
                        // needs a length of 174; shorter lines leave IbanRegel null.
                        Entry.IbanRegel = Line.Substring(168, 6);
                    }

                    if (AllBranches || Entry.Merkmal == "1")
                    {
                        Liste.Add(Entry);
                    }
                }
            }

        }
    }

    #region Helper Classes
    public class BlzModel
    {
        public string BLZ { get; set; }
        public string Merkmal { get; set; }
        public string Bezeichnung { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Kurzbezeichnung { get; set; }
        public string PAN { get; set; }
        public string BIC { get; set; }
        public string Prüfzifferberechnungsmethode { get; set; }
        public string Datensatznummer { get; set; }
        public string Änderungskennzeichen { get; set; }
        public string BlzLöschung { get; set; }
        public string BlzNachfolge { get; set; }
        public string IbanRegel { get; set; }
    }
    #endregion
}
