using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums;

/// <summary>
/// Each member is one role heading. Its DisplayAuftragstyp attributes map a programme type to the
/// text shown for that role, so the same member reads differently per programme. For example,
/// Betreuer is "Aufgaben des Bildungsbegleiters" under BvB and "Aufgaben des
/// Integrationsbegleiters" under InRAM. A programme type listed on no attribute of a member has no
/// heading text from this enum for that role. BOF, DeuFöV and DTZ are listed under no member at
/// all. A new Auftragstyp needs an entry on every member that should show a heading for it.
/// </summary>
public enum AufgabenArten
{
    /// <summary>
    /// Tn lists the widest range of programme types of all members, and Gemeinsame almost as many.
    /// The other members list only the types where that role has its own heading.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.BaE, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BaE1, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BaE2, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BaE3, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.FbW, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.TM, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.IntK, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.AGH, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.bbUReha, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Aufgaben des Teilnehmenden")]
    [DisplayAuftragstyp(Auftragstyp.UB, "Aufgaben des/der Teilnehmers/in")]
    [DisplayAuftragstyp(Auftragstyp.AhJ, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Aufgaben der teilnehmenden Person")]
    [DisplayAuftragstyp(Auftragstyp.PerjuF_H, "Ziele und Aufgaben des/der Teilnehmers/in")]
    [DisplayAuftragstyp(Auftragstyp.WmA, "Aufgaben des Teilnehmenden")]
    [DisplayAuftragstyp(Auftragstyp.abH, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Aufgaben des Teilnehmers (ohne Lern- und Austauschangebote)")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Aufgaben der teilnehmenden Person (ohne Lern- und Austauschangebote)")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.THB_M1, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.THB_M2, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.THB_M3, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.THB, "Aufgaben der Teilnehmerin/ des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Teilnehmerin/Teilnehmer")]
    [DisplayAuftragstyp(Auftragstyp.DIAAM, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Aufgaben der teilnehmenden Person")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Aufgaben der teilnehmenden Person")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Aufgaben der teilnehmenden Person")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Teilnehmers/in")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Teilnehmers/in")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des Teilnehmers/ der Teilnehmerin")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des Teilnehmers/ der Teilnehmerin")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben des Teilnehmers/ der Teilnehmerin")]
    [DisplayAuftragstyp(Auftragstyp.sonstige, "Aufgaben des Teilnehmers")]
    [DisplayAuftragstyp(Auftragstyp.unbekannt, "Aufgaben des Teilnehmers")]
    Tn = 1,
    [DisplayAuftragstyp(Auftragstyp.BaE, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.BaE1, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.BaE2, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.BaE3, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.FbW, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.TM, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.IntK, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.UB, "Aufgaben des/der betrieblichen Ansprechpartners/in")]
    [DisplayAuftragstyp(Auftragstyp.AhJ, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Ausbilderin/Ausbilder")]
    [DisplayAuftragstyp(Auftragstyp.PerjuF_H, "Ziele und Aufgaben des/der Ausbilders/in")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Ausbilderin/ Ausbilder")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Ausbilderin/ Ausbilder")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Ausbilderin/ Ausbilder")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Ausbilders/-in")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Ausbilders/-in")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des/der Ausbilders/-in (nur bei Reha-Ausbildung integrativ)")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des/der Ausbilders/-in (nur bei Reha-Ausbildung integrativ)")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Ausbilder/Ausbilderin")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Ausbilder/Ausbilderin")]
    [DisplayAuftragstyp(Auftragstyp.sonstige, "Aufgaben des Ausbilders")]
    [DisplayAuftragstyp(Auftragstyp.unbekannt, "Aufgaben des Ausbilders")]
    Ausbilder = 2,
    [DisplayAuftragstyp(Auftragstyp.BaE, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BaE1, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BaE2, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BaE3, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.FbW, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.TM, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.IntK, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.bbUReha, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.AhJ, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.PerjuF_H, "Ziele und Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.WmA, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.abH, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Aufgaben der Lehrkräfte")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Aufgaben der Lehrkräfte")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Aufgaben der Lehrkräfte")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Aufgaben der Lehrkräfte")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.sonstige, "Aufgaben der Lehrkraft")]
    [DisplayAuftragstyp(Auftragstyp.unbekannt, "Aufgaben der Lehrkraft")]
    Lehrkraft = 3,
    [DisplayAuftragstyp(Auftragstyp.BaE, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BaE1, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BaE2, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BaE3, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.FbW, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.TM, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.IntK, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.AGH, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.bbUReha, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.AhJ, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Sozialpädagogin/Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.PerjuF_H, "Ziele und Aufgaben der/des Sozialpädagogin/ Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.WmA, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.abH, "Aufgaben der der/des Sozialpädagogin/ Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Aufgaben Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Aufgaben Sozialpädagogische Begleitung")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Aufgaben Sozialpädagogische Begleitung")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Aufgaben Sozialpädagogische Begleitung")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.THB_M1, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.THB_M2, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.THB_M3, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.THB, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Sozialpädagogin/Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.DIAAM, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Sozialpädagogin/ Sozialpädagoge")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Sozialpädagogen/ Sozialpädagogin")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Sozialpädagogen/ Sozialpädagogin")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des/der Sozialpädagogen/ Sozialpädagogin")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des/der Sozialpädagogen/ Sozialpädagogin")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben des/der Sozialpädagogen/ Sozialpädagogin")]
    [DisplayAuftragstyp(Auftragstyp.sonstige, "Aufgaben der Sozialpädagogen")]
    [DisplayAuftragstyp(Auftragstyp.unbekannt, "Aufgaben der Sozialpädagogen")]
    Sozialpädagoge = 4,
    /// <summary>
    /// Betreuer has entries only for types that show a separate support or case-management role, so
    /// for example BaE and FbW have no Betreuer heading.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.AGH, "Aufgaben des Betreuers")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Aufgaben des Berufseinstiegsbegleiters")]
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Aufgaben des Integrationsbegleiters")]
    [DisplayAuftragstyp(Auftragstyp.UB, "Aufgaben des/der Qualifizierungstrainers/in")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Aufgaben Ausbildungsbegleiter")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Aufgaben Ausbildungsbegleitung")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Aufgaben Ausbildungsbegleitung")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Aufgaben Ausbildungsbegleitung")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Aufgaben des Bildungsbegleiters")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Bildungsbegleiterin/ Bildungsbegleiter bzw. Case-Management")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Bildungsbegleiters/-in")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Bildungsbegleiters/-in")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben der/des Case Managerin/ Case Manager")]
    Betreuer = 5,
    [DisplayAuftragstyp(Auftragstyp.BaE, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BaE1, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BaE2, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BaE3, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.FbW, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.TM, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.IntK, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AGH, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.bbUReha, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AhJ, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.PerjuF_H, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.WmA, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.abH, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.THB_M1, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.THB_M2, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.THB_M3, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.THB, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.DIAAM, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.sonstige, "Gemeinsame Aufgaben")]
    [DisplayAuftragstyp(Auftragstyp.unbekannt, "Gemeinsame Aufgaben")]
    Gemeinsame = 6,
    /// <summary>
    /// For BvBReha, BvB_BBW, RehaAuW, RVL and AusbBBW this member's text is "Aufgaben des weiteren
    /// Fachpersonals" rather than a psychologist heading. For abH it is "Aufgaben der Fachdienste".
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Aufgaben des Psychologen")]
    [DisplayAuftragstyp(Auftragstyp.abH, "Aufgaben der Fachdienste")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Fachdienste (Psychologin/ Psychologe)")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Fachdienste (Psychologin/ Psychologe)")]
    [DisplayAuftragstyp(Auftragstyp.THB_M1, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.THB_M2, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.THB_M3, "Psychologin/Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.DIAAM, "Aufgaben des Psychologen")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Psychologin/ Psychologe")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des weiteren Fachpersonals")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des weiteren Fachpersonals")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des weiteren Fachpersonals")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des weiteren Fachpersonals")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben des weiteren Fachpersonals")]
    [DisplayAuftragstyp(Auftragstyp.Startklar, "Psychologin/Psychologe")]
    Psychologen = 7,
    /// <summary>
    /// The texts here name pedagogical staff at "Lernort Wohnen", and only BvB3 and the BvBReha,
    /// BvB_BBW, RehaAuW, RVL and AusbBBW types carry one.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Päd. Mitarbeiterin / Mitarbeiter in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben Pädagogischer Mitarbeiter/ Pädagogische Mitarbeiterin Lernort Wohnen")]
    Therapeuten = 8,
    /// <summary>
    /// Only BvB3 and irMoV_04 carry this heading. Both also have a Psychologen heading, so both
    /// rows apply to those programme types.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Weiteres Fachpersonal")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Weiteres Fachpersonal")]
    Fachpersonal = 9,
}
/// <summary>
/// None = 0 is the enum default, so a task whose status was never set reads as "Ausstehend" rather
/// than as an outcome. The short codes N, E, P, X and A are distinct, so each one identifies
/// exactly one member.
/// </summary>
public enum AufgabenStatus
{
    [EnumIcon("button-help-small")]
    [Display(ShortName = "N", Name = "Ausstehend")]
    [Description("Ausstehend")]
    None = 0,
    /// <summary>
    /// The icon names match those of AusbildungenStatus for comparable outcomes. That means ok for
    /// met or finished, orange on-off for partial or in progress, cancel for not met or ended, and
    /// grey remove for dropped or not started.
    /// </summary>
    [EnumIcon("button-ok-small")]
    [Display(ShortName = "E", Name = "Aufgabe wurde erfüllt")]
    [Description("Aufgabe wurde erfüllt")]
    Erfüllt = 1,
    [EnumIcon("button-on-off-orange-small")]
    [Display(ShortName = "P", Name = "Aufgabe wurde teilweise erfüllt")]
    [Description("Aufgabe wurde teilweise erfüllt")]
    TeilweiseErfüllt = 2,
    [EnumIcon("button-cancel-small")]
    [Display(ShortName = "X", Name = "Aufgabe wurde nicht erfüllt")]
    [Description("Aufgabe wurde nicht erfüllt")]
    NichtErfüllt = 3,
    [EnumIcon("button-remove-gray-small")]
    [Display(ShortName = "A", Name = "Aufgabe hinfällig")]
    [Description("Aufgabe hinfällig")]
    Hinfällig = 4
}
/// <summary>
/// Locked = 0 is the enum default, so a value never set means the documentation is blocked. Rights
/// grow with the number: 0 blocks the documentation, 1 opens it read-only and 2 leaves it editable.
/// </summary>
public enum AuftragNachbarbeitungsArt
{
    [Display2(ShortName = "Gesperrt", Name = "Dokumentation sperren")]
    Locked = 0,
    [Display2(ShortName = "Schreibgeschützt", Name = "Dokumentation schreibgeschützt öffnen")]
    OnlyRead = 1,
    /// <summary>
    /// Of the three members only FullRights carries EnumExclude.
    /// </summary>
    [Display2(ShortName = "Offen", Name = "Dokumentation änderbar")][EnumExclude]
    FullRights = 2
}
/// <summary>
/// Every member has an explicit number, so declaring members in another order leaves their values
/// unchanged. An int cast or a stored integer refers to the number, not to the position. 4 and 43
/// to 49 belong to no member. Casting one of them gives a value that Enum.IsDefined rejects and
/// that no DisplayAuftragstyp entry can match.
/// </summary>
public enum Auftragstyp : int
{
    BvB = 0,
    BaE = 1,
    abH = 2,
    RehaAuW = 3,
    AhJ = 5,
    BerEb = 6,
    bbA_V = 7,
    UB = 8,
    FbW = 9,
    TM = 10,
    InRAM = 11,
    bbA_A = 12,
    bbUReha = 13,
    DIAAM = 14,
    IntK = 15,
    AGH = 16,
    BvBPro = 17,
    AsA = 18,
    PerjuF_H = 19,
    WmA = 20,
    BvB_BBW = 21,
    BvBReha = 22,
    AusbBBW = 23,
    THB_M1 = 24,
    THB_M2 = 25,
    THB_M3 = 26,
    THB = 27,
    BOF = 28,
    RVL = 29,
    DeuFöV = 30,
    AsAflexV = 31,
    AsAflex = 32,
    BvB1 = 33,
    BvB2 = 34,
    BvB3 = 35,
    BaE1 = 36,
    BaE2 = 37,
    BaE3 = 38,
    DTZ = 39,
    AsAflex24 = 40,
    irMoV_04 = 41,
    Startklar = 42,
    sonstige = 50,
    unbekannt = 99
}
/// <summary>
/// UE = -1 is the only negative value, so ordering by the underlying number puts it first even
/// though it is declared second. For example, Stunden, UE, Minuten sorts to UE (-1), Minuten (0),
/// Stunden (1). Minuten = 0 is the default unit.
/// </summary>
public enum AufwandEinheiten
{
    Minuten = 0,
    UE = -1,
    Stunden = 1,
    /// <summary>
    /// Tage is the only unit carrying EnumExclude.
    /// </summary>
    [EnumExclude]
    Tage = 2
}
/// <summary>
/// Short codes here are not unique: the three Abgebrochen members all use "X", so a short code
/// alone cannot be mapped back to one member, and the numeric value or Name has to be used for
/// that. NichtBegonnen = 0 is the enum default, so a status never set reads as "Noch nicht
/// begonnen".
/// </summary>
public enum AusbildungenStatus
{
    /// <summary>
    /// This enum labels members with Display2, while AufgabenStatus uses Display from
    /// DataAnnotations. Description repeats the Name text in both.
    /// </summary>
    [EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark")]
    [Display2(ShortName = "N", Name = "Noch nicht begonnen")]
    [Description("Noch nicht begonnen")]
    NichtBegonnen = 0,
    /// <summary>
    /// Attribute order varies between members. C# attaches the same set of attributes whatever
    /// order they are written in.
    /// </summary>
    [Display2(ShortName = "P", Name = "In Prozess")]
    [Description("In Prozess")]
    [EnumIcon("button-on-off-orange-small")]
    InProzess = 1,
    /// <summary>
    /// Both finished states use button-ok-small and differ only in IconBrushRessourceKey,
    /// QlGreenDark for passed and QlYellowDark for not passed. Showing the icon without its brush
    /// makes the two look the same.
    /// </summary>
    [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlGreenDark")]
    [Display2(ShortName = "B", Name = "Beendet - bestanden")]
    [Description("Beendet - bestanden")]
    BeendetBestanden = 2,
    [Display2(ShortName = "NB", Name = "Beendet - nicht bestanden")]
    [Description("Beendet - nicht bestanden")]
    [EnumIcon("button-ok-small", IconBrushRessourceKey = "QlYellowDark")]
    BeendetNichtBestanden = 3,
    [Display2(ShortName = "A", Name = "Nicht angetreten")]
    [Description("Nicht angetreten")]
    [EnumIcon("button-remove-gray-small")]
    NichtAngetreten = 4,
    /// <summary>
    /// This member and AbgebrochenAuszubildenden record which party ended the apprenticeship.
    /// Abgebrochen (7) names no party.
    /// </summary>
    [Display2(ShortName = "X", Name = "Abgebrochen durch Ausbildungsbetrieb")]
    [Description("Abgebrochen durch Ausbildungsbetrieb")]
    [EnumIcon("button-cancel-small")]
    AbgebrochenAusbildungsbetrieb = 5,
    [Display2(ShortName = "X", Name = "Abgebrochen durch Auszubildenden")]
    [Description("Abgebrochen durch Auszubildenden")]
    [EnumIcon("button-cancel-small")]
    AbgebrochenAuszubildenden = 6,
    [Display2(ShortName = "X", Name = "Abgebrochen")]
    [Description("Abgebrochen")]
    [EnumIcon("button-cancel-small")]
    Abgebrochen = 7
}
