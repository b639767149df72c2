// Written for this project: the classes of emaw216 that 2.18 uses but lacks, copied into emaw218's namespace so that they refer to emaw218's own types;
// joined to emaw216 itself they bring emaw216's own types along, which XmlSerializer refuses beside emaw218's types of the same XML name.
// emaw218's own classes give no element Order, and XmlSerializer wants it on all or none of a hierarchy: the copies leave it out.
using System.Xml.Serialization;
using System;

namespace Priletra.emaw.Core.emaw218
{
    using Priletra.emaw.Core.emaw216;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHAnforderungMonatsabrechnung;
            }
        }
        
        private TnAnforderungAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnAnforderungAbrechnungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHBeanstandungMonatsabrechnung;
            }
        }
        
        private TnAbrechnungBeanstandungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnAbrechnungBeanstandungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AGHBeanstandungTeilnahmeTageTyp
{
    
    private BeanstandungTageTyp kalendertageField;
    private BeanstandungTageTyp anwesenheitstageField;
    private BeanstandungTageTyp urlaubstageField;
    private BeanstandungTageTyp fehltageentschuldigtField;
    private BeanstandungTageTyp fehltageunentschuldigtField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public BeanstandungTageTyp kalendertage
    {
        get
        {
            return this.kalendertageField;
        }
        set
        {
            this.kalendertageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public BeanstandungTageTyp anwesenheitstage
    {
        get
        {
            return this.anwesenheitstageField;
        }
        set
        {
            this.anwesenheitstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public BeanstandungTageTyp urlaubstage
    {
        get
        {
            return this.urlaubstageField;
        }
        set
        {
            this.urlaubstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public BeanstandungTageTyp fehltageentschuldigt
    {
        get
        {
            return this.fehltageentschuldigtField;
        }
        set
        {
            this.fehltageentschuldigtField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public BeanstandungTageTyp fehltageunentschuldigt
    {
        get
        {
            return this.fehltageunentschuldigtField;
        }
        set
        {
            this.fehltageunentschuldigtField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AGHKontaktTyp : KontaktTyp
{
    
    private string orgzeichenField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public string orgzeichen
    {
        get
        {
            return this.orgzeichenField;
        }
        set
        {
            this.orgzeichenField = value;
        }
    }
}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHKorrekturMonatsabrechnung;
            }
        }
        
        private TnAbrechnungKorrekturTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnAbrechnungKorrekturTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AGHKorrekturTeilnahmeTageTyp
{
    
    private KorrekturTageTyp kalendertageField;
    private KorrekturTageTyp anwesenheitstageField;
    private KorrekturTageTyp urlaubstageField;
    private KorrekturTageTyp fehltageentschuldigtField;
    private KorrekturTageTyp fehltageunentschuldigtField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public KorrekturTageTyp kalendertage
    {
        get
        {
            return this.kalendertageField;
        }
        set
        {
            this.kalendertageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public KorrekturTageTyp anwesenheitstage
    {
        get
        {
            return this.anwesenheitstageField;
        }
        set
        {
            this.anwesenheitstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public KorrekturTageTyp urlaubstage
    {
        get
        {
            return this.urlaubstageField;
        }
        set
        {
            this.urlaubstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public KorrekturTageTyp fehltageentschuldigt
    {
        get
        {
            return this.fehltageentschuldigtField;
        }
        set
        {
            this.fehltageentschuldigtField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public KorrekturTageTyp fehltageunentschuldigt
    {
        get
        {
            return this.fehltageunentschuldigtField;
        }
        set
        {
            this.fehltageunentschuldigtField = value;
        }
    }
}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHMonatsabrechnung;
            }
        }
        
        private TnAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public TnAbrechnungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AnforderungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuAnforderungMonatsabrechnung;
            }
        }
        
        private AnforderungsArtTyp anforderungsartField;
        
        private AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public AnforderungsArtTyp anforderungsart
        {
            get
            {
                return this.anforderungsartField;
            }
            set
            {
                this.anforderungsartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-BeanstandungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuBeanstandungMonatsabrechnung;
            }
        }
        
        private AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-KorrekturMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuKorrekturMonatsabrechnung;
            }
        }
        
        private AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuMonatsabrechnungTyp : AbrechnungAGHTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AGHNeuMonatsabrechnung;
            }
        }
        
        private AGHTeilnehmerAbrechnungTyp[] teilnehmerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer")]
        public AGHTeilnehmerAbrechnungTyp[] teilnehmer
        {
            get
            {
                return this.teilnehmerField;
            }
            set
            {
                this.teilnehmerField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AGHTeilnehmerTageTyp
{
    
    private string kalendertageField;
    private string anwesenheitstageField;
    private string urlaubstageField;
    private string fehltageentschuldigtField;
    private string fehltageunentschuldigtField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string kalendertage
    {
        get
        {
            return this.kalendertageField;
        }
        set
        {
            this.kalendertageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string anwesenheitstage
    {
        get
        {
            return this.anwesenheitstageField;
        }
        set
        {
            this.anwesenheitstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string urlaubstage
    {
        get
        {
            return this.urlaubstageField;
        }
        set
        {
            this.urlaubstageField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string fehltageentschuldigt
    {
        get
        {
            return this.fehltageentschuldigtField;
        }
        set
        {
            this.fehltageentschuldigtField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string fehltageunentschuldigt
    {
        get
        {
            return this.fehltageunentschuldigtField;
        }
        set
        {
            this.fehltageunentschuldigtField = value;
        }
    }
}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    public abstract partial class AbrechnungAGHTyp : EreignisMitReaktionTyp
    {
        
        private string jahrField;
        
        private string monatField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string jahr
        {
            get
            {
                return this.jahrField;
            }
            set
            {
                this.jahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string monat
        {
            get
            {
                return this.monatField;
            }
            set
            {
                this.monatField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AdresseTyp
{
    
    private OrtTyp ortField;
    private StrasseTyp strField;
    private BooleanStringTyp postfachField;
    private bool postfachFieldSpecified;

    [System.Xml.Serialization.XmlElementAttribute()]
    public OrtTyp ort
    {
        get
        {
            return this.ortField;
        }
        set
        {
            this.ortField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public StrasseTyp str
    {
        get
        {
            return this.strField;
        }
        set
        {
            this.strField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public BooleanStringTyp postfach
    {
        get
        {
            return this.postfachField;
        }
        set
        {
            this.postfachField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool postfachSpecified
    {
        get
        {
            return this.postfachFieldSpecified;
        }
        set
        {
            this.postfachFieldSpecified = value;
        }
    }
}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungAMPTyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungAMP;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungBAETyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungBAE;
            }
        }
        
        private BAEDatenTyp baedatenField;
        
        private BerufsbezeichnungTyp berufsbezeichnungField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public BAEDatenTyp baedaten
        {
            get
            {
                return this.baedatenField;
            }
            set
            {
                this.baedatenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public BerufsbezeichnungTyp berufsbezeichnung
        {
            get
            {
                return this.berufsbezeichnungField;
            }
            set
            {
                this.berufsbezeichnungField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungBVBTyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungBVB;
            }
        }
        
        private BVBDatenTyp bvbdatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public BVBDatenTyp bvbdaten
        {
            get
            {
                return this.bvbdatenField;
            }
            set
            {
                this.bvbdatenField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungREHATyp : AnmeldungBeiTraegerTyp
    {
        /// <remarks/>
        public override EreignisArtTyp Art
        {
            get
            {
                return EreignisArtTyp.AnmeldungREHA;
            }
        }
        
        private BAEDatenTyp rehadatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public BAEDatenTyp rehadaten
        {
            get
            {
                return this.rehadatenField;
            }
            set
            {
                this.rehadatenField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AnwesenheitMonat28Oder29Typ
{
    
    private AnwesenheitTagTyp[] tagField;

    [System.Xml.Serialization.XmlElementAttribute("tag")]
    public AnwesenheitTagTyp[] tag
    {
        get
        {
            return this.tagField;
        }
        set
        {
            this.tagField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AnwesenheitMonat30Typ
{
    
    private AnwesenheitTagTyp[] tagField;

    [System.Xml.Serialization.XmlElementAttribute("tag")]
    public AnwesenheitTagTyp[] tag
    {
        get
        {
            return this.tagField;
        }
        set
        {
            this.tagField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AnwesenheitMonat31Typ
{
    
    private AnwesenheitTagTyp[] tagField;

    [System.Xml.Serialization.XmlElementAttribute("tag")]
    public AnwesenheitTagTyp[] tag
    {
        get
        {
            return this.tagField;
        }
        set
        {
            this.tagField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AnwesenheitTagTyp
{
    
    private AnwesenheitAuspraegungTyp auspraegungField;
    private AbwesenheitGrundDetailTyp detailField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public AnwesenheitAuspraegungTyp auspraegung
    {
        get
        {
            return this.auspraegungField;
        }
        set
        {
            this.auspraegungField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public AbwesenheitGrundDetailTyp detail
    {
        get
        {
            return this.detailField;
        }
        set
        {
            this.detailField = value;
        }
    }
}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AusbildungsvertragVonTraegerV2Typ : EreignisOhneReaktionTyp {
        
        private AusbildungsvertragVonDokumentArtTyp artDesDokumentsField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AusbildungsvertragVonTraegerV2;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public AusbildungsvertragVonDokumentArtTyp artDesDokuments {
            get {
                return this.artDesDokumentsField;
            }
            set {
                this.artDesDokumentsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittBNFTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;
        
        private BooleanStringTyp zielerreichtField;
        
        private BeendigungTyp beendigungField;
        
        private KuendigungTyp kuendigungField;
        
        private VerbleibTyp verbleibField;
        
        private ErgebnisAusbildungTyp ergebnisausbildungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AustrittBNF;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public ErgebnisAusbildungTyp ergebnisausbildung {
            get {
                return this.ergebnisausbildungField;
            }
            set {
                this.ergebnisausbildungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittBVBTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;
        
        private BooleanStringTyp zielerreichtField;
        
        private BeendigungTyp beendigungField;
        
        private KuendigungTyp kuendigungField;
        
        private VerbleibTyp verbleibField;
        
        private HSAZielTyp hsazielField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.AustrittBVB;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public HSAZielTyp hsaziel {
            get {
                return this.hsazielField;
            }
            set {
                this.hsazielField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class AustrittTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp letztertagField;
        
        private BooleanStringTyp zielerreichtField;
        
        private BeendigungTyp beendigungField;
        
        private KuendigungTyp kuendigungField;
        
        private VerbleibTyp verbleibField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Austritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumTyp letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BooleanStringTyp zielerreicht {
            get {
                return this.zielerreichtField;
            }
            set {
                this.zielerreichtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public BeendigungTyp beendigung {
            get {
                return this.beendigungField;
            }
            set {
                this.beendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KuendigungTyp kuendigung {
            get {
                return this.kuendigungField;
            }
            set {
                this.kuendigungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VerbleibTyp verbleib {
            get {
                return this.verbleibField;
            }
            set {
                this.verbleibField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class BeanstandungTageTyp
{
    
    private string abrechnungField;
    private string beanstandungField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string abrechnung
    {
        get
        {
            return this.abrechnungField;
        }
        set
        {
            this.abrechnungField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string beanstandung
    {
        get
        {
            return this.beanstandungField;
        }
        set
        {
            this.beanstandungField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class BetreuerdatenTyp
{
    
    private KontaktTyp betreuerkontaktField;
    private AdresseTyp adresseField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public KontaktTyp betreuerkontakt
    {
        get
        {
            return this.betreuerkontaktField;
        }
        set
        {
            this.betreuerkontaktField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public AdresseTyp adresse
    {
        get
        {
            return this.adresseField;
        }
        set
        {
            this.adresseField = value;
        }
    }
}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class EintrittTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp beginnField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Eintritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumTyp beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class FehlzeitKalenderwochenTyp
{
    
    private string jahrField;
    private string kalenderwocheField;
    private WochentagFehlzeitenTyp[] kalendertagField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string jahr
    {
        get
        {
            return this.jahrField;
        }
        set
        {
            this.jahrField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string kalenderwoche
    {
        get
        {
            return this.kalenderwocheField;
        }
        set
        {
            this.kalenderwocheField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("kalendertag")]
    public WochentagFehlzeitenTyp[] kalendertag
    {
        get
        {
            return this.kalendertagField;
        }
        set
        {
            this.kalendertagField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class KalendertagAnwesenheitZusatzTyp
{
    
    private DatumTyp erstbescheinigungbisField;
    private DatumTyp folgebescheinigungbisField;
    private DatumTyp kindkrankbisField;
    private string namekindField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public DatumTyp erstbescheinigungbis
    {
        get
        {
            return this.erstbescheinigungbisField;
        }
        set
        {
            this.erstbescheinigungbisField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public DatumTyp folgebescheinigungbis
    {
        get
        {
            return this.folgebescheinigungbisField;
        }
        set
        {
            this.folgebescheinigungbisField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public DatumTyp kindkrankbis
    {
        get
        {
            return this.kindkrankbisField;
        }
        set
        {
            this.kindkrankbisField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string namekind
    {
        get
        {
            return this.namekindField;
        }
        set
        {
            this.namekindField = value;
        }
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class KommunikationswegeTyp
{
    
    private string telefonField;
    private string faxField;
    private string mobilField;
    private string emailField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public string telefon
    {
        get
        {
            return this.telefonField;
        }
        set
        {
            this.telefonField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string fax
    {
        get
        {
            return this.faxField;
        }
        set
        {
            this.faxField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string mobil
    {
        get
        {
            return this.mobilField;
        }
        set
        {
            this.mobilField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string email
    {
        get
        {
            return this.emailField;
        }
        set
        {
            this.emailField = value;
        }
    }
}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KooperationBetriebTyp : EreignisOhneReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private AdresseTyp betriebsanschriftField;
        
        private KontaktTyp ansprechpartnerField;
        
        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.KooperationBetrieb;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public AdresseTyp betriebsanschrift {
            get {
                return this.betriebsanschriftField;
            }
            set {
                this.betriebsanschriftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KontaktTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KooperationBetriebV2Typ : EreignisOhneReaktionTyp {
        
        private string betriebField;
        
        private string betriebsnummerField;
        
        private KooperationBetriebDokumentTyp artDokumentField;
        
        private KontaktOptionalTyp ansprechpartnerField;
        
        private DatumsbereichTyp zeitraumField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.KooperationBetriebV2;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string betrieb {
            get {
                return this.betriebField;
            }
            set {
                this.betriebField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string betriebsnummer {
            get {
                return this.betriebsnummerField;
            }
            set {
                this.betriebsnummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KooperationBetriebDokumentTyp artDokument {
            get {
                return this.artDokumentField;
            }
            set {
                this.artDokumentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KontaktOptionalTyp ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class KorrekturTageTyp
{
    
    private string abrechnungField;
    private string korrekturField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string abrechnung
    {
        get
        {
            return this.abrechnungField;
        }
        set
        {
            this.abrechnungField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string korrektur
    {
        get
        {
            return this.korrekturField;
        }
        set
        {
            this.korrekturField = value;
        }
    }
}

    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturTeilnahmeTageTyp {
        private KorrekturTageTyp teilnahmetageField;
        
        private KorrekturTageTyp anwesenheitstageField;
        
        private KorrekturTageTyp anerkannteteilnahmetageField;
        
        private KorrekturTageTyp qualifizierungstageField;
        
        private KorrekturTageTyp praktikumstageField;
        
        private KorrekturTageTyp urlaubstageField;
        
        private KorrekturTageTyp fehltageentschuldigtField;
        
        private KorrekturTageTyp fehltageunentschuldigtField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp teilnahmetage {
            get {
                return this.teilnahmetageField;
            }
            set {
                this.teilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp anwesenheitstage {
            get {
                return this.anwesenheitstageField;
            }
            set {
                this.anwesenheitstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp anerkannteteilnahmetage {
            get {
                return this.anerkannteteilnahmetageField;
            }
            set {
                this.anerkannteteilnahmetageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp qualifizierungstage {
            get {
                return this.qualifizierungstageField;
            }
            set {
                this.qualifizierungstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp praktikumstage {
            get {
                return this.praktikumstageField;
            }
            set {
                this.praktikumstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp urlaubstage {
            get {
                return this.urlaubstageField;
            }
            set {
                this.urlaubstageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp fehltageentschuldigt {
            get {
                return this.fehltageentschuldigtField;
            }
            set {
                this.fehltageentschuldigtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public KorrekturTageTyp fehltageunentschuldigt {
            get {
                return this.fehltageunentschuldigtField;
            }
            set {
                this.fehltageunentschuldigtField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class KorrekturTyp : EreignisOhneReaktionTyp {
        
        private EreignisTyp ereignisneuField;
        
        private EreignisTyp ereignisaltField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Korrektur;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public EreignisTyp ereignisneu {
            get {
                return this.ereignisneuField;
            }
            set {
                this.ereignisneuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public EreignisTyp ereignisalt {
            get {
                return this.ereignisaltField;
            }
            set {
                this.ereignisaltField = value;
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KorrekturVorkommaNachkommaTyp {
        private VorkommaNachkommaTyp abrechnungField;
        
        private VorkommaNachkommaTyp korrekturField;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VorkommaNachkommaTyp abrechnung {
            get {
                return this.abrechnungField;
            }
            set {
                this.abrechnungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VorkommaNachkommaTyp korrektur {
            get {
                return this.korrekturField;
            }
            set {
                this.korrekturField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class KuendigungTyp
{
    
    private DatumTyp kuendigungamField;
    private DatumTyp kuendigungzumField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public DatumTyp kuendigungam
    {
        get
        {
            return this.kuendigungamField;
        }
        set
        {
            this.kuendigungamField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public DatumTyp kuendigungzum
    {
        get
        {
            return this.kuendigungzumField;
        }
        set
        {
            this.kuendigungzumField = value;
        }
    }
}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungAufstockungPlatzkapazitaetTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp fuerzeitraumvonbisField;
        
        private string gesamtanzahlneuField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.MitteilungAufstockungPlatzkapazitaet;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string gesamtanzahlneu {
            get {
                return this.gesamtanzahlneuField;
            }
            set {
                this.gesamtanzahlneuField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungPraktikumsverguetungTyp : EreignisOhneReaktionTyp {
        
        private string praktikumsverguetungField;
        
        private DatumsbereichTyp fuerzeitraumvonbisField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.MitteilungPraktikumsverguetung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string praktikumsverguetung {
            get {
                return this.praktikumsverguetungField;
            }
            set {
                this.praktikumsverguetungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class MitteilungTyp : EreignisOhneReaktionTyp {
        
        private string anlassField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Mitteilung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class NachweisFoerderzielbereichTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.NachweisFoerderzielbereich;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class NichtantrittTyp : EreignisOhneReaktionTyp {
        
        private NichtantrittGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Nichtantritt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class PhaseIEndeTyp : EreignisOhneReaktionTyp {
        
        private System.DateTime letztertagField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.PhaseIEnde;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime letztertag {
            get {
                return this.letztertagField;
            }
            set {
                this.letztertagField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class RueckmeldungKontaktTyp : EreignisOhneReaktionTyp {
        
        private ZusageAbsageTyp teilnahmeField;
        
        private NichtantrittGrundTyp grundField;
        
        private bool grundFieldSpecified;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.RueckmeldungKontakt;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public ZusageAbsageTyp teilnahme {
            get {
                return this.teilnahmeField;
            }
            set {
                this.teilnahmeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public NichtantrittGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool grundSpecified {
            get {
                return this.grundFieldSpecified;
            }
            set {
                this.grundFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class SVAnmeldungTyp : EreignisOhneReaktionTyp {
        
        private DatumTyp abField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.SVAnmeldung;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumTyp ab {
            get {
                return this.abField;
            }
            set {
                this.abField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class StrasseTyp
{
    
    private string strasseField;
    private string hausnummerField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public string strasse
    {
        get
        {
            return this.strasseField;
        }
        set
        {
            this.strasseField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string hausnummer
    {
        get
        {
            return this.hausnummerField;
        }
        set
        {
            this.hausnummerField = value;
        }
    }

    public override string ToString() {
        string ret = "";

        if (strasse != null) {
            ret += strasse + " ";
        }
        if (hausnummer != null) {
            ret += hausnummer;
        }
        return ret.Trim();
    }
}

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UebermittlungMassnahmeDokumenteTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.UebermittlungMassnahmeDokumente;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UebermittlungTeilnehmerDokumenteTyp : EreignisOhneReaktionTyp {
        
        private string beschreibungField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.UebermittlungTeilnehmerDokumente;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public class UnterbrechungszeitraumTyp : EreignisOhneReaktionTyp {
        
        private DatumsbereichTyp zeitraumField;
        
        private UnterbrechungGrundTyp grundField;

        public override EreignisArtTyp Art {
            get {
                return EreignisArtTyp.Unterbrechungszeitraum;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DatumsbereichTyp zeitraum {
            get {
                return this.zeitraumField;
            }
            set {
                this.zeitraumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public UnterbrechungGrundTyp grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
    }

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class VorkommaNachkommaTyp
{
    
    private string vorkommaField;
    private string nachkommaField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string vorkomma
    {
        get
        {
            return this.vorkommaField;
        }
        set
        {
            this.vorkommaField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public string nachkomma
    {
        get
        {
            return this.nachkommaField;
        }
        set
        {
            this.nachkommaField = value;
        }
    }
    
    public VorkommaNachkommaTyp()
    {
    }

    public VorkommaNachkommaTyp(VorkommaNachkommaTyp Value)
    {
        vorkomma = Value.vorkomma;
        nachkomma = Value.nachkomma;
    }

    public VorkommaNachkommaTyp(Priletra.emaw.Core.emaw215.VorkommaNachkommaTyp Value)
    {
        vorkomma = Value.vorkomma;
        nachkomma = Value.nachkomma;
    }

    public VorkommaNachkommaTyp(decimal Value)
    {
        Value = Math.Round(Value, 2);
        vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
        nachkomma = Math.Max(0, Math.Floor((Value * 100) % 100)).ToString("00");
    }

    public VorkommaNachkommaTyp(double Value)
    {
        Value = Math.Round(Value, 2);
        vorkomma = Math.Max(0, Math.Floor(Value)).ToString();
        nachkomma = Math.Max(0, Math.Round((Value * 100) % 100)).ToString("00");
    }

    public override string ToString()
    {
        return vorkomma + "," + (nachkomma.Length == 0 ? "00" : (nachkomma.Length == 1 ? "0" + nachkomma : nachkomma));
    }

    public decimal ToDecimal()
    {
        return decimal.Parse(ToString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
    }
}

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class WochentagFehlzeitenTyp
{
    
    private WochentagTyp tagkurzField;
    private string tagField;
    private WochentagFehlzeitenTypTyp typField;
    private KalendertagAnwesenheitZusatzTyp zusatzField;

    [System.Xml.Serialization.XmlElementAttribute()]
    public WochentagTyp tagkurz
    {
        get
        {
            return this.tagkurzField;
        }
        set
        {
            this.tagkurzField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
    public string tag
    {
        get
        {
            return this.tagField;
        }
        set
        {
            this.tagField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public WochentagFehlzeitenTypTyp typ
    {
        get
        {
            return this.typField;
        }
        set
        {
            this.typField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute()]
    public KalendertagAnwesenheitZusatzTyp zusatz
    {
        get
        {
            return this.zusatzField;
        }
        set
        {
            this.zusatzField = value;
        }
    }
}
}
