/*
 * Produces the free-text block of a report. The text round-trips through the module's serialized
 * properties. At data time, each Variable filter supplies a named text value, and the shared
 * static tokenizer substitutes these values into the text, so the result is at most one row.
 */
using Priletra.life.data;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Priletra.life {

    public class BerichtTextModule : Berichtsmodul {
        public override string ModulBezeichnung { get; set; } = "Freitext";
        public override string ModulBezeichnungIntern { get; set; } = "Freitext";
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new[] {
            new FilterDescriptor(1) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },
            new FilterDescriptor(2) { Bezeichnung = "Variable", Filtertype = typeof(BerichtsmodulVariablefilter), Singelton = false },
        };

        public BerichtTextModule(BerichtsmodulGruppe gruppe) : base(gruppe) {
        }

        public string Text { get; set; }

        protected override void DeSerializePropertys(string modul) {
            int pos = modul.IndexOf('\u001F');
            if ( pos < 0 ) {
                Text = modul;
                return;
            }
            Text = modul.Substring(0, pos);
        }

        protected override string SerializePropertys() {
            return (Text == null ? string.Empty : Text) + '\u001F';
        }

        public class DataClass {
            public string Text { get; set; }
        }

        public override Type GetDataType { get => typeof(DataClass); }

        public override IEnumerable GetData(QlDataContext db) {
            // This runs before the empty-text check. ToDictionary throws if two Variable filters
            // have the same VarName.
            Dictionary<string, TokenBase> Variablen = Filter.OfType<BerichtsmodulVariablefilter>().ToDictionary(x => x.VarName, x => (TokenBase) new TextToken(x.GetWert()));
            if ( string.IsNullOrWhiteSpace(Text) )
                return new List<DataClass>();

            string t = null;

            // Runs the async replacement on the thread pool and blocks until it finishes, so
            // GetData stays synchronous. tkn must be assigned before any call reaches here.
            Task.Run(async () =>
            {
                t = await tkn.ReplaceTokens(Text, Variablen);
            }).Wait();
            // A text that resolves to whitespace yields no row, the same as an empty template.
            if ( string.IsNullOrWhiteSpace(t) )
                return new List<DataClass>();

            return new List<DataClass>(new[] { new DataClass() { Text = t } });
        }

        public static Raldero.Tokens.Tokenizer tkn;
    }

}
