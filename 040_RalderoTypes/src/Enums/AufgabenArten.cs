/*
 * Declares six enumerations: role-based task kinds, task status, a documentation-editing mode,
 * order types, effort units and training status. Their members pair fixed integer values with
 * display metadata held in attributes. AufgabenArten depends on Auftragstyp. Each of its role
 * members carries one DisplayAuftragstyp attribute per order type, holding the heading text that
 * role gets under that order type. Attributes do nothing on their own and only matter when code
 * reads them by reflection. Every member is given its value explicitly, so moving lines keeps
 * values fixed, and two of the enums, Auftragstyp and AufwandEinheiten, add second names for
 * existing values.
 */
using Raldero.Types.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Types.Enums;

/// <summary>
/// Only members 1 to 9 carry DisplayAuftragstyp attributes, and each of them repeats it many times.
/// The attribute class must therefore allow multiple uses on one target, or this would not compile.
/// Which order types a role lists varies, and a role has no label for an order type missing from
/// its list. For example, Ausbilder has none for AsA, and Betreuer has none for BaE, sonstige or
/// unbekannt. Across all members, BOF, DeuFöV, DTZ and every Auftragstyp value from 100 up appear
/// in no DisplayAuftragstyp attribute here.
/// </summary>
public enum AufgabenArten
{
    /// <summary>
    /// Tn has the widest list, 41 order types, which is the Gemeinsame list plus UB. The wording
    /// shifts by order type. InRAM and WmA use "Teilnehmenden", UB and PerjuF_H use slashed forms,
    /// Startklar and the AsAflex variants use "teilnehmenden Person", and the AsA family adds the
    /// parenthesised exclusion. For irMoV_04 the label is just the person term without "Aufgaben".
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
    /// <summary>
    /// Ausbilder lists 24 order types. It has no label for AGH, bbUReha, BerEb, InRAM, WmA, abH,
    /// the four AsA variants, bbA_A, bbA_V, the four THB variants or DIAAM. For RehaAuW and RVL the
    /// label text itself limits the role to integrative rehab training, and for UB it names a
    /// company contact person instead.
    /// </summary>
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
    /// <summary>
    /// Lehrkraft lists 32 order types. Compared with Tn it lacks AGH, BerEb, InRAM, UB, DIAAM and
    /// the four THB variants. The AsA family uses the plural "Lehrkräfte", and most of the newer
    /// variants (Startklar, bbA_A, bbA_V, BvB1 to BvB3, irMoV_04) give the bare role name.
    /// </summary>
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
    /// <summary>
    /// Sozialpädagoge lists 39 order types, every one of Tn's except BerEb and UB. For the AsAflex
    /// variants the label names the support activity, "Sozialpädagogische Begleitung", rather than
    /// a person.
    /// </summary>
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
    /// Betreuer lists only 15 order types, and its label names a different job under almost each of
    /// them. Examples are Betreuer for AGH, Berufseinstiegsbegleiter for BerEb,
    /// Integrationsbegleiter for InRAM, Qualifizierungstrainer for UB, Bildungsbegleiter for the
    /// BvB family and Case Manager for AusbBBW. There is no entry for the BaE family, FbW, TM,
    /// sonstige or unbekannt.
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
    /// <summary>
    /// Gemeinsame gives the same text, "Gemeinsame Aufgaben", for all 40 order types it lists, so
    /// only the presence of an entry varies. UB is the one order type from Tn's list that has no
    /// entry here.
    /// </summary>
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
    /// Psychologen lists 18 order types, and not all of its labels name a psychologist. For abH the
    /// text refers to Fachdienste, and for BvBReha, BvB_BBW, RehaAuW, RVL and AusbBBW it refers to
    /// "weiteres Fachpersonal". The unlabelled Psychologe (40) is a separate value.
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
    /// All six labels on Therapeuten refer to pedagogical staff at Lernort Wohnen, and none names a
    /// therapist. The unlabelled PädagogischeMitarbeiter (37), LernortWohnen (34) and Therapeut
    /// (54) are separate values, not equal to this one.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Päd. Mitarbeiterin / Mitarbeiter in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Aufgaben des/der Päd. Mitarbeiters/in Lernort Wohnen")]
    [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Aufgaben Pädagogischer Mitarbeiter/ Pädagogische Mitarbeiterin Lernort Wohnen")]
    Therapeuten = 8,
    /// <summary>
    /// Fachpersonal has labels only for BvB3 and irMoV_04. FachPersonal (23) differs only in letter
    /// case, and WeiteresFachpersonal (58) is also separate. C# identifiers are case-sensitive, so
    /// both names coexist, and case-sensitive Enum.Parse keeps them apart.
    /// </summary>
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Weiteres Fachpersonal")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Weiteres Fachpersonal")]
    Fachpersonal = 9,
    /// <summary>
    /// From here to Ziel, no member carries an attribute, so a label lookup on any of them finds
    /// nothing. Many are spelling or case variants of each other or of the labelled members, such
    /// as gemeins, gemeinsam, Gemeinsam and GemeinsameAufgaben, or Lehrkraefte and Lehrkräfte. Each
    /// still has its own number, so none compares equal to another.
    /// </summary>
    Arbeitshilfen = 10,
    Aufg = 11,
    Aufg_FZF = 12,
    Ausbbegleiter = 13,
    Ausbildungsbegleitende = 14,
    Ausbildungsbegleiter = 15,
    Ausbildungsbegleitung = 16,
    Bildungsbegleiter = 17,
    Bildungstraeger = 18,
    BildungstraegerFachlich = 19,
    BildungstraegerSoziale = 20,
    BildungstraegerTeilnehmer = 21,
    Coaching = 22,
    FachPersonal = 23,
    Fördermassnahmen = 24,
    gemeins = 25,
    gemeinsam = 26,
    /// <summary>
    /// Gemeinsam (27) and Gemeinsame (6) are different values; only Gemeinsame carries
    /// DisplayAuftragstyp labels.
    /// </summary>
    Gemeinsam = 27,
    GemeinsameAufgabe = 28,
    gemeinsameAufgaben = 29,
    GemeinsameAufgaben = 30,
    Hauptinhalt = 31,
    Lehrkraefte = 32,
    Lehrkräfte = 33,
    LernortWohnen = 34,
    Member = 35,
    Netzwerk = 36,
    PädagogischeMitarbeiter = 37,
    Person = 38,
    PraktischeErprobung = 39,
    Psychologe = 40,
    SozialArbeiter = 41,
    Sozialpäd = 42,
    Sozialpädagage = 43,
    Sozialpädagoginnen = 44,
    SozialPädagogischeMitarbeiter = 45,
    Sozialpaed = 46,
    SozialPaed = 47,
    Sozialpaedagoge = 48,
    SozialPaedBegleitung = 49,
    Teilnehmende = 50,
    Teilnehmer = 51,
    TeilnehmerMnZv = 52,
    TeilnehmerZug = 53,
    Therapeut = 54,
    /// <summary>
    /// TN and Tn differ only in case. Enum.Parse without ignoreCase turns "TN" into 55 and "Tn"
    /// into 1, and only 1 has labels.
    /// </summary>
    TN = 55,
    TnAufgabenÜbertragung = 56,
    Unt = 57,
    WeiteresFachpersonal = 58,
    /// <summary>
    /// Ziel holds the highest value, 59, so a new member appended here would take 60 to keep every
    /// number unique.
    /// </summary>
    Ziel = 59
}
/// <summary>
/// None is 0, the default of an unset field, so a new record reads as pending ("Ausstehend").
/// Statuses 0 to 4 each carry an icon key, a one-letter ShortName and a Name. Description repeats
/// the Name, so code reading either DisplayAttribute or DescriptionAttribute gets the same text.
/// </summary>
public enum AufgabenStatus
{
    [EnumIcon("button-help-small")]
    [Display(ShortName = "N", Name = "Ausstehend")]
    [Description("Ausstehend")]
    None = 0,
    [EnumIcon("button-ok-small")]
    [Display(ShortName = "E", Name = "Aufgabe wurde erfüllt")]
    [Description("Aufgabe wurde erfüllt")]
    Erfüllt = 1,
    [EnumIcon("button-on-off-orange-small")]
    [Display(ShortName = "P", Name = "Aufgabe wurde teilweise erfüllt")]
    [Description("Aufgabe wurde teilweise erfüllt")]
    TeilweiseErfüllt = 2,
    /// <summary>
    /// The X short name means NichtErfüllt here, while in AusbildungenStatus it is shared by three
    /// abort states; short letters are only unique within this enum.
    /// </summary>
    [EnumIcon("button-cancel-small")]
    [Display(ShortName = "X", Name = "Aufgabe wurde nicht erfüllt")]
    [Description("Aufgabe wurde nicht erfüllt")]
    NichtErfüllt = 3,
    [EnumIcon("button-remove-gray-small")]
    [Display(ShortName = "A", Name = "Aufgabe hinfällig")]
    [Description("Aufgabe hinfällig")]
    Hinfällig = 4,
    /// <summary>
    /// Gering, Hoch and Mittel carry no attributes, so reading DisplayAttribute or
    /// DescriptionAttribute on them returns null. They are numbered in alphabetical order rather
    /// than by size, so Mittel (7) compares greater than Hoch (6).
    /// </summary>
    Gering = 5,
    Hoch = 6,
    Mittel = 7
}
/// <summary>
/// Locked is 0, so an unset value reads as locked. None here is 7, not 0, so it is not the default.
/// Only the first three members carry labels.
/// </summary>
public enum AuftragNachbarbeitungsArt
{
    /// <summary>
    /// Display2 is a separate attribute type from the DataAnnotations Display used by
    /// AufgabenStatus. DisplayAttribute is sealed, so Display2 cannot derive from it, and a lookup
    /// for DisplayAttribute finds nothing on these members.
    /// </summary>
    [Display2(ShortName = "Gesperrt", Name = "Dokumentation sperren")]
    Locked = 0,
    [Display2(ShortName = "Schreibgeschützt", Name = "Dokumentation schreibgeschützt öffnen")]
    OnlyRead = 1,
    /// <summary>
    /// FullRights is the only member of this enum that carries EnumExclude, and it carries it
    /// together with a Display2 label on the same line.
    /// </summary>
    [Display2(ShortName = "Offen", Name = "Dokumentation änderbar")][EnumExclude]
    FullRights = 2,
    /// <summary>
    /// Members 3 to 7 carry no Display2 label, so a label lookup on them returns nothing.
    /// </summary>
    AllInTeilanahmeverlauf = 3,
    KeinZeitraum = 4,
    Nachbearbeiten = 5,
    Nachbetreuung = 6,
    None = 7
}
/// <summary>
/// The explicit int base type is the same as the default. BvB is 0, so default(Auftragstyp) and any
/// unset field read as BvB, not as unbekannt or NoTyp. No member has the value 4, 43 to 49 or 51 to
/// 98. Casting such an int gives a value that Enum.IsDefined rejects and that ToString prints as a
/// bare number, for example 4 prints as "4".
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
    /// <summary>
    /// DeuFöV (30) and DeuFoev (218) differ only in the umlaut spelling and are separate values
    /// that do not compare equal.
    /// </summary>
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
    /// <summary>
    /// sonstige (50) and unbekannt (99) are the only members outside 0 to 42 that carry
    /// AufgabenArten labels.
    /// </summary>
    sonstige = 50,
    unbekannt = 99,
    /// <summary>
    /// From here on, each member is either a new number or an alias set to an earlier member. For a
    /// value with several names, ToString and Enum.GetName are not guaranteed to return any
    /// particular one. Code must not expect to get back the spelling it parsed, for example "ABH"
    /// may come back as "abH" or "Abh".
    /// </summary>
    _gs_emaw = 100,
    AB = 101,
    Abgabe_AZAV_Bestätigung = 102,
    Abgabe_Ersatzbestätigung = 103,
    Abgabe_Sonstige = 104,
    Abgabe_Umlage = 105,
    /// <summary>
    /// An alias is the same value as its target, so Abh, AbH and ABH all equal abH (2).
    /// Enum.Parse("ABH") yields 2, and a switch cannot list two names for one value as separate
    /// cases, because the compiler rejects duplicate case labels.
    /// </summary>
    Abh = abH,
    AbH = abH,
    ABH = abH,
    abH_mBE = 106,
    abH_oBE = 107,
    Abholer = 108,
    Abofaa = 109,
    AFlex30 = 110,
    AFlex40 = 111,
    AFlex40Demo = 112,
    Agh = AGH,
    AGH_Arbeitsgelegenheit = 113,
    AHB = 114,
    Ahj = AhJ,
    AHJ = AhJ,
    Aktivierungskurs = 115,
    AktivierungsMaßnahme = 116,
    AllgemeineAusbildung = 117,
    Anbieter_ASA = 118,
    Anbieter_kostenlos = 119,
    Asa = AsA,
    ASA = AsA,
    /// <summary>
    /// AsA_Flex (120) is a new value, unlike AsaFlex, ASAflex and ASAFLEX below, which are aliases
    /// of AsAflex (32). A switch case on AsAflex therefore does not catch AsA_Flex.
    /// </summary>
    AsA_Flex = 120,
    AsA_Flex_Nicht_Anerkannte_Vorphase = 121,
    AsaFlex = AsAflex,
    ASAflex = AsAflex,
    ASAFLEX = AsAflex,
    ASAflex_BBE = 122,
    ASAflex_V = 123,
    /// <summary>
    /// AsaFlex24 is an alias of AsAflex24 (40), but AsaFlex24_2024_ is a new value, 124.
    /// </summary>
    AsaFlex24 = AsAflex24,
    AsaFlex24_2024_ = 124,
    AsaFlexBase = 125,
    AsaFlexH = 126,
    ASAFLEXKL_B_AP = 127,
    AsaFlexNeu = 128,
    ASAFLEXREHAJUG = 129,
    AsaFlexSp = 130,
    ASAFlexStep1 = 131,
    ASAFlexStep2 = 132,
    AsaFlexVorphase = 133,
    AsaFlexVorphaseNeu = 134,
    AsAmitLbr = 135,
    AsaProjekt = 136,
    AsaReha = 137,
    ASP = 138,
    AspAsaVbO = 139,
    AspAsaVbU = 140,
    AsR = 141,
    AsRmitLbr = 142,
    AssistenzAzubi2024 = 143,
    AssistenzInteraktiv = 144,
    AssistenzinteraktivPersonbezogen = 145,
    ASTARTKLAR = 146,
    Auftrag = 147,
    Auftragsart_35_ASA_FLEX_2024 = 148,
    AuL = 149,
    AusbildungsbegleitendeHilfen = 150,
    AUW = 151,
    AvAHS = 152,
    AVGS11 = 153,
    Bae = BaE,
    BAE = BaE,
    BaE_integrativ = 154,
    BaE_ISES = 155,
    BaE_kombiniert = 156,
    BaE_kooperativ = 157,
    BaE_P1 = 158,
    BaE_P2 = 159,
    BaE_P3 = 160,
    Bae_Reha = 161,
    BaE_Status_Quo = 162,
    BAE_V1 = 163,
    BAE_V2 = 164,
    BAE_V3 = 165,
    Bae1 = BaE1,
    Bae2 = BaE2,
    BAE2Maßnahme = 166,
    Bae3 = BaE3,
    BAE3Maßnahme = 167,
    BAJugendA = 168,
    BAMF_DesTeilnehmersVorhandenseinPotentialeErei = 169,
    Bba = 170,
    BBA = 171,
    BbaReh = 172,
    BBE = 173,
    BBE_a = 174,
    BBE_Startklar = 175,
    BBE_V = 176,
    BBF = 177,
    BBG = 178,
    BBGundDP = 179,
    BbRehagartig = 180,
    BBSyst = 181,
    BBV_V3 = 182,
    Bea = 183,
    BERATUNGBEWERBER = 184,
    Bereb = BerEb,
    BEREB = BerEb,
    BerufsfelderprkundenPerjuf = 185,
    Berufsorientierung = 186,
    Berufsvorbereitung = 187,
    BerV_Reha = 188,
    Beschaeftigungsangebote = 189,
    BildungAusbildungsstand = 190,
    BJBV = 191,
    blfdAgh = 192,
    BRB = 193,
    Bvb = BvB,
    BVB = BvB,
    BvB_a = 194,
    Bvb_Bbw_Mn = 195,
    BvB_BBW_Reha9sor9scr = 196,
    BVB_I = 197,
    BVB_II = 198,
    BvB_Mn = 199,
    BvB_Pro_Mn = 200,
    BvB_Reha = 201,
    BvB_Reha_Mn = 202,
    BvB_Reha_Pfvo = 203,
    BvB_v = 204,
    BVB_V1 = 205,
    BVB_V2 = 206,
    BvB_versp = 207,
    Bvb1 = BvB1,
    Bvb2 = BvB2,
    Bvb3 = BvB3,
    BvB3_Mn = 208,
    BvbAbH = 209,
    BvbBbw = 210,
    BVBBBW = 211,
    BvBM = 212,
    BvbPro = BvBPro,
    BVBPRO = BvBPro,
    BvbPV = 213,
    BvbReha = BvBReha,
    BVBREHA = BvBReha,
    BVD = 214,
    BvIC = 215,
    BvIP = 216,
    Coaching = 217,
    DeuFoev = 218,
    dualeAusbildung = 219,
    eBBE = 220,
    EBER = 221,
    Eintritt = 222,
    EintrRufen = 223,
    ELatA = 224,
    Entw_Gesamtplan = 225,
    EQ = 226,
    eREHAVORBEREITUNG = 227,
    EuJb = 228,
    EzP = 229,
    FbjA = 230,
    FbjU = 231,
    Fortschreib_Gesamtplan = 232,
    Fortschreibung = 233,
    Gru = 234,
    hat_Unterstuetzung = 235,
    InfoPoint = 236,
    Inram = InRAM,
    INRAM = InRAM,
    INRAM_MN = 237,
    Intk_Dtz = 238,
    INtK_Tn = 239,
    IR_MO_V04 = 240,
    IrMo_V04 = 241,
    IrMoV04 = 242,
    JBA = 243,
    JiB = 244,
    Jobcoaching = 245,
    K5_0 = 246,
    Kerb = 247,
    KFP = 248,
    KooperatiVersorg = 249,
    KooperativeTraegerschaft_MVP = 250,
    Kurs = 251,
    LAVK = 252,
    LiD = 253,
    LTA = 254,
    Mitarbeiterunterstützung = 255,
    MitgliedAsaFlex = 256,
    MitgliedAsaFlexKlein = 257,
    Mn_AsaFlex = 258,
    MQB = 259,
    Neubegründung = 260,
    NoTyp = 261,
    NQ_AsA_flex = 262,
    /// <summary>
    /// Null (263) and NULL (264) are ordinary distinct members, not aliases of each other or of any
    /// value with special meaning.
    /// </summary>
    Null = 263,
    NULL = 264,
    Orthopädie = 265,
    Outplacement = 266,
    P04_Bildungsbegleitung = 267,
    P05_Bildungsbegleitung_mit_LE = 268,
    PAG = 269,
    PerjAV = 270,
    Perjuf = 271,
    PerJuf = 272,
    PF = 273,
    Preisträger = 274,
    ProfilingBonn = 275,
    ProfilingDortmund = 276,
    PSA = 277,
    Qualifyme = 278,
    QualiTV = 279,
    QVL = 280,
    ReBK = 281,
    ReBUG = 282,
    Reha = 283,
    Reha1 = 284,
    RehaAbH = 285,
    RehaAuw = RehaAuW,
    REHAAUW = RehaAuW,
    RehaVlAuw = 286,
    RehaVorbereitung = 287,
    RehaVorbereitung9S0U = 288,
    RehaVorbereitungAuw = 289,
    RehaWma = 290,
    ReHuH = 291,
    RewT = 292,
    RPG = 293,
    Rückmeldung_nach3monatigem_Berufsorientierung = 294,
    Rückmeldung_nach6monatigem_Eingliederungsmaßnahme13Abs = 295,
    Rückmeldung_nach9monatigem_Eingliederungsmaßnahme14Abs = 296,
    RückmeldungBAMF = 297,
    RückmeldungKeineGrundlage = 298,
    RückmeldungMaßn = 299,
    RückmeldungPerspektive = 300,
    RückmeldungPhasenwechsel = 301,
    RueckMe_Rentenantrag = 302,
    Rueckmeldung_Probezeit = 303,
    SBA = 304,
    SBB = 305,
    SBP = 306,
    SGB3 = 307,
    SonstBbR = 308,
    Standard = 309,
    /// <summary>
    /// Starklar (310), ASTARTKLAR (146), StartklarNeu (311) and StartklarPlus (312) are all
    /// separate from Startklar (42), and only Startklar has AufgabenArten labels.
    /// </summary>
    Starklar = 310,
    StartklarNeu = 311,
    StartklarPlus = 312,
    StellungnahmeBAMF = 313,
    Teilnehmerbericht = 314,
    Thb = THB,
    THB_BaE_einerIDS = 315,
    Thb1 = 316,
    Thb2 = 317,
    Thb3 = 318,
    THBa_Baa = 319,
    THBv = 320,
    THBV1 = 321,
    THBV1REH = 322,
    THBV2 = 323,
    THBV3REH = 324,
    TrainingC = 325,
    TrainingZ = 326,
    ÜberbetrieblichePraktika = 327,
    Übergang_Ausbildungsvorbereitung_Bvb__BaE_ = 328,
    Übergang_HF = 329,
    Übergang_Praktikum = 330,
    Überleitung_SGB_III = 331,
    UeberbetrieblicheMaßnahme = 332,
    /// <summary>
    /// Unbekannt is an alias of unbekannt (99). Undefined (333), Undek (334), Unknown (335) and
    /// NoTyp (261) are distinct values, so a check for unbekannt does not match them.
    /// </summary>
    Unbekannt = unbekannt,
    Undefined = 333,
    Undek = 334,
    Unknown = 335,
    Unterstützung = 336,
    Vermittlungsbudget = 337,
    VL_AuW = 338,
    Voqual = 339,
    Vota = 340,
    Voti = 341,
    Voua = 342,
    Voub = 343,
    VP = 344,
    W3 = 345,
    WMA = WmA,
    ZFO = 346,
    // order types that 053's goal, report and planning code names; numbered on after the ones above
    ABHMassnahmeInBetrieblicherBetreuungNEu = 347,
    ABHabilitationsmassnahmeinbetrieblichebetreuung = 348,
    ANA = 349,
    ASA_Gefährdung = 350,
    ASA_Umweltfaktoren = 351,
    AbHIntegration = 352,
    Abfinden = 353,
    AbhSchulischeVorbereitungsmassnahme = 354,
    AbschlossbezogeneSozialpädagogischeBegleitung = 355,
    Ahs_Ausbildung = 356,
    Ahs_Einstiegsqualifizierung = 357,
    AktivierungundEingliederung = 358,
    Allgemein = 359,
    Anerkennung = 360,
    Anschlusscoaching_IPA = 361,
    ArbeitsErprobung = 362,
    Arbeitsassistenz = 363,
    Arbeitsmarktintegrationscoaching = 364,
    Arbeitsuchend = 365,
    ArbeitsweltnaheQualifizierungPhase1 = 366,
    ArbeitsweltnaheQualifizierungPhase2 = 367,
    ArbeitsweltnaheQualifizierungPhase3 = 368,
    AsA0802 = 369,
    AsAgD = 370,
    AufBzwAsa = 371,
    Aufnahmebescheid = 372,
    AusbBbwBvb = 373,
    Ausbildung = 374,
    Ausbildungsvorbereitung = 375,
    BAB133 = 376,
    BAB148 = 377,
    BAB149 = 378,
    BAB150 = 379,
    BAB153 = 380,
    BAB154 = 381,
    BAB155 = 382,
    BAB163 = 383,
    BAB164 = 384,
    BAB168 = 385,
    BAB169 = 386,
    BAB174 = 387,
    BAB175 = 388,
    BAECD_ME = 389,
    BAECD_MELB = 390,
    BaEDeltaPlus = 391,
    BerufsVorbereitungHandwerklich = 392,
    Berufsausbildung = 393,
    BerufsausbildungAsA = 394,
    BerufsausbildungAsAETZ = 395,
    BerufsvorbereitendeMassnahme = 396,
    BerufsvorbereitungForderbedarfKindeswohlgefaehrdung = 397,
    BerufsvorbereitungForderbedarfLegastheniker = 398,
    BerufsvorbereitungKurz = 399,
    BerufsvorbereitungsjahrForderbedarfLegastheniker = 400,
    BerufsvorbereitungsjahrforderbedarfMigranten = 401,
    Bummmit2025 = 402,
    BvBReha_Ausschreibung = 403,
    BvBReha_Preisverhandlung = 404,
    BvB_Begleitung = 405,
    BvB_Schule = 406,
    BvB_Seminar = 407,
    BvB_Vermittlung = 408,
    BvB_Werkstatt = 409,
    BvbBbwBvb = 410,
    Deu_TnIV = 411,
    ESFBegleitung = 412,
    ESFJugend = 413,
    ESFModellprojekt = 414,
    ESFProvider = 415,
    ESF_AJUBI = 416,
    ESF_BAMF = 417,
    ESF_BAMF_AVGS = 418,
    ESF_BAMF_Calypso = 419,
    ESF_BMFT = 420,
    ESF_BQ = 421,
    ESF_HARTZ = 422,
    ESF_HaKo = 423,
    ESF_IDA = 424,
    ESF_INNodes = 425,
    ESF_KOFA = 426,
    ESF_MBE = 427,
    ESF_OS = 428,
    ESF_QualInfra = 429,
    ESF_Regionen = 430,
    Einstiegsqualifizierung = 431,
    EinstiegsqualifizierungNachtraeglich = 432,
    EinstiegsqualifizierungStarten = 433,
    EinstiegsqualifizierungUntern12Mon = 434,
    EinstiegsqualifizierungVerlaengern = 435,
    EinstiegsqualifizierungVorphase = 436,
    Ergänzendes_Coaching_Ausbildung = 437,
    ErlassVBEE = 438,
    ErmittlungundVorbereitung = 439,
    ExperimentierphaseSt175FoerderbedarfReha = 440,
    GEP = 441,
    GML = 442,
    GMLBasic = 443,
    HKJ_KJP = 444,
    INNodes = 445,
    IRMA_V04 = 446,
    InbeQ = 447,
    InnovationsstelleHandwerk = 448,
    Integrationszentral = 449,
    Interventionszentrum = 450,
    Interventionszentrum_2025 = 451,
    IrMoV = 452,
    JJL_ISA = 453,
    JMD = 454,
    JMD_ESFPlus = 455,
    JMD_P = 456,
    Kolleg = 457,
    LJC = 458,
    LuvTypen = 459,
    Massnahmeverlaengerung = 460,
    NachBbA = 461,
    PEG = 462,
    Phon_Aufbaulehrgang = 463,
    Phon_Ausbildung = 464,
    PluS = 465,
    Projekt = 466,
    QualLife = 467,
    QualiApp = 468,
    Qualift_Berufsfindung = 469,
    Qualift_Förderlehrgang = 470,
    Qualift_Vorbereitung = 471,
    ReExamen = 472,
    TeilnahmeAmThbStationaer2 = 473,
    TeilnahmeAmThbTagesbildungsstaette = 474,
    ThB_12Wochen = 475,
    ThB_7Wochen = 476,
    ThB_Reha = 477,
    UVAPlusStartenEinstieg = 478,
    UVAPlusStartenModul2 = 479,
    UVAPlusStartenModul3 = 480,
    UebergangsqualifizierungBvB = 481,
    UebergangsqualifizierungBvBAMZ = 482,
    UebergangsqualifizierungIjBStarten = 483,
    UebergangsqualifizierungIjBStartenAMZ = 484,
    UebergangsqualifizierungIjBStartenQual2026 = 485,
    UmschulungStarten = 486,
    UmschulungStartenASSB = 487,
    UmschulungStartenIntegration = 488,
    Unbesetzt33 = 489,
    VAE = 490,
    VAU = 491,
    VAUEA = 492,
    VAUEinstieg = 493,
    VBE = 494,
    VBEE = 495,
    Weiterbildung = 496,
    mia = 497,
    /// <summary>
    /// mia_verteilen holds the highest number in Auftragstyp, 498. No number from 347 to 498
    /// repeats an earlier member's value, so the next free value is 499.
    /// </summary>
    mia_verteilen = 498
}
/// <summary>
/// Minuten is 0 and therefore the default unit. MIN and STD are aliases of Minuten and Stunden. Min
/// (6), Minuten_4 (9), Minutes (10) and Std (12) are separate values that do not compare equal to
/// them.
/// </summary>
public enum AufwandEinheiten
{
    Minuten = 0,
    /// <summary>
    /// UE is -1. Enum.GetValues sorts by unsigned magnitude, so -1 (all bits set) comes after every
    /// other unit instead of first, and any code that ranks units by numeric value puts UE below
    /// Minuten.
    /// </summary>
    UE = -1,
    Stunden = 1,
    /// <summary>
    /// Tage is the only member of this enum that carries EnumExclude.
    /// </summary>
    [EnumExclude]
    Tage = 2,
    Keine = 3,
    Manntage = 4,
    ManuelleUE = 5,
    Min = 6,
    MIN = Minuten,
    /// <summary>
    /// Minuen is 8 and Min is 6, so no member has the value 7. Likewise Std is 12 and Stundensaetze
    /// is 14, so nothing has 13. Casting 7 or 13 gives a value that Enum.IsDefined rejects and that
    /// ToString prints as a number.
    /// </summary>
    Minuen = 8,
    Minuten_4 = 9,
    Minutes = 10,
    Platzstunden = 11,
    Std = 12,
    STD = Stunden,
    Stundensaetze = 14,
    Unknown = 15,
    Unterrichtseinheiten = 16,
    ZE = 17
}
/// <summary>
/// NichtBegonnen is 0, so an unset status reads as not started. Members 0 to 7 pair a Display2
/// label with a Description that repeats its Name. Attribute order on a member varies, which does
/// not matter to a lookup by attribute type.
/// </summary>
public enum AusbildungenStatus
{
    [EnumIcon("button-help-small", IconBrushRessourceKey = "QlBlueDark")]
    [Display2(ShortName = "N", Name = "Noch nicht begonnen")]
    [Description("Noch nicht begonnen")]
    NichtBegonnen = 0,
    [Display2(ShortName = "P", Name = "In Prozess")]
    [Description("In Prozess")]
    [EnumIcon("button-on-off-orange-small")]
    InProzess = 1,
    /// <summary>
    /// BeendetBestanden and BeendetNichtBestanden use the same icon key, "button-ok-small", and
    /// differ only by IconBrushRessourceKey. Code that shows only the icon key cannot tell them
    /// apart.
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
    /// The three abort states share ShortName "X" and the cancel icon, so only Name or Description
    /// tells them apart. Mapping a short name or icon back to a member cannot pick one of the
    /// three.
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
    Abgebrochen = 7,
    /// <summary>
    /// Prozess (8) carries no attributes and is a separate value from InProzess (1), so a check for
    /// InProzess does not match it, and a label lookup on it returns nothing.
    /// </summary>
    Prozess = 8
}
