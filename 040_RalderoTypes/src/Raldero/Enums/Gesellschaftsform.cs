/*
 * Legal forms of companies, coded in blocks by hundreds: 10 to 101 for sole proprietorships and
 * partnerships, 200 to 260 for corporations, and 300 to 360 for other legal forms. Each member
 * carries only a DataAnnotations Display attribute. Its GroupName lets a UI group the list, and
 * its Description, where present, holds a statute reference rather than prose. No member has value
 * 0, so default(Gesellschaftsform) matches no named form.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Enums
{
    /// <summary>
    /// https://dsr.bundesrat.de/normenkatalog/gesellschaftsform
    /// </summary>
    public enum Gesellschaftsform
    {
        /// <summary>
        /// Members 10 to 50 share the GroupName Einzelunternehmen und Personengesellschaften and
        /// are spaced by ten so new forms can slot between them. GroupName strings must match
        /// character for character for members to land in one group.
        /// </summary>
        [Display(Name = "Einzelunternehmen", ShortName = "Einzelunternehmen", Description = "HGB §§ 1–104", GroupName = "Einzelunternehmen und Personengesellschaften")]
        Einzelunternehmen = 10,

        [Display(Name = "Stille Gesellschaft", ShortName = "Stille Gesellschaft", Description = "HGB §§ 230–237", GroupName = "Einzelunternehmen und Personengesellschaften")]
        StilleGesellschaft = 20,

        [Display(Name = "Offene Handelsgesellschaft", ShortName = "OHG", Description = "HGB §§ 105–160", GroupName = "Einzelunternehmen und Personengesellschaften")]
        OHG = 30,

        [Display(Name = "Kommanditgesellschaft", ShortName = "KG", Description = "HGB §§ 161–177", GroupName = "Einzelunternehmen und Personengesellschaften")]
        KG = 40,

        [Display(Name = "Gesellschaft bürgerlichen Rechts", ShortName = "GbR", Description = "BGB §§ 705–740", GroupName = "Einzelunternehmen und Personengesellschaften")]
        GbR = 50,

        /// <summary>
        /// From 60 the GroupName switches to plain Personengesellschaften. Values 60 to 67 are the
        /// combined &amp; Co. forms, numbered consecutively.
        /// </summary>
        [Display(Name = "GmbH & Co. KG", ShortName = "GmbH & Co. KG" , Description = "GmbH-Gesetz i.V.m. BGB", GroupName = "Personengesellschaften")]
        gGmbHCoKG = 60,

        /// <summary>
        /// Without a Description argument, DisplayAttribute.Description stays null here and on the
        /// other members that omit it. Code that shows it therefore gets no text for these forms.
        /// </summary>
        [Display(Name = "GmbH & Co. OHG", ShortName = "GmbH & Co. OHG", GroupName = "Personengesellschaften")]
        gGmbHCoOHG = 61,

        [Display(Name = "AG & Co. KG", ShortName = "AG & Co. KG", Description = "§§ 161-177 HGB i.V.m. § 105 Abs. 3 HGB i.V.m. § 705 BGB", GroupName = "Personengesellschaften")]
        AGCoKG = 62,

        [Display(Name = "AG & Co. OHG", ShortName = "AG & Co. OHG", GroupName = "Personengesellschaften")]
        AGCoOHG = 63,

        [Display(Name = "Limited & Co. KG", ShortName = "Ltd. & Co. KG", GroupName = "Personengesellschaften")]
        LtdCoKG = 64,

        [Display(Name = "Stiftung & Co. KG", ShortName = "Stiftung & Co. KG", GroupName = "Personengesellschaften")]
        StiftungCoKG = 65,

        [Display(Name = "Stiftung GmbH & Co. KG", ShortName = "Stiftung GmbH & Co. KG", GroupName = "Personengesellschaften")]
        StiftungGmbHCoKG = 66,

        [Display(Name = "Unternehmergesellschaft (haftungsbeschränkt) & Co. KG", ShortName = "UG (haftungsbeschränkt) & Co. KG", GroupName = "Personengesellschaften")]
        UGCoKG = 67,

        /// <summary>
        /// Partenreederei at 80 and Partnerschaft at 90 keep the tens spacing, and the variant at
        /// 91 takes the next unit digit after its base form.
        /// </summary>
        [Display(Name = "Partenreederei", ShortName = "Partenreederei", Description = "§ 489 HGB", GroupName = "Personengesellschaften")]
        Partenreederei = 80,

        [Display(Name = "Partnerschaft", ShortName = "Partnerschaft", Description = "PartGG", GroupName = "Personengesellschaften")]
        Partnerschaft = 90,

        [Display(Name = "Partnerschaftsgesellschaft mit beschränkter Berufshaftung", ShortName = "PartG mbB", GroupName = "Personengesellschaften")]
        PartGmbB = 91,

        /// <summary>
        /// EWIV 100 and SUP 101 still belong to the Personengesellschaften group, even though their
        /// values cross into the hundreds.
        /// </summary>
        [Display(Name = "Europäische wirtschaftliche Interessenvereinigung", ShortName = "EWIV", GroupName = "Personengesellschaften")]
        EWIV = 100,

        [Display(Name = "Einpersonengesellschaft", ShortName = "SUP", GroupName = "Personengesellschaften")]
        SUP = 101,

        /// <summary>
        /// Kapitalgesellschaften start at 200. AG-based forms run 200 to 203, their &amp; Co. and
        /// SE forms 210 to 212, and limited liability forms 220 to 222. After them come eG 230,
        /// StiftungCoKGaA 240, REIT 250 and UG 260.
        /// </summary>
        [Display(Name = "Aktiengesellschaft", ShortName = "AG", Description = "AktG", GroupName = "Kapitalgesellschaften")]
        AG = 200,

        /// <summary>
        /// Nonprofit variants follow their base form by one, as gAG 201 follows AG 200 and gGmbH
        /// 221 follows GmbH 220.
        /// </summary>
        [Display(Name = "Gemeinnützige Aktiengesellschaft", ShortName = "gAG", Description = "AktG i.V.m. § 52 AO", GroupName = "Kapitalgesellschaften")]
        gAG = 201,

        [Display(Name = "Kommanditgesellschaft auf Aktien", ShortName = "KGaA", Description = "AktG §§ 278–290", GroupName = "Kapitalgesellschaften")]
        KGaA = 202,

        [Display(Name = "Investmentaktiengesellschaft", ShortName = "InvAG", Description = "Kapitalanlagegesetzbuch", GroupName = "Kapitalgesellschaften")]
        InvAG = 203,

        [Display(Name = "Aktiengesellschaft & Co. KGaA", ShortName = "AG & Co. KGaA", Description = "AktG", GroupName = "Kapitalgesellschaften")]
        AGCoKGaA = 210,

        [Display(Name = "Societas Europaea", ShortName = "SE", GroupName = "Kapitalgesellschaften")]
        SE = 211,

        [Display(Name = "Societas Europaea & Co. KGaA", ShortName = "SE & Co. KGaA", Description = "AktG", GroupName = "Kapitalgesellschaften")]
        SECoKGaA = 212,

        [Display(Name = "Gesellschaft mit beschränkter Haftung", ShortName = "GmbH", Description = "GmbH-Gesetz", GroupName = "Kapitalgesellschaften")]
        GmbH = 220,

        [Display(Name = "Gemeinnützige Gesellschaft mit beschränkter Haftung", ShortName = "gGmbH", Description = "GmbH-Gesetz i.V.m. § 52 AO", GroupName = "Kapitalgesellschaften")]
        gGmbH = 221,

        [Display(Name = "GmbH & Co. KGaA", ShortName = "GmbH & Co. KGaA", Description = "GmbH-Gesetz", GroupName = "Kapitalgesellschaften")]
        gGmbHCoKGaA = 222,

        [Display(Name = "Eingetragene Genossenschaft", ShortName = "eG", Description = "Genossenschaftsgesetz", GroupName = "Kapitalgesellschaften")]
        eG = 230,

        [Display(Name = "Stiftung & Co. KGaA", ShortName = "Stiftung & Co. KGaA", GroupName = "Kapitalgesellschaften")]
        StiftungCoKGaA = 240,

        [Display(Name = "Real-Estate-Investment-Trust", ShortName = "REIT", GroupName = "Kapitalgesellschaften")]
        REIT = 250,

        /// <summary>
        /// UG stays at 260 in the Kapitalgesellschaften group, while its &amp; Co. KG form, UGCoKG
        /// 67, sits with the Personengesellschaften.
        /// </summary>
        [Display(Name = "Unternehmergesellschaft (haftungsbeschränkt)", ShortName = "UG (haftungsbeschränkt)", Description = "GmbH-Gesetz", GroupName = "Kapitalgesellschaften")]
        UG = 260,

        /// <summary>
        /// Sonstige Rechtsformen run from 300 to 360 in steps of ten, and VVaG is the only one of
        /// them carrying a Description.
        /// </summary>
        [Display(Name = "Anstalt des öffentlichen Rechts", ShortName = "AöR", GroupName = "Sonstige Rechtsformen")]
        AöR = 300,

        [Display(Name = "Eingetragener Verein", ShortName = "e.V.", GroupName = "Sonstige Rechtsformen")]
        eV = 310,

        [Display(Name = "Körperschaft des öffentlichen Rechts", ShortName = "KöR", GroupName = "Sonstige Rechtsformen")]
        KöR = 320,

        [Display(Name = "Regiebetrieb", ShortName = "Regiebetrieb", GroupName = "Sonstige Rechtsformen")]
        Regiebetrieb = 330,

        [Display(Name = "Stiftung", ShortName = "Stiftung", GroupName = "Sonstige Rechtsformen")]
        Stiftung = 340,

        [Display(Name = "Versicherungsverein auf Gegenseitigkeit", ShortName = "VVaG", Description = "§ 171 VAG", GroupName = "Sonstige Rechtsformen")]
        VVaG = 350,

        /// <summary>
        /// C# allows a trailing comma after the last member, so a new form can be appended below
        /// without touching this line.
        /// </summary>
        [Display(Name = "Societas Cooperativa Europaea", ShortName = "SCE", GroupName = "Sonstige Rechtsformen")]
        SCE = 360,
    }
}
