/*
 * Loads the embedded postal code table into PlzModel records on the first read of Postleitzahlen
 * and keeps the list in the instance. Each UTF-8 line is split on tabs into six columns, with no
 * header row skipped and no filtering. GetPostleitleitzahlenStream offers the raw bytes as a
 * read-only stream instead.
 */
using System.Collections.Generic;
using System;

using Priletra.Resources.My.Resources;

namespace Priletra.Resources
{
    public class PLZ
    {

        #region Resources

        private List<PlzModel> _Postleitzahlen = null;

        public static System.IO.Stream GetPostleitleitzahlenStream()
        {
            return new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.plz, false);
        }

        #endregion

        #region Properties

        public List<PlzModel> Postleitzahlen
        {
            get
            {
                // The list is built once per PLZ instance; setting null through the setter forces
                // a reload on the next read.
                if (_Postleitzahlen == null)
                {
                    _Postleitzahlen = new List<PlzModel>();
                    LoadData(_Postleitzahlen);
                }

                return _Postleitzahlen;
            }
            set
            {
                _Postleitzahlen = value;
            }
        }

        #endregion


        private void LoadData(List<PlzModel> Liste)
        {

            Liste.Clear();

            using (System.IO.MemoryStream MS = new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.plz, false))
            {
                System.IO.StreamReader SR = new System.IO.StreamReader(MS, System.Text.Encoding.UTF8);

                while (!SR.EndOfStream)
                {
                    string Line = SR.ReadLine();

                    // Every line needs at least six tab-separated fields, or the indexing below
                    // throws IndexOutOfRangeException. Extra fields are ignored, and values are
                    // kept untrimmed.
                    string[] Feld = Line.Split('\t');

                    PlzModel Entry = new PlzModel
                    {
                        PLZ = Feld[0],
                        Ort = Feld[1],
                        GS = Feld[2],
                        Kreis = Feld[3],
                        BundeslandNr = Feld[4],
                        Bundesland = Feld[5]
                    };

                    Liste.Add(Entry);
                }
            }

        }
    }

    #region Helper Classes
    public class PlzModel
    {
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public string GS { get; set; }
        public string Kreis { get; set; }
        public string BundeslandNr { get; set; }
        public string Bundesland { get; set; }
    }
    #endregion
}
