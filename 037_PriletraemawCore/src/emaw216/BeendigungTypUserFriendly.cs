/*
 * Mirrors the member names of BeendigungTyp for display, pairing each with a readable German label
 * and a two-digit code through DisplayAttribute. Some members also carry a validity period with a
 * start bound, an end bound, or one of each left null. Unlike BeendigungTyp, it has no XML type or
 * enum attributes, so the two enums are linked only by matching member names. The display
 * attributes, not the member names, hold the umlaut spellings.
 */
namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <summary>
    /// Values are implicit, numbered by position from regulaer = 0. Convert to or from
    /// BeendigungTyp by name, not by integer cast. The positions differ: here
    /// vorzeitigAusbildungausserbetrieblich is 4 and vorzeitigAusbildungschulisch is 5, while
    /// BeendigungTyp has them the other way round.
    /// </summary>
    public enum BeendigungTypUserFriendly
    {

        /// <summary>
        /// ShortName codes are not in member order, but across all 25 members they cover 01 to 25,
        /// each used once. A lookup from code to member therefore finds exactly one match.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "regulär", ShortName="01")]
        regulaer,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Arbeit", ShortName="02")]
        vorzeitigArbeit,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Berufsvorbereitung", ShortName="07")]
        vorzeitigBerufsvorbereitung,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Ausbildung betrieblich", ShortName="05")]
        vorzeitigAusbildungbetrieblich,

        /// <summary>
        /// This period has only a start bound; the null end leaves it open. Its ShortName 24 sits
        /// out of numeric sequence between codes 05 and 06.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Ausbildung außerbetrieblich", ShortName="24")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        vorzeitigAusbildungausserbetrieblich,

        /// <summary>
        /// This member comes after the außerbetrieblich one here, which is the source of the order
        /// difference from BeendigungTyp.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Ausbildung schulisch", ShortName="06")]
        vorzeitigAusbildungschulisch,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Studium", ShortName="19")]
        vorzeitigStudium,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - selbständige Tätigkeit", ShortName="15")]
        vorzeitigselbstaendigeTaetigkeit,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - gesundheitlich Beeinträchtigungen", ShortName="10")]
        vorzeitiggesundheitlBeeintraechtigungen,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - vertragswidriges Verhalten", ShortName="21")]
        vorzeitigvertragswidrigesVerhalten,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - fehlende Motivation/ Mitwirkung", ShortName="09")]
        vorzeitigfehlendeMotivationMitwirkung,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Über-/ Unterforderung", ShortName="20")]
        vorzeitigUeberUnterforderung,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)", ShortName="14")]
        vorzeitigpersoenlicheGruendezBUmzugMutterschutz,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht", ShortName="13")]
        vorzeitigMassnahmezielausanderenGruendennichterreicht,

        /// <summary>
        /// This member and the seven after it, down to
        /// vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung, share the same end-only
        /// period with a null start. vorzeitigMassnahmezielvorzeitigerreicht, which follows them,
        /// has no period attribute.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - betriebsbedingte Kündigung", ShortName="08")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigbetriebsbedingteKuendigung,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Insolvenz des Trägers", ShortName="11")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigInsolvenzdesTraegers,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher", ShortName="17")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeimEntleiher,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA vermittelten AG", ShortName="16")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - Selbstsuche/andere", ShortName="18")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahme", ShortName="04")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB III-Maßnahme", ShortName="03")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung", ShortName="12")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
        vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,

        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Maßnahmeziel vorzeitig erreicht", ShortName="22")]
        vorzeitigMassnahmezielvorzeitigerreicht,

        /// <summary>
        /// The end bound here is the day before the start bound given to
        /// vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM. As a result the two periods never
        /// overlap.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - Werkstatt für behinderte Menschen", ShortName="23")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute(null, "16.07.2023", ErrorMessage = "gültig bis zum 16.07.2023")]
        vorzeitigWerkstattfuerbehinderteMenschen,

        /// <summary>
        /// This is the highest ShortName, 25. It takes the same open-ended start bound as
        /// vorzeitigAusbildungausserbetrieblich.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "vorzeitig - fehlende Arbeitsmarkt-Fähigkeit (z. B. WfbM)", ShortName="25")]
        [Raldero.Infrastructure.Attributes.ValidityPeriodAttribute("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
        vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
    }
}
