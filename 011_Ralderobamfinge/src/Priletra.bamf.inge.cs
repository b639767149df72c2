namespace Raldero.bamf.inge
{
    public enum BamfSonderausgaben
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Gebärdendolmetscher", ShortName = "Gebärdendolmetscher")]
        Gebärdendolmetscher = 129,
        [System.ComponentModel.DataAnnotations.Display(Name = "Behindertentransport", ShortName = "Behindertentransport")]
        Behindertentransport = 130,
        [System.ComponentModel.DataAnnotations.Display(Name = "Verpflegungskosten", ShortName = "Verpflegungskosten")]
        Verpflegungskosten = 131,
        [System.ComponentModel.DataAnnotations.Display(Name = "Unterbringungskosten", ShortName = "Unterbringungskosten")]
        Unterbringungskosten = 132,
        [System.ComponentModel.DataAnnotations.Display(Name = "Wartezeiten JVA", ShortName = "Wartezeiten JVA")]
        WartezeitenJva = 133,
        [System.ComponentModel.DataAnnotations.Display(Name = "Kommunikationshilfen für Sehbehinderte", ShortName = "Kommunikationshilfen")]
        KommunikationshilfenSehbehinderte = 134,
        [System.ComponentModel.DataAnnotations.Display(Name = "Sonstiges", ShortName = "Sonstiges")]
        Sonstiges = 135,
        [System.ComponentModel.DataAnnotations.Display(Name = "Dozentenzulage für Kurse in JVAs", ShortName = "Dozentenzulage JVA")]
        DozentenzulageJvaKurse = 753,
        [System.ComponentModel.DataAnnotations.Display(Name = "Sonstige zusätzliche Kosten bei Kursen in JVAs", ShortName = "Zusatzkosten JVA")]
        SonstigeZusatzkostenJvaKurse = 754,
        [System.ComponentModel.DataAnnotations.Display(Name = "Blindenlehrkraft", ShortName = "Blindenlehrkraft")]
        Blindenlehrkraft = 755,
        [System.ComponentModel.DataAnnotations.Display(Name = "Sozialpädagogische Begleitung", ShortName = "Sozialpädagogische Begleitung")]
        SozialpädagogischeBegleitung = 757,
        [System.ComponentModel.DataAnnotations.Display(Name = "Spezielle Garantievergütung gemäß § 13 Abs. 1 Satz 2 AbrRL", ShortName = "Spezielle Garantievergütung")]
        SpezielleGarantievergütung = 758
    }
}

namespace Raldero.bamf.inge
{
    public enum BamfSprachtestarten
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "A2-Test"), System.ComponentModel.Description("A2-Test")]
        A2Test = 126,
        [System.ComponentModel.DataAnnotations.Display(Name = "B1-Test"), System.ComponentModel.Description("B1-Test")]
        B1Test = 127,
        [System.ComponentModel.DataAnnotations.Display(Name = "DTZ"), System.ComponentModel.Description("DTZ")]
        DTZ = 128
    }
}

namespace Raldero.bamf.inge
{
    public enum BamfSprachtestergebnisse
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "unter A2"), System.ComponentModel.Description("unter A2")]
        unterA2 = 113,
        [System.ComponentModel.DataAnnotations.Display(Name = "A2"), System.ComponentModel.Description("A2")]
        A2 = 114,
        [System.ComponentModel.DataAnnotations.Display(Name = "B1"), System.ComponentModel.Description("B1")]
        B1 = 115,
        [System.ComponentModel.DataAnnotations.Display(Name = "unter B1"), System.ComponentModel.Description("unter B1")]
        unterB1 = 140
    }
}

