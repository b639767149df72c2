/*
 * Holds one row of a billing database list: the contract database, its client ID and name,
 * participant counts and flags, and a Bestand label taken from the database name.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Priletra.life.Content.Faktura
{
    public class FakturaDbListEntry
    {
        public PriletraVerträgeDatenbanken Db { get; set; }

        public int MandantID { get; set; }

        public string MandantName { get; set; }

        /// <summary>
        /// Uses the first regex match in DbName. With no match the whole name is returned. A match
        /// ending in -LIFE loses that suffix, so "x_123-life" gives "123". One starting with DB-
        /// loses the prefix, so "db-45" gives "45". DEMO, SEMINAR and TEST stay as matched. The
        /// matched text keeps its original case.
        /// </summary>
        public string Bestand
        {
            get
            {
                string result = null;
                string _input = Regex.Match(Db.DbName).Value;
                if (string.IsNullOrWhiteSpace(_input))
                {
                    result = Db.DbName;
                }
                else if (_input.ToUpper().EndsWith("-LIFE"))
                {
                    result = _input.Substring(0, _input.Length - "-LIFE".Length);
                }
                else if (_input.ToUpper().StartsWith("DB-"))
                {
                    result = _input.Substring(3);
                }
                else
                {
                    result = _input;
                }
                return result;
            }
        }

        public bool IstMandantenBedingung { get; set; }

        public List<TeilnehmerZahlenPage.TnCount> TnList { get; set; }

        /// <summary>
        /// Matching ignores case. Both digit runs may be empty, so a bare "-LIFE" or "DB-" also
        /// matches and then yields an empty Bestand.
        /// </summary>
        private readonly Regex Regex = new(@"([0-9]*-LIFE|DB-[0-9]*|DEMO|SEMINAR|TEST)", RegexOptions.IgnoreCase);

        public bool IstQl5 { get; set; }
    }

}
