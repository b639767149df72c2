/*
 * Classifies the type of education offered, using codes 0 and 100 to 110 plus 130 and 131. Each
 * member carries a German Description label and one or more KurstypGroup attributes naming
 * KursnetKurstypen values. A member can be tagged for several of these values; for example,
 * KeineZuordnung is tagged for Direktkurs and Server2Server. Members 107 and 108 are tagged only
 * with Arbeitsamt.
 */
using System.ComponentModel;

using Raldero.Enums;

namespace Priletra.openQcat.Enumerations
{
    public enum Bildungsart
    {
        /// <summary>
        /// Code 0 is the enum's default value, so an unset Bildungsart reads as KeineZuordnung.
        /// </summary>
        [Description("Keine Zuordnung möglich")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        KeineZuordnung = 0,

        [Description("Allgemeinbildung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        Allgemeinbildung = 100,

        [Description("Berufliche Grundqualifikation")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        BeruflicheGrundqualifikation = 101,

        [Description("Berufsausbildung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        Berufsausbildung = 102,

        [Description("Gesetzlich/gesetzesähnlich geregelte Fortbildung/Qualifizierung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        GeregelteFortbildung = 103,

        [Description("Fortbildung/Qualifizierung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        [KurstypGroup(KursnetKurstypen.Server2Server)]
        FortbildungQualifizierung = 104,

        [Description("Nachholen des Berufsabschlusses")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        NachholenDesBerufsabschlusses = 105,

        [Description("Rehabilitation")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        Rehabilitation = 106,

        [Description("Studienangebot - grundständig")]
        [KurstypGroup(KursnetKurstypen.Arbeitsamt)]
        StudienangebotGrundständig = 107,

        [Description("Studienangebot - weiterführend")]
        [KurstypGroup(KursnetKurstypen.Arbeitsamt)]
        StudienangebotWeiterführend = 108,

        [Description("Umschulung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        Umschulung = 109,

        /// <summary>
        /// The member name and its Description label differ here: the label reads
        /// Berufssprachkurse.
        /// </summary>
        [Description("Berufssprachkurse")]
        [KurstypGroup(KursnetKurstypen.Berufenet)]
        IntegrationssprachkurseBAMF = 110,

        /// <summary>
        /// The numbering jumps from 110 to 130 here. AktivierungBeruflicheEingliederung is the only
        /// member tagged with KursnetKurstypen.DARK.
        /// </summary>
        [Description("Aktivierung/berufliche Eingliederung")]
        [KurstypGroup(KursnetKurstypen.DARK)]
        AktivierungBeruflicheEingliederung = 130,

        [Description("Initiierte Weiterbildung")]
        [KurstypGroup(KursnetKurstypen.Direktkurs)]
        InitiierteWeiterbildung = 131
    }
}