namespace Raldero.bamf.inge
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public enum BamfTeilnahmeberechtigungen
    {
        [Raldero.Types.Attributes.Display2Attribute(Name = "Neuzuwanderer (Berechtigung durch ABH)", ShortName = "1a"), System.ComponentModel.Description("Neuzuwanderer (Berechtigung durch ABH)")]
        Code1a = 1,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Neuzuwanderer (Verpflichtung ABH)", ShortName = "1b"), System.ComponentModel.Description("Neuzuwanderer (Verpflichtung ABH)")]
        Code1b = 10,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Neuzuwanderer (Verpflichtung durch ABH wegen fehlender einfacher Sprachkenntnisse)", ShortName = "1b1"), System.ComponentModel.Description("Neuzuwanderer (Verpflichtung durch ABH wegen fehlender einfacher Sprachkenntnisse)")]
        Code1b1 = 2,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Neuzuwanderer (Verpflichtung durch ABH wegen fehlender ausreichender Sprachkenntnisse)", ShortName = "1b2"), System.ComponentModel.Description("Neuzuwanderer (Verpflichtung durch ABH wegen fehlender ausreichender Sprachkenntnisse)")]
        Code1b2 = 3,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Altzuwanderer (Verpflichtung durch ABH weil in besonderer Weise integrationsbedürftig)", ShortName = "2"), System.ComponentModel.Description("Altzuwanderer (Verpflichtung durch ABH weil in besonderer Weise integrationsbedürftig)")]
        Code2 = 4,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Altzuwanderer/EU-Bürger/Deutsche/Asylbewerber (Zulassung durch BAMF)", ShortName = "3"), System.ComponentModel.Description("Altzuwanderer/EU-Bürger/Deutsche/Asylbewerber (Zulassung durch BAMF)")]
        Code3 = 5,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Spätaussiedler (Berechtigung durch BVA)", ShortName = "4"), System.ComponentModel.Description("Spätaussiedler (Berechtigung durch BVA)")]
        Code4 = 6,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Leistungsbezieher nach SGB II (Verpflichtung durch TGS)", ShortName = "5"), System.ComponentModel.Description("Leistungsbezieher nach SGB II (Verpflichtung durch TGS)")]
        Code5 = 7,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Kurswiederholer (Zulassung durch BAMF)", ShortName = "6"), System.ComponentModel.Description("Kurswiederholer (Zulassung durch BAMF)")]
        Code6 = 8,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Leistungsempfänger nach AsylbLG (Verpflichtung durch TLA)", ShortName = "7"), System.ComponentModel.Description("Leistungsempfänger nach AsylbLG (Verpflichtung durch TLA)"), Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("01.01.2017", null, ErrorMessage = "Diese Berechtigung ist erst ab dem 01.01.2017 gültig")]
        Code7 = 9,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Leistungsbezieher nach SGB II (Zulassung durch TGS)", ShortName = "5"), System.ComponentModel.Description("Leistungsbezieher nach SGB II (Zulassung durch TGS)")]
        Code8 = 11
    }
}




namespace Raldero.bamf.inge
{
    public enum BamfWochentage
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Montag", ShortName = "Mo")]
        Montag = 1,
        [System.ComponentModel.DataAnnotations.Display(Name = "Dienstag", ShortName = "Di")]
        Dienstag = 2,
        [System.ComponentModel.DataAnnotations.Display(Name = "Mittwoch", ShortName = "Mi")]
        Mittwoch = 3,
        [System.ComponentModel.DataAnnotations.Display(Name = "Donnerstag", ShortName = "Do")]
        Donnerstag = 4,
        [System.ComponentModel.DataAnnotations.Display(Name = "Freitag", ShortName = "Fr")]
        Freitag = 5,
        [System.ComponentModel.DataAnnotations.Display(Name = "Samstag", ShortName = "Sa")]
        Samstag = 6,
        [System.ComponentModel.DataAnnotations.Display(Name = "Sonntag", ShortName = "So")]
        Sonntag = 7
    }
}

namespace Raldero.bamf.inge
{
    public enum BamfZeitlicheEinschränkungen
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "ganztägig keine Teilnahme möglich", ShortName = "ganztägig")]
        ganztägig = 175,
        [System.ComponentModel.DataAnnotations.Display(Name = "vormittags keine Teilnahme möglich", ShortName = "vormittags")]
        vormittags = 176,
        [System.ComponentModel.DataAnnotations.Display(Name = "nachmittags keine Teilnahme möglich", ShortName = "nachmittags")]
        nachmittags = 177,
        [System.ComponentModel.DataAnnotations.Display(Name = "abends keine Teilnahme möglich", ShortName = "abends")]
        abends = 178
    }
}


namespace Raldero.bamf.inge
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public enum DeuFövKursarten
    {
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel A2")]
        BerufssprachkursZielA2 = 0,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel B1")]
        BerufssprachkursZielB1 = 1,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel B2")]
        BerufssprachkursZielB2 = 2,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel C1")]
        BerufssprachkursZielC1 = 3,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel C2")]
        BerufssprachkursZielC2 = 8,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Akademische Heilberufe (Anerkennungsverfahren)")]
        AkademischeHeilberufe = 4,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Gesundheitsfachberufe (Anerkennungsverfahren)")]
        Gesundheitsfachberufe = 5,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Job-BSK (fachspezifischer Unterricht)"), Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("01.03.2024", null)]
        JobBsk = 9,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Gewerbe / Technik (fachspezifischer Unterricht)")]
        GewerbeTechnik = 7,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Einzelhandel (fachspezifischer Unterricht)"), Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "29.02.2024")]
        Einzelhandel = 6
    }
}


namespace Raldero.bamf.inge
{
    public enum DeuFövKursausprägungen
    {
        [Raldero.Types.Attributes.Display2Attribute(Name = "Berufssprachkurs Ziel B2 mit Brückenelement")]
        BerufssprachkursZielB2Brückenelement,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Beschäftigten- oder Auszubildenden-Berufssprachkurs")]
        BeschäftigtenAuszubildendenBerufssprachkurs,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Kombi-Maßnahme (z.B. BSK+ Berufsvorbereitende Maßnahme)")]
        KombiMaßnahme,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Eltern Kind Kurs")]
        ElternKindKurs,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Kurs für Menschen mit Behinderung")]
        KursMenschenMitBehinderung
    }
}


