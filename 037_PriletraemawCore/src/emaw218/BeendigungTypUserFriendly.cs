namespace Priletra.emaw.Core.emaw218;

using Raldero.Infrastructure.Attributes;
using System.ComponentModel.DataAnnotations;

/// <remarks/>
public enum BeendigungTypUserFriendly {
        
    /// <remarks/>
    [Display(Name="regulär", ShortName ="01")]
    regulaer,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Arbeit", ShortName="02")]
    vorzeitigArbeit,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Berufsvorbereitung", ShortName="07")]
    vorzeitigBerufsvorbereitung,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Ausbildung betrieblich", ShortName="05")]
    vorzeitigAusbildungbetrieblich,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Ausbildung außerbetrieblich", ShortName="24")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    vorzeitigAusbildungausserbetrieblich,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Ausbildung schulisch", ShortName="06")]
    vorzeitigAusbildungschulisch,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Studium", ShortName="19")]
    vorzeitigStudium,
        
    /// <remarks/>
    [Display(Name="vorzeitig - selbständige Tätigkeit", ShortName="15")]
    vorzeitigselbstaendigeTaetigkeit,
        
    /// <remarks/>
    [Display(Name="vorzeitig - gesundheitlich Beeinträchtigungen", ShortName="10")]
    vorzeitiggesundheitlBeeintraechtigungen,
        
    /// <remarks/>
    [Display(Name="vorzeitig - vertragswidriges Verhalten", ShortName="21")]
    vorzeitigvertragswidrigesVerhalten,
        
    /// <remarks/>
    [Display(Name="vorzeitig - fehlende Motivation/ Mitwirkung", ShortName="09")]
    vorzeitigfehlendeMotivationMitwirkung,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Über-/ Unterforderung", ShortName="20")]
    vorzeitigUeberUnterforderung,
        
    /// <remarks/>
    [Display(Name="vorzeitig - persönliche Gründe (z.B. Umzug, Mutterschutz)", ShortName="14")]
    vorzeitigpersoenlicheGruendezBUmzugMutterschutz,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Maßnahmeziel aus anderen Gründen nicht erreicht", ShortName="13")]
    vorzeitigMassnahmezielausanderenGruendennichterreicht,
        
    /// <remarks/>
    [Display(Name="vorzeitig - betriebsbedingte Kündigung", ShortName="08")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigbetriebsbedingteKuendigung,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Insolvenz des Trägers", ShortName="11")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigInsolvenzdesTraegers,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung beim Entleiher", ShortName="17")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigSozialverspflBeschaeftbeimEntleiher,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung bei anderem durch PSA vermittelten AG", ShortName="16")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigSozialverspflBeschaeftbeianderemdurchPSAvermitteltenAG,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Sozialversicherungspflichtige Beschäftigung ohne PSA-Beteiligung - Selbstsuche/andere", ShortName="18")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigSozialverspflBeschaeftohnePSABeteiligSelbstsucheandere,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen FbW-Massnahme", ShortName="04")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenFbWMassnahme,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Auflösung Arbeitsverhältnis/Kündigung durch PSA wegen anderer SGB III-Maßnahme", ShortName="03")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigAufloesArbeitsverhKuenddurchPSAwegenandererSGBIIIMassnahme,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Kündigung durch Arbeitnehmer ohne Anschlussbeschäftigung", ShortName="12")]
    [ValidityPeriod(null, "17.08.2015", ErrorMessage = "gültig bis zum 17.08.2015")]
    vorzeitigKuendigungdurchArbeitnehmerohneAnschlussbeschaeftigung,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Maßnahmeziel vorzeitig erreicht", ShortName="22")]
    vorzeitigMassnahmezielvorzeitigerreicht,
        
    /// <remarks/>
    [Display(Name="vorzeitig - Werkstatt für behinderte Menschen", ShortName="23")]
    [ValidityPeriod(null, "16.07.2023", ErrorMessage = "gültig bis zum 14.07.2023")]
    vorzeitigWerkstattfuerbehinderteMenschen,
    /// <remarks/>
    [Display(Name="vorzeitig - fehlende Arbeitsmarkt-Fähigkeit (z. B. WfbM)", ShortName="25")]
    [ValidityPeriod("17.07.2023", null, ErrorMessage = "gültig ab dem 17.07.2023")]
    vorzeitigfehlendeArbeitsmarktFaehigkeitzBWfbM,
    // Codes of the later eM@w list (since 17.07.2023) that Priletra.life's database upgrade adds; the schemas here have no text or number for them.
    k_A,
    SozialAbg,
}
