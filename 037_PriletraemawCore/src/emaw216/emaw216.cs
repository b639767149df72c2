using System;

namespace Priletra.emaw.Core.emaw216;

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class VorkommaNachkommaTyp
{
    
    private string vorkommaField;
    private string nachkommaField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
public class TeilnehmerAuszahlungTyp
{
    
    private string nameField;
    private string vornameField;
    private string kundennummerField;
    private string cosachidField;
    private string tntField;
    private VorkommaNachkommaTyp tnstundenField;
    private VorkommaNachkommaTyp mkpField;
    private VorkommaNachkommaTyp maeField;
    private VorkommaNachkommaTyp fkField;
    private VorkommaNachkommaTyp gesamtField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string vorname
    {
        get
        {
            return this.vornameField;
        }
        set
        {
            this.vornameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string kundennummer
    {
        get
        {
            return this.kundennummerField;
        }
        set
        {
            this.kundennummerField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string cosachid
    {
        get
        {
            return this.cosachidField;
        }
        set
        {
            this.cosachidField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
    public string tnt
    {
        get
        {
            return this.tntField;
        }
        set
        {
            this.tntField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public VorkommaNachkommaTyp tnstunden
    {
        get
        {
            return this.tnstundenField;
        }
        set
        {
            this.tnstundenField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public VorkommaNachkommaTyp mkp
    {
        get
        {
            return this.mkpField;
        }
        set
        {
            this.mkpField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public VorkommaNachkommaTyp mae
    {
        get
        {
            return this.maeField;
        }
        set
        {
            this.maeField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public VorkommaNachkommaTyp fk
    {
        get
        {
            return this.fkField;
        }
        set
        {
            this.fkField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public VorkommaNachkommaTyp gesamt
    {
        get
        {
            return this.gesamtField;
        }
        set
        {
            this.gesamtField = value;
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
public class WochentagFehlzeitenTyp
{
    
    private WochentagTyp tagkurzField;
    private string tagField;
    private WochentagFehlzeitenTypTyp typField;
    private KalendertagAnwesenheitZusatzTyp zusatzField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute("kalendertag", Order=2)]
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
public class AnwesenheitMonat30Typ
{
    
    private AnwesenheitTagTyp[] tagField;

    [System.Xml.Serialization.XmlElementAttribute("tag", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AbwesenheitGrundDetailTyp
{
    
    private System.DateTime erstbescheinigungbisField;
    private bool erstbescheinigungbisFieldSpecified;
    private System.DateTime folgebescheinigungbisField;
    private bool folgebescheinigungbisFieldSpecified;
    private System.DateTime kindkrankbisField;
    private bool kindkrankbisFieldSpecified;
    private string namekindField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=0)]
    public System.DateTime erstbescheinigungbis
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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool erstbescheinigungbisSpecified
    {
        get
        {
            return this.erstbescheinigungbisFieldSpecified;
        }
        set
        {
            this.erstbescheinigungbisFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=1)]
    public System.DateTime folgebescheinigungbis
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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool folgebescheinigungbisSpecified
    {
        get
        {
            return this.folgebescheinigungbisFieldSpecified;
        }
        set
        {
            this.folgebescheinigungbisFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
    public System.DateTime kindkrankbis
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

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool kindkrankbisSpecified
    {
        get
        {
            return this.kindkrankbisFieldSpecified;
        }
        set
        {
            this.kindkrankbisFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
public class AnwesenheitMonat28Oder29Typ
{
    
    private AnwesenheitTagTyp[] tagField;

    [System.Xml.Serialization.XmlElementAttribute("tag", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute("tag", Order=0)]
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
public class TeilnehmerdatenTyp
{
    
    private string nameField;
    private string vornameField;
    private AdresseTyp adresseField;
    private string adressezusatzField;
    private KommunikationswegeTyp kommunikationField;
    private BetreuerdatenTyp betreuerdatenField;
    private string sozialversicherungsnummerField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public string name
    {
        get
        {
            return this.nameField;
        }
        set
        {
            this.nameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string vorname
    {
        get
        {
            return this.vornameField;
        }
        set
        {
            this.vornameField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string adressezusatz
    {
        get
        {
            return this.adressezusatzField;
        }
        set
        {
            this.adressezusatzField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public KommunikationswegeTyp kommunikation
    {
        get
        {
            return this.kommunikationField;
        }
        set
        {
            this.kommunikationField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public BetreuerdatenTyp betreuerdaten
    {
        get
        {
            return this.betreuerdatenField;
        }
        set
        {
            this.betreuerdatenField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public string sozialversicherungsnummer
    {
        get
        {
            return this.sozialversicherungsnummerField;
        }
        set
        {
            this.sozialversicherungsnummerField = value;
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class StrasseTyp
{
    
    private string strasseField;
    private string hausnummerField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class BetreuerdatenTyp
{
    
    private KontaktTyp betreuerkontaktField;
    private AdresseTyp adresseField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class AGHKontaktTyp : KontaktTyp
{
    
    private string orgzeichenField;

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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

[System.Xml.Serialization.XmlType(Namespace="http://ba.emaw.types")]
[System.Diagnostics.DebuggerStepThrough()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.Serializable()]
public class KorrekturTageTyp
{
    
    private string abrechnungField;
    private string korrekturField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
public class BeanstandungTageTyp
{
    
    private string abrechnungField;
    private string beanstandungField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
public class AGHTeilnehmerTageTyp
{
    
    private string kalendertageField;
    private string anwesenheitstageField;
    private string urlaubstageField;
    private string fehltageentschuldigtField;
    private string fehltageunentschuldigtField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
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

    [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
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
