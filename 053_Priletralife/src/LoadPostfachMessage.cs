/*
 * Loads one page of mailbox messages from the document table: the nested subclass selects
 * documents in the given folder IDs under archive and delete filters, and the outer class reads
 * from it as a derived table named Dokument, taking up to PageSize rows whose ID lies outside the
 * range from LastMinID to LastMaxID. Message data is decoded in SQL from two packed fields:
 * Bezeichnung holds the subject, then after CHAR(31) the original recipient IDs separated by
 * CHAR(30), and Tags holds CHAR(30)-separated entries prefixed with [INTERN]. Parameters @p0 to
 * @p4 follow the argument array in Load, and @IDList1 carries PfadIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    [TOP(" @p2 ")]
    [FROM(typeof(LoadPostfachMessageSubClass), "Dokument")]
    [WHERE("Dokument.ID <", " @p3 ", " OR ", "Dokument.ID >", " @p4 ")]
    public class LoadPostfachMessage : LoadClassBase
    {
        [ORDER(true)]public int ID { get; set; }
        [COLUMN("PfadId")]public int MailBoxPfadId { get; set; }
        /// <summary>
        /// Cut is the 1-based position of CHAR(31); SUBSTRING from 0 with length Cut yields Cut-1
        /// characters, the text before the separator. For 'Hi'+CHAR(31)+'3'+CHAR(30)+'5', Cut is 3
        /// and the result is 'Hi'.
        /// </summary>
        [COLUMN("CASE WHEN Cut > 0 THEN SUBSTRING(Bezeichnung, 0, Cut) ELSE Bezeichnung END")]public string Bezeichnung { get; set; }
        [COLUMN("CASE WHEN Tags LIKE '%[[]INTERN]BETREFF=%' THEN CAST(1 as bit) ELSE CAST(0 as bit) END")]public bool HasNewBetreff { get; set; }
        /// <summary>
        /// The start offset skips the tag prefix: '[INTERN]BETREFF=' is 16 characters, so the value
        /// starts at 17; STUFF with FOR XML PATH joins all matches with commas and drops the
        /// leading one.
        /// </summary>
        [COLUMN("STUFF((SELECT ',' + SUBSTRING(value, 17, LEN(value)-16) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]BETREFF=%' FOR XML PATH ('')),1,1,'')")]public string NewBetreff { get; set; }
        /// <summary>
        /// Continuing the example, the text after position 3 is '3'+CHAR(30)+'5', split and joined
        /// to '3,5'; without CHAR(31) the result is ''.
        /// </summary>
        [COLUMN("CASE WHEN Cut > 0 THEN STUFF((SELECT ',' + value FROM STRING_SPLIT(SUBSTRING(Bezeichnung, Cut+1, LEN(Bezeichnung)-Cut), CHAR(30)) FOR XML PATH ('')),1,1,'')  ELSE '' END")]public string OldEmpfängerIDs { get; set; }
        /// <summary>
        /// '[INTERN]AN=' and '[INTERN]CC=' are 11 characters each, hence offset 12; [[] in the LIKE
        /// pattern matches a literal '['.
        /// </summary>
        [COLUMN("STUFF((SELECT ',' + SUBSTRING(value, 12, LEN(value)-11) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]AN=%' FOR XML PATH ('')),1,1,'')")]public string NewEmpfängerIDs { get; set; }
        [COLUMN("STUFF((SELECT ',' + SUBSTRING(value, 12, LEN(value)-11) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]CC=%' FOR XML PATH ('')),1,1,'')")]public string CcIDs { get; set; }
        /// <summary>
        /// Only the first matching entry is used; offsets 19, 17, 21 and 19 here and below skip
        /// prefixes of 18, 16, 20 and 18 characters, and the column is null when no such tag
        /// exists.
        /// </summary>
        [COLUMN("(SELECT TOP(1) CAST(SUBSTRING(value, 19, LEN(value)-18) AS int) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]REPLY_FOR=%')")]public int? ReplyFor { get; set; }
        [COLUMN("(SELECT TOP(1) SUBSTRING(value, 17, LEN(value)-16) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]REPLIED=%')")]public string LastReply { get; set; }
        [COLUMN("(SELECT TOP(1) CAST(SUBSTRING(value, 21, LEN(value)-20) AS int) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]FORWARD_FOR=%')")]public int? ForwardFor { get; set; }
        [COLUMN("(SELECT TOP(1) SUBSTRING(value, 19, LEN(value)-18) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]FORWARDED=%')")]public string LastForward { get; set; }
        /// <summary>
        /// The sender comes from the FROM= tags (13-character prefix, offset 14) when any exist,
        /// otherwise from the document's creating user.
        /// </summary>
        [COLUMN("CASE WHEN Tags LIKE '%[[]INTERN]FROM=%' THEN STUFF((SELECT ',' + SUBSTRING(value, 14, LEN(value)-13) FROM STRING_SPLIT(Tags, CHAR(30)) WHERE value LIKE '%[[]INTERN]FROM=%' FOR XML PATH ('')),1,1,'') ELSE TechDatenErstelltUser END")]public string SenderKürzel { get; set; }
        [COLUMN("Beschreibung")]public string Peek { get; set; }
        [COLUMN("TechDatenErstelltDatum")]public DateTime Datum { get; set; }
        [COLUMN("TechDatenGeloescht")]public bool Gelöscht { get; set; }
        [COLUMN("TechDatenArchiviert")]public bool Archiviert { get; set; }
        /// <summary>
        /// '.mailsend' gives 4, '.mailread' 3, '.mailseen' 2, and anything else, null included,
        /// gives 1; these numbers match the MailStatus values.
        /// </summary>
        [COLUMN("CASE WHEN Dateierweiterungen = '.mailsend' THEN 4 WHEN Dateierweiterungen = '.mailread' THEN 3 WHEN Dateierweiterungen = '.mailseen' THEN 2 ELSE 1 END")] public MailStatus Status { get; set; }

        [FROM(LIB.Dokumente)]
        [JOIN(LIB.Dokumente, LIB.Dokumententypen, "Dokumententypen.ID = Dokumente.DokumententypId")]
        [WHERE(LIB.Dokumente, "PfadId IN", " (SELECT ID FROM @IDList1) ", " AND ", LIB.Dokumente, "TechDatenArchiviert =", " @p0 ", " AND ", LIB.Dokumente, "TechDatenGeloescht =", " @p1 ")]
        [WHERE(LIB.Dokumente, "TechDatenGeloescht", " = 0 ", " OR ", "(", " @p1 ", " = 1 ", " AND ", LIB.Dokumente, "TechDatenGeloeschtDatum >= CAST(DATEADD(day, -90, CURRENT_TIMESTAMP) as date))")]
        public class LoadPostfachMessageSubClass : LoadClassBase
        {
            [COLUMN(LIB.Dokumente, "ID")]public int ID { get; set; }
            [COLUMN(LIB.Dokumente, "PfadId")]public int PfadId { get; set; }
            [COLUMN(LIB.Dokumente, "Bezeichnung")]public string Bezeichnung { get; set; }
            public string Dateierweiterungen { get; set; }
            [COLUMN(LIB.Dokumente, "TechDatenErstelltUser")]public DateTime TechDatenErstelltUser { get; set; }
            [COLUMN(LIB.Dokumente, "TechDatenErstelltDatum")]public DateTime TechDatenErstelltDatum { get; set; }
            [COLUMN(LIB.Dokumente, "TechDatenGeloescht")]public bool TechDatenGeloescht { get; set; }
            [COLUMN(LIB.Dokumente, "TechDatenArchiviert")]public bool TechDatenArchiviert { get; set; }
            [COLUMN(LIB.Dokumente, "Beschreibung")]public string Beschreibung { get; set; }
            [COLUMN(LIB.Dokumente, "Tags")]public string Tags { get; set; }
            /// <summary>
            /// 1-based position of the first CHAR(31) in Bezeichnung, 0 when absent; the outer
            /// columns split subject and recipients on it.
            /// </summary>
            [COLUMN("CHARINDEX(CHAR(31), Dokumente.Bezeichnung)")]public int Cut { get; set; }
        }
        public enum MailStatus
        {
            Mail = 1,
            Seen = 2,
            Read = 3,
            Send = 4
        }
        public static IEnumerable<LoadPostfachMessage> Load(QlDataContext db, int[] PfadIDs, bool Archiviert, bool Gelöscht, int PageSize, int LastMinID, int LastMaxID)
        {
            // An empty or null folder list returns an empty result without a database call.
            if(PfadIDs == null || !PfadIDs.Any())
            {
                return Array.Empty<LoadPostfachMessage>();
            }
            // The first array fills @p0 to @p4 in this order; the second supplies @IDList1.
            return LoadClassBase.Load<LoadPostfachMessage>(db, [Archiviert, Gelöscht, PageSize, LastMinID, LastMaxID], [PfadIDs]);
        }
        public static IEnumerable<LoadPostfachMessage> LoadSafe(QlDataContext db, int[] PfadIDs, bool Archiviert, bool Gelöscht, int PageSize, int LastMinID, int LastMaxID)
        {
            if (PfadIDs == null || !PfadIDs.Any())
            {
                return Array.Empty<LoadPostfachMessage>();
            }
            // The lambda forwards all seven tuple items to Load in the same order as this method's
            // parameters.
            return QlDataContext.ExecuteFunction(new Tuple<QlDataContext, int[], bool, bool, int, int, int>(db, PfadIDs, Archiviert, Gelöscht, PageSize, LastMinID, LastMaxID), x => { return LoadPostfachMessage.Load(x.Item1, x.Item2, x.Item3, x.Item4, x.Item5, x.Item6, x.Item7); });
        }
    }
}
