/*
 * Holds a three-column signature line (left, middle, right), each column with its own visibility
 * flag and text. The settings round-trip as one separator-delimited string. The report receives
 * them as a single data row.
 */
using Priletra.life.data;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Priletra.life {

    public class BerichtUnterschriftModule : Berichtsmodul {
        public override string ModulBezeichnung { get; set; } = "Unterschrift";
        public override string ModulBezeichnungIntern { get; set; } = "Unterschrift";
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new[] {
            new FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true }
        };

        public BerichtUnterschriftModule(BerichtsmodulGruppe gruppe) : base(gruppe) {
        }

        public bool IsLinksSichtbar { get; set; }
        public string LinksText { get; set; }

        public bool IsMitteSichtbar { get; set; }
        public string MitteText { get; set; }

        public bool IsRechtsSichtbar { get; set; }
        public string RechtsText { get; set; }

        protected override void DeSerializePropertys(string modul) {
            int pos = modul.IndexOf('\u001F');
            string p1 = modul.Substring(0, pos);
            pos++;
            int pos1 = modul.IndexOf('\u001F', pos);
            string p2 = modul.Substring(pos, pos1 - pos);
            pos1++;
            int pos2 = modul.IndexOf('\u001F', pos1);
            string p3 = modul.Substring(pos1, pos2 - pos1);

            IsLinksSichtbar = p1.StartsWith("1");
            LinksText = p1.Substring(1);
            IsMitteSichtbar = p2.StartsWith("1");
            MitteText = p2.Substring(1);
            IsRechtsSichtbar = p3.StartsWith("1");
            RechtsText = p3.Substring(1);
        }

        protected override string SerializePropertys() {
            return (IsLinksSichtbar ? "1" : "0") + (LinksText == null ? string.Empty : LinksText) + '\u001F' +
                (IsMitteSichtbar ? "1" : "0") + (MitteText == null ? string.Empty : MitteText) + '\u001F' +
                (IsRechtsSichtbar ? "1" : "0") + (RechtsText == null ? string.Empty : RechtsText) + '\u001F';
        }

        public class DataClass {
            public string Links { get; set; }
            public string Mitte { get; set; }
            public string Rechts { get; set; }
            public bool Show_Links { get; set; }
            public bool Show_Mitte { get; set; }
            public bool Show_Rechts { get; set; }
        }

        public override Type GetDataType { get => typeof(DataClass); }

        /// <summary>
        /// Always returns a one-element list. Texts of hidden columns become null, while the Show_
        /// flags carry visibility to the layout.
        /// </summary>
        public override IEnumerable GetData(QlDataContext db) {
            return new List<DataClass>(new[] {
                new DataClass() {
                    Links = IsLinksSichtbar ? LinksText : null ,
                    Show_Links = IsLinksSichtbar ,
                    Mitte = IsMitteSichtbar ? MitteText : null ,
                    Show_Mitte = IsMitteSichtbar ,
                    Rechts = IsRechtsSichtbar ? RechtsText : null ,
                    Show_Rechts = IsRechtsSichtbar
                }
            });
        }
    }

}