namespace Raldero.bamf.inge
{
    public enum DeuFövKursformen
    {
        [Raldero.Types.Attributes.Display2Attribute(Name = "Präsenzunterricht", ShortName = "Präsenz")]
        Präsenzunterricht,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Präsenzunterricht und virtuelles Klassenzimmer", ShortName = "Präsenz und Virtuell"), Raldero.Types.Attributes.EnumExclude]
        PräsenzunterrichtUndVirtuellesKlassenzimmer,
        [Raldero.Types.Attributes.Display2Attribute(Name = "Virtuelles Klassenzimmer", ShortName = "Virtuell")]
        VirtuellesKlassenzimmer
    }
}



namespace Raldero.bamf.inge
{
    public static class StaticData
    {
        public const int KursortänderungMonateVoraus = 6;
        public static string ProductVersion;
        public static string Product;
        public static string Producer;
    }
}


namespace Raldero.bamf.inge.AbrechnungAbschnittMeldenService23
{
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AbrechnungAbschnittMelden/2.3", ConfigurationName="AbrechnungAbschnittMelden")]
    public interface AbrechnungAbschnittMelden
    {
        [System.ServiceModel.OperationContractAttribute(Action="abrechnungAbschnittMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AbrechnungAbschnittMeldenService23.abrechnungAbschnittMeldenResponse abrechnungAbschnittMelden(Raldero.bamf.inge.AbrechnungAbschnittMeldenService23.abrechnungAbschnittMeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="abrechnungAbschnittMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AbrechnungAbschnittMeldenService23.abrechnungAbschnittMeldenResponse> abrechnungAbschnittMeldenAsync(Raldero.bamf.inge.AbrechnungAbschnittMeldenService23.abrechnungAbschnittMeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahren/1.1", ConfigurationName="AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahren")]
    public interface AnmeldungBeimTraegerErstverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService11.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahren/2.0", ConfigurationName="AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahren")]
    public interface AnmeldungBeimTraegerErstverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService20.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahren/2.3", ConfigurationName="AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahren")]
    public interface AnmeldungBeimTraegerErstverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerErstverfahrenService23.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService10
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahren/1.0", ConfigurationName="AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerv" +
        "erfahren")]
    public interface AnmeldungBeimTraegerWiederholerverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService10.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService10.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahren/2.0", ConfigurationName="AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerv" +
        "erfahren")]
    public interface AnmeldungBeimTraegerWiederholerverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService20.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerWiederholerverfahren/2.3", ConfigurationName="AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerv" +
        "erfahren")]
    public interface AnmeldungBeimTraegerWiederholerverfahren
    {
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse teilnehmerAnmelden(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(Raldero.bamf.inge.AnmeldungBeimTraegerWiederholerverfahrenService23.teilnehmerAnmeldenRequest request);
    }
}

namespace Raldero.bamf.inge.KursAuskunftService20
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunft/2.0", ConfigurationName="KursAuskunftService20.KursAuskunft")]
    public interface KursAuskunft
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursAuskunftService20.kursAuskunftAnfordernResponse kursAuskunftAnfordern(Raldero.bamf.inge.KursAuskunftService20.kursAuskunftAnfordernRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursAuskunftService20.kursAuskunftAnfordernResponse> kursAuskunftAnfordernAsync(Raldero.bamf.inge.KursAuskunftService20.kursAuskunftAnfordernRequest request);
    }
}

namespace Raldero.bamf.inge.KursAuskunftService21
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunft/2.1", ConfigurationName="KursAuskunftService21.KursAuskunft")]
    public interface KursAuskunft
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursAuskunftService21.kursAuskunftAnfordernResponse kursAuskunftAnfordern(Raldero.bamf.inge.KursAuskunftService21.kursAuskunftAnfordernRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursAuskunftService21.kursAuskunftAnfordernResponse> kursAuskunftAnfordernAsync(Raldero.bamf.inge.KursAuskunftService21.kursAuskunftAnfordernRequest request);
    }
}

namespace Raldero.bamf.inge.KursAuskunftService22
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunft/2.2", ConfigurationName="KursAuskunftService22.KursAuskunft")]
    public interface KursAuskunft
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursAuskunftService22.kursAuskunftAnfordernResponse kursAuskunftAnfordern(Raldero.bamf.inge.KursAuskunftService22.kursAuskunftAnfordernRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursAuskunftService22.kursAuskunftAnfordernResponse> kursAuskunftAnfordernAsync(Raldero.bamf.inge.KursAuskunftService22.kursAuskunftAnfordernRequest request);
    }
}

