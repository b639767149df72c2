/*
 * Loads the Feinziele of one TeilnahmeverlaufID (@p0) as IEntryBaseModel entries with the constant
 * entry type 0 and mode 2. Each name is taken from the matching undeleted EntryBase row.
 */
using System;


using Priletra.life.data;
using static Priletra.life.data.JOIN;
using Raldero.Enums;
using Raldero.Types.Enums;

namespace Priletra.life.Controls.Zielzuordnung
{
    /// <summary>
    /// The left outer join keeps a Feinziel even without an undeleted EntryBase row; in that case
    /// Bezeichnung is null.
    /// </summary>
    [FROM(ZALLELIO.Feinziele)]
    [JOIN(ZALLELIO.Feinziele, ZALLELIO.EntryBase, "Feinziele.ID = EntryBase.ID AND EntryBase.TechDatenGeloescht = 0", Jointype.LeftOuter)]
    [WHERE(ZALLELIO.Feinziele, "TeilnahmeverlaufID =", " @p0 ")]
    public class FeinzielModel : LoadClassBase, IEntryBaseModel
    {
        [COLUMN(ZALLELIO.Feinziele, "ID")]
        public Int64 EntryID { get; set; }

        /// <summary>
        /// Type 0 is the type that the EntryLinks queries resolve against EntryBase, whose ID this
        /// join matches to Feinziele.ID.
        /// </summary>
        [COLUMN(0)]
        public int EntryType { get; set; }

        [COLUMN(2)]
        public int Modus { get; set; }

        [COLUMN(ZALLELIO.EntryBase, "Name")]
        public string Bezeichnung { get; set; }

        [COLUMN(ZALLELIO.Feinziele, "Ziel")]
        public string Details { get; set; }
    }
}
