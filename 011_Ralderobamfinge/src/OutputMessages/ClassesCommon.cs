namespace Raldero.bamf.inge.OutputMessages
{
    public class KursplanungAktualisieren : OutputMessageBase
    {
    }
    
    public class KursplanungAuskunft : OutputMessageBase
    {
        private Raldero.bamf.inge.KursplanungAuskunftService10.KursplanungDaten kursplanungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Raldero.bamf.inge.KursplanungAuskunftService10.KursplanungDaten kursplanung
        {
            get
            {
                return this.kursplanungField;
            }
            set
            {
                this.kursplanungField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://bamf.bund.de/InGeOnline/KursplanungErfassenSchema/1.0")]
    public class KursplanungErfassen : OutputMessageBase
    {
        private Raldero.bamf.inge.Data.KursIdentifikation kursField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Raldero.bamf.inge.Data.KursIdentifikation kurs
        {
            get
            {
                return this.kursField;
            }
            set
            {
                this.kursField = value;
            }
        }
    }
    
    public class KursplanungStornieren : OutputMessageBase
    {
    }

    public class LiDPruefungAktualisieren : OutputMessageBase
    {
    }

    public class LiDPruefungAuskunft : OutputMessageBase
    {
        private Raldero.bamf.inge.Data.LiDPrüfungAuskunft auskunftField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Raldero.bamf.inge.Data.LiDPrüfungAuskunft auskunft
        {
            get
            {
                return this.auskunftField;
            }
            set
            {
                this.auskunftField = value;
            }
        }
    }
    
    public class LiDPruefungErfassen : OutputMessageBase
    {
        private Raldero.bamf.inge.Data.LiDPrüfungIdentifikation pruefungField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Raldero.bamf.inge.Data.LiDPrüfungIdentifikation pruefung
        {
            get
            {
                return this.pruefungField;
            }
            set
            {
                this.pruefungField = value;
            }
        }
    }
    
    public class LiDPruefungStornieren : OutputMessageBase
    {
    }

    public class LiDPruefungTeilnehmendeMelden : OutputMessageBase
    {
        private Raldero.bamf.inge.Data.LiDPersonSelbstzahlend[] selbstzahlendField;
        
        [System.Xml.Serialization.XmlElementAttribute("selbstzahlend", Order=1)]
        public Raldero.bamf.inge.Data.LiDPersonSelbstzahlend[] selbstzahlend
        {
            get
            {
                return this.selbstzahlendField;
            }
            set
            {
                this.selbstzahlendField = value;
            }
        }
    }
    
    public class OutputMessageBase
    {
        private Transaktionsdaten transaktionsdatenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public Transaktionsdaten transaktionsdaten
        {
            get
            {
                return this.transaktionsdatenField;
            }
            set
            {
                this.transaktionsdatenField = value;
            }
        }
    }
    
    public class SprachtestMelden : OutputMessageBase
    {
    }

    public class TeilnehmerAuskunft : OutputMessageBase
    {
        private Raldero.bamf.inge.Data.PersonendatenAuskunft teilnehmerdatenField;
        
        private Raldero.bamf.inge.Data.TeilnahmeberechtigungAuskunft[] teilnahmeberechtigungField;
        
        private Raldero.bamf.inge.Data.TrägeranmeldungErstverfahrenAuskunft traegeranmeldungErstverfahrenField;
        
        private Raldero.bamf.inge.Data.TrägeranmeldungWiederholerverfahrenAuskunft traegeranmeldungWiederholerVerfahrenField;
        
        private Raldero.bamf.inge.Data.TeilnahmeAuskunft teilnahmeField;
        
        private Raldero.bamf.inge.Data.AbschlussAuskunft abschlussField;
        
        private Raldero.bamf.inge.Data.BehördeAuskunft verpflichtungAustellendeStelleField;
        
        private Raldero.bamf.inge.Data.BehördeAuskunft[] weitereVerpflichtendeStelleField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Raldero.bamf.inge.Data.PersonendatenAuskunft teilnehmerdaten
        {
            get
            {
                return this.teilnehmerdatenField;
            }
            set
            {
                this.teilnehmerdatenField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("teilnahmeberechtigung", Order=1)]
        public Raldero.bamf.inge.Data.TeilnahmeberechtigungAuskunft[] teilnahmeberechtigung
        {
            get
            {
                return this.teilnahmeberechtigungField;
            }
            set
            {
                this.teilnahmeberechtigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Raldero.bamf.inge.Data.TrägeranmeldungErstverfahrenAuskunft traegeranmeldungErstverfahren
        {
            get
            {
                return this.traegeranmeldungErstverfahrenField;
            }
            set
            {
                this.traegeranmeldungErstverfahrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Raldero.bamf.inge.Data.TrägeranmeldungWiederholerverfahrenAuskunft traegeranmeldungWiederholerVerfahren
        {
            get
            {
                return this.traegeranmeldungWiederholerVerfahrenField;
            }
            set
            {
                this.traegeranmeldungWiederholerVerfahrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Raldero.bamf.inge.Data.TeilnahmeAuskunft teilnahme
        {
            get
            {
                return this.teilnahmeField;
            }
            set
            {
                this.teilnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Raldero.bamf.inge.Data.AbschlussAuskunft abschluss
        {
            get
            {
                return this.abschlussField;
            }
            set
            {
                this.abschlussField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Raldero.bamf.inge.Data.BehördeAuskunft verpflichtungAustellendeStelle
        {
            get
            {
                return this.verpflichtungAustellendeStelleField;
            }
            set
            {
                this.verpflichtungAustellendeStelleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("weitereVerpflichtendeStelle", Order=7)]
        public Raldero.bamf.inge.Data.BehördeAuskunft[] weitereVerpflichtendeStelle
        {
            get
            {
                return this.weitereVerpflichtendeStelleField;
            }
            set
            {
                this.weitereVerpflichtendeStelleField = value;
            }
        }
    }
}