namespace Raldero.bamf.inge.KursAuskunftService23
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursAuskunft/2.3", ConfigurationName="KursAuskunftService23.KursAuskunft")]
    public interface KursAuskunft
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursAuskunftService23.kursAuskunftAnfordernResponse kursAuskunftAnfordern(Raldero.bamf.inge.KursAuskunftService23.kursAuskunftAnfordernRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursAuskunftAnfordern", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursAuskunftService23.kursAuskunftAnfordernResponse> kursAuskunftAnfordernAsync(Raldero.bamf.inge.KursAuskunftService23.kursAuskunftAnfordernRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittAktualisierenService20
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisieren/2.0", ConfigurationName="KursabschnittAktualisierenService20.KursabschnittAktualisieren")]
    public interface KursabschnittAktualisieren
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittAktualisierenService20.kursabschnittAktualisierenResponse kursabschnittAktualisieren(Raldero.bamf.inge.KursabschnittAktualisierenService20.kursabschnittAktualisierenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittAktualisierenService20.kursabschnittAktualisierenResponse> kursabschnittAktualisierenAsync(Raldero.bamf.inge.KursabschnittAktualisierenService20.kursabschnittAktualisierenRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittAktualisierenService21
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisieren/2.1", ConfigurationName="KursabschnittAktualisierenService21.KursabschnittAktualisieren")]
    public interface KursabschnittAktualisieren
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittAktualisierenService21.kursabschnittAktualisierenResponse kursabschnittAktualisieren(Raldero.bamf.inge.KursabschnittAktualisierenService21.kursabschnittAktualisierenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittAktualisierenService21.kursabschnittAktualisierenResponse> kursabschnittAktualisierenAsync(Raldero.bamf.inge.KursabschnittAktualisierenService21.kursabschnittAktualisierenRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittAktualisierenService22
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisieren/2.2", ConfigurationName="KursabschnittAktualisierenService22.KursabschnittAktualisieren")]
    public interface KursabschnittAktualisieren
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittAktualisierenService22.kursabschnittAktualisierenResponse kursabschnittAktualisieren(Raldero.bamf.inge.KursabschnittAktualisierenService22.kursabschnittAktualisierenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittAktualisierenService22.kursabschnittAktualisierenResponse> kursabschnittAktualisierenAsync(Raldero.bamf.inge.KursabschnittAktualisierenService22.kursabschnittAktualisierenRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittAktualisierenService23
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittAktualisieren/2.3", ConfigurationName="KursabschnittAktualisierenService23.KursabschnittAktualisieren")]
    public interface KursabschnittAktualisieren
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittAktualisierenService23.kursabschnittAktualisierenResponse kursabschnittAktualisieren(Raldero.bamf.inge.KursabschnittAktualisierenService23.kursabschnittAktualisierenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittAktualisieren", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittAktualisierenService23.kursabschnittAktualisierenResponse> kursabschnittAktualisierenAsync(Raldero.bamf.inge.KursabschnittAktualisierenService23.kursabschnittAktualisierenRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittbeginnMeldenService20
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMelden/2.0", ConfigurationName="KursabschnittbeginnMeldenService20.KursabschnittbeginnMelden")]
    public interface KursabschnittbeginnMelden
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittbeginnMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittbeginnMeldenService20.kursabschnittbeginnMeldenResponse kursabschnittbeginnMelden(Raldero.bamf.inge.KursabschnittbeginnMeldenService20.kursabschnittbeginnMeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittbeginnMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittbeginnMeldenService20.kursabschnittbeginnMeldenResponse> kursabschnittbeginnMeldenAsync(Raldero.bamf.inge.KursabschnittbeginnMeldenService20.kursabschnittbeginnMeldenRequest request);
    }
}

namespace Raldero.bamf.inge.KursabschnittbeginnMeldenService21
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/KursabschnittbeginnMelden/2.1", ConfigurationName="KursabschnittbeginnMeldenService21.KursabschnittbeginnMelden")]
    public interface KursabschnittbeginnMelden
    {
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittbeginnMelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Raldero.bamf.inge.KursabschnittbeginnMeldenService21.kursabschnittbeginnMeldenResponse kursabschnittbeginnMelden(Raldero.bamf.inge.KursabschnittbeginnMeldenService21.kursabschnittbeginnMeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="kursabschnittbeginnMelden", ReplyAction="*")]
        System.Threading.Tasks.Task<Raldero.bamf.inge.KursabschnittbeginnMeldenService21.kursabschnittbeginnMeldenResponse> kursabschnittbeginnMeldenAsync(Raldero.bamf.inge.KursabschnittbeginnMeldenService21.kursabschnittbeginnMeldenRequest request);
    }
}
