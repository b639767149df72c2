using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw215 {
    using System;
    
    
    [Serializable]
    [GeneratedCode("xsd", "4.8.3928.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://ba.emaw.types")]
    public class WechselAusbildungsformV2Typ : EreignisMitReaktionTyp {

        private string betriebField;

        private string betriebsnummerField;

        private KontaktOptionalTyp ansprechpartnerField;

        private AusbildungsformV2Typ ausbildungsformField;

        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get => EreignisArtTyp.WechselAusbildungsformV2;
        }
        
        [XmlElement(Order=0)]
        public string betrieb {
            get => this.betriebField;
            set => this.betriebField = value;
        }
        
        [XmlElement(Order=1)]
        public string betriebsnummer {
            get => this.betriebsnummerField;
            set => this.betriebsnummerField = value;
        }
        
        [XmlElement(Order=2)]
        public KontaktOptionalTyp ansprechpartner {
            get => this.ansprechpartnerField;
            set => this.ansprechpartnerField = value;
        }
        
        [XmlElement(Order=3)]
        public AusbildungsformV2Typ ausbildungsform {
            get => this.ausbildungsformField;
            set => this.ausbildungsformField = value;
        }
        
        [XmlElement(Order=4)]
        public DatumsbereichTyp zeitraum {
            get => this.zeitraumField;
            set => this.zeitraumField = value;
        }
    }
}
