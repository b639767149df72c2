/*
 * Classifies the kind of school or institution offering a course, using code 0 and codes 100 to
 * 115 with German Description labels. Each member also carries KurstypGroup attributes naming the
 * KursnetKurstypen values it is tagged for. Codes 100 to 114 are tagged for Direktkurs, Berufenet
 * and Server2Server. Code 0 carries those three plus DARK, and code 115 carries DARK only.
 */
using System.ComponentModel;

using Raldero.Enums;

namespace Priletra.openQcat.Enumerations
{
    public enum Schulart
    {
        /// <summary>
        /// KeineZuordnung is the enum's default value and the only member tagged with all four
        /// KursnetKurstypen values used in this file.
        /// </summary>
        [Description("Keine Zuordnung möglich")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.DARK)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        KeineZuordnung = 0,

        /// <summary>
        /// Codes 100 to 115 run without gaps. Adding a member means taking the next free code, 116,
        /// so that existing numbers stay unchanged.
        /// </summary>
        [Description("Allgemeinbildende Schule/Einrichtung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        AllgemeinbildendeSchule = 100,

        [Description("Berufsakademie / Duale Hochschule")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Berufsakademie = 101,

        /// <summary>
        /// Berufsschule's label covers vocational schools and institutions in general, which is
        /// wider than the member name.
        /// </summary>
        [Description("Berufsbildende Schule/Einrichtung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Berufsschule = 102,

        [Description("Berufsbildungswerk")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Berufsbildungswerk = 103,

        [Description("Berufsförderungswerk")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Berufsförderungswerk = 104,

        [Description("Einrichtung der beruflichen Weiterbildung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        EinrichtungDerBeruflichenWeiterbildung = 105,

        /// <summary>
        /// Fachhochschule's label also includes universities of applied sciences.
        /// </summary>
        [Description("Fachhochschule / Hochschule für angewandte Wissenschaften")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Fachhochschule = 106,

        [Description("Kunst- und Musikhochschule")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        KunstMusikhochschule = 107,

        [Description("Universität")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Universität = 108,

        /// <summary>
        /// VergleichbareRehabilitationseinrichtung (109) and MedBeruflRehabilitationseinrichtung
        /// (110) are separate rehabilitation categories with distinct codes.
        /// </summary>
        [Description("vergleichbare Rehabilitationseinrichtung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        VergleichbareRehabilitationseinrichtung = 109,

        [Description("med.-berufl. Rehabilitationseinrichtung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        MedBeruflRehabilitationseinrichtung = 110,

        /// <summary>
        /// Codes 111 to 114 cover further kinds of higher education: administrative, church,
        /// private and own-type universities.
        /// </summary>
        [Description("Verwaltungshochschule")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        Verwaltungshochschule = 111,

        [Description("Kirchliche Hochschule")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        KirchlicheHochschule = 112,

        [Description("Private Hochschule")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        PrivateHochschule = 113,

        [Description("Hochschule eigenen Typs")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        HochschuleEigenenTyps = 114,

        /// <summary>
        /// AktivierungBeruflEingliederung is tagged only for DARK, unlike codes 100 to 114, which
        /// carry Direktkurs, Berufenet and Server2Server. This matches
        /// Bildungsart.AktivierungBeruflicheEingliederung, which is also tagged only for DARK.
        /// </summary>
        [Description("Träger von Maßnahmen zur Aktivierung und beruflichen Eingliederung")]
        [KurstypGroup(KursnetKurstypen.DARK)]
        AktivierungBeruflEingliederung = 115
    }
}
