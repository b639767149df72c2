namespace Priletra.emaw.Core.emaw214 {
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://ba.emaw.types")]
    public class TraegerreferenzTyp : BAReferenzTyp
    {
        public TraegerreferenzTyp()
        { }

        public TraegerreferenzTyp(string TraegerNr)
        {
            string[] s = TraegerNr.Trim().Split('/');
            if (s.Length == 3 | s.Length == 4)
            {
                arbeitsamtsnummer = s[0];
                lfdnr = s[1];
                quelle = s[2];
            }
            else
            {
                throw new Exception("Die Trägernummer (" + TraegerNr + ") hat das falsche Format. Sie muss im Format AANr/lfd.Nr./Quelle sein.");
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
    }
}
