/*
 * Represents the attachments of one EMAW event. The nested LoadEmawAnlagen class reads the
 * EMAW.EreignisseAnlagen rows whose EreignisEreignisID equals the given ID and copies each row
 * into a plain EmawAnlagen object. LoadSafe runs the same query through
 * QlDataContext.ExecuteFunction. ReadableBezeichnung turns stored file names that follow a fixed
 * pattern into a shorter display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;

namespace Priletra.life
{
    public class EmawAnlagen
    {
        /// <summary>
        /// Captures the ten-character prefix, the trailing name part and the .pdf extension; the
        /// three digit blocks between them are matched but dropped from the result.
        /// </summary>
        private static readonly Regex NameRegEx = new Regex("(\\w{10})\\-\\d{8}\\-\\d{6}\\-\\d{3}\\-(\\w+)(\\.pdf)");

        public string? Bezeichnung { get; set; }

        public string? ReadableBezeichnung
        {
            get
            {
                // With no stored name the label is built from the type, e.g. type "PDF" gives
                // "Dokument.pdf"; a null type leaves just "Dokument.".
                if (Bezeichnung == null)
                {
                    return @"Dokument." + DokumentTyp?.ToLower();
                }

                Match match = NameRegEx.Match(Bezeichnung);
                // A successful match always has four groups, the whole match plus three captures.
                // Example: "ABCDEFGHIJ-12345678-123456-123-Antrag.pdf" becomes
                // "Antrag-ABCDEFGHIJ.pdf"; names that don't match are returned as stored.
                if (match.Success && match.Groups.Count == 4)
                {
                    return match.Groups[2] + "-" + match.Groups[1] + match.Groups[3];
                }

                return Bezeichnung;
            }
        }

        public string? DokumentTyp { get; set; }

        public bool Gesendet { get; set; }

        public bool? Signiert { get; set; }

        public int DokumentID { get; set; }

        public static IEnumerable<EmawAnlagen> Load(QlDataContext db, Guid EreignisID)
        {
           return LoadEmawAnlagen.Load(db, EreignisID);
        }

        public static IEnumerable<EmawAnlagen> LoadSafe(QlDataContext db, Guid EreignisID)
        {
            return QlDataContext.ExecuteFunction(db, (x) => Load(x, EreignisID));
        }

        [FROM(EMAW.EreignisseAnlagen)]
        [WHERE(EMAW.EreignisseAnlagen, "EreignisEreignisID = ", " @p0 ")]
        public class LoadEmawAnlagen : LoadClassBase
        {
            [COLUMN(EMAW.EreignisseAnlagen, "Bezeichnung")]
            public string? Bezeichnung { get; set; }

            [COLUMN(EMAW.EreignisseAnlagen, "DokumentTyp")]
            public string? DokumentTyp { get; set; }

            [COLUMN(EMAW.EreignisseAnlagen, "Gesendet")]
            public bool Gesendet { get; set; }

            [COLUMN(EMAW.EreignisseAnlagen, "Signiert")]
            public bool? Signiert { get; set; }

            [COLUMN(EMAW.EreignisseAnlagen, "DokumentID")]
            public int DokumentID { get; set; }

            public static IEnumerable<EmawAnlagen> Load(QlDataContext db, Guid EreignisID)
            {
                // The event ID fills @p0 of the WHERE attribute, and ToArray materializes the
                // mapped rows before they are returned.
                return Load<LoadEmawAnlagen>(db, [EreignisID]).Select(x => new EmawAnlagen() { Bezeichnung = x.Bezeichnung, DokumentID = x.DokumentID, DokumentTyp = x.DokumentTyp, Gesendet = x.Gesendet, Signiert = x.Signiert }).ToArray();
            }
        }
    }
}
