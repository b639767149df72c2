/*
 * Enumerates forms of instruction in two numbering schemes, each member labelled in German by a
 * Description attribute and tagged by KurstypGroup with its KursnetKurstypen values. Codes 0 to 7
 * are tagged only for Berufenet, and codes 8 to 9 only for DARK. Codes from 101 upward are tagged
 * for both Server2Server and Direktkurs and also carry a GroupName. The hundreds digit of these
 * codes matches the GroupName: 1xx Präsenzveranstaltung, 2xx Digitale Lernform, 3xx Kombinierte
 * Lernform, 4xx Fernunterricht, 5xx Hybride Lernform and 6xx Sonstige.
 */
using System.ComponentModel;

using Raldero.Enums;

namespace Priletra.openQcat.Enumerations
{
    public enum Unterrichtsform
    {
        /// <summary>
        /// AufAnfrage is code 0 and therefore the enum's default value; like the other low codes,
        /// it is tagged for Berufenet.
        /// </summary>
        [Description("Auf Anfrage")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        AufAnfrage = 0,

        #region Vor-Ort-Unterricht

        /// <summary>
        /// Codes 1 to 3 form the on-site block. The region around them only orders the source and
        /// adds no attribute.
        /// </summary>
        [Description("Vor-Ort-Vollzeit")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        Vollzeit = 1,

        [Description("Vor-Ort-Teilzeit")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        Teilzeit = 2,

        [Description("Wochenendveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        Wochenendveranstaltung = 3,

        #endregion Vor-Ort-Unterricht

        #region Selbststudium

        /// <summary>
        /// FernunterrichtFernstudium (4) in the Berufenet scheme and Fernunterricht (401) in the
        /// Server2Server/Direktkurs scheme are separate members with different codes. A value from
        /// one scheme therefore never equals the other.
        /// </summary>
        [Description("Fernunterricht/ Fernstudium")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        FernunterrichtFernstudium = 4,

        /// <summary>
        /// SelbststudiumElearning's label also names the virtual classroom, which the newer scheme
        /// lists separately as VirtuellesKlassenzimmer, 201.
        /// </summary>
        [Description("E-Learning, Blended Learning, Virtuelles Klassenzimmer")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        SelbststudiumElearning = 5,

        #endregion Selbststudium

        [Description("Blockunterricht")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        Blockunterricht = 6,

        [Description("Inhouse-/ Firmenseminar")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        InhouseFirmenseminar = 7,

        /// <summary>
        /// Einzelmaßnahme and Gruppenmaßnahme are the only DARK-tagged members here: one for
        /// individual support and one for group measures.
        /// </summary>
        [Description("Einzelmaßnahme (Einzelbetreuung)")]
        [KurstypGroup(KursnetKurstypen.DARK)]
        Einzelmaßnahme = 8,

        [Description("Gruppenmaßnahme")]
        [KurstypGroup(KursnetKurstypen.DARK)]
        Gruppenmaßnahme = 9,

        /// <summary>
        /// From here on, each member has two KurstypGroup attributes with the same GroupName, so
        /// its group label is identical for Server2Server and Direktkurs.
        /// </summary>
        [Description("Präsenzunterricht")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Präsenzveranstaltung")]
        Präsenzunterricht = 101,

        [Description("Seminar")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Präsenzveranstaltung")]
        Seminar = 102,

        [Description("Workshop")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Präsenzveranstaltung")]
        Workshop = 103,

        [Description("Praxistraining")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Präsenzveranstaltung")]
        Praxistraining = 104,

        /// <summary>
        /// Each of the first four groups ends with a catch-all member holding the group's highest
        /// code: 105 here, then 206, 304 and 403.
        /// </summary>
        [Description("Sonstige Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Präsenzveranstaltung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Präsenzveranstaltung")]
        SontigePräsenzveranstaltung = 105,

        /// <summary>
        /// VirtuellesKlassenzimmer opens the 2xx Digitale Lernform block. Adding another digital
        /// form means taking 207 and using the same GroupName on both attributes.
        /// </summary>
        [Description("Virtuelles Klassenzimmer")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        VirtuellesKlassenzimmer = 201,

        [Description("Online-Seminar")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        OnlineSeminar = 202,

        [Description("Online-Coaching")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        OnlineCoaching = 203,

        [Description("Selbstlernmodul")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        Selbstlernmodul = 204,

        [Description("Virtual Reality")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        VirtualReality = 205,

        [Description("Sonstige Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Digitale Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Digitale Lernform")]
        SonstigeDigitaleLernform = 206,

        /// <summary>
        /// BlendedLearning, 301, starts the Kombinierte Lernform block. Unlike
        /// SelbststudiumElearning, 5, it is tagged for Server2Server and Direktkurs rather than
        /// Berufenet.
        /// </summary>
        [Description("Blended Learning")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Kombinierte Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Kombinierte Lernform")]
        BlendedLearning = 301,

        [Description("Combined Learning")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Kombinierte Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Kombinierte Lernform")]
        CombinedLearning = 302,

        [Description("Hybrid Learning")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Kombinierte Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Kombinierte Lernform")]
        HybridLearning = 303,

        [Description("Sonstige Kombinierte Lernform")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Kombinierte Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Kombinierte Lernform")]
        SonstigeKombinierteLernform = 304,

        /// <summary>
        /// Fernunterricht and Fernlehrgang share the GroupName Fernunterricht. This is the only
        /// case where a group label equals a member's Description.
        /// </summary>
        [Description("Fernunterricht")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Fernunterricht")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Fernunterricht")]
        Fernunterricht = 401,

        [Description("Fernlehrgang")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Fernunterricht")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Fernunterricht")]
        Fernlehrgang = 402,

        [Description("Sonstiger Fernunterricht")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Fernunterricht")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Fernunterricht")]
        SonstigerFernunterricht = 403,

        /// <summary>
        /// The three hybrid codes, 501 to 503, distinguish attendance at the course site or LVA
        /// versus online, synchronous online participation, and a mix of both.
        /// </summary>
        [Description("Hybrid: Anwesenheit an Kurseinrichtung/LVA oder online")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Hybride Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Hybride Lernform")]
        HybridAnwesendAnKurseinrLvaOnline = 501,

        [Description("Hybrid: online im zeitgleichen Ablauf bis einschließlich Anwesenheit an Kurseinrichtung/LVA")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Hybride Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Hybride Lernform")]
        HybridOnlineImZeitgleichenAblaufBisEinschließAnwesenheitAnKurseinrLva = 502,

        [Description("Hybrid: Mischform aus Anwesenheit an Kurseinrichtung/LVA und online")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Hybride Lernform")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Hybride Lernform")]
        HybridMischformAnwesenheitAnKurseinrLvaOnline = 503,

        /// <summary>
        /// The Sonstige group holds individually adjusted participation, 601, and courses held at
        /// hospitals, rehabilitation sites, prisons or LVA, 602.
        /// </summary>
        [Description("Individuell angepasste Teilnahme")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Sonstige")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Sonstige")]
        IndividuelAngepassteTeilnahme = 601,

        [Description("Krankenhaus, Rehabilitationseinrichtung, Gefängnis, LVA")]
        [KurstypGroup(KursnetKurstypen.Server2Server, GroupName = "Sonstige")]
        [KurstypGroup(KursnetKurstypen.Direktkurs, GroupName = "Sonstige")]
        Krankenhaus_Rehabilitationseinrichtung_Gefängnis_LVA = 602
    }
}
