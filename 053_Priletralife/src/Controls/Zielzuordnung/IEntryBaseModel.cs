/*
 * Contract for an entry with id, numeric type and mode, title and details; the UNION attribute
 * names three model types.
 */
using System;
using Priletra.life.data;

namespace Priletra.life.Controls.Zielzuordnung
{
    [UNION(new Type[] { typeof(AblaufplanungTnModel), typeof(ZielvereinbarungModel), typeof(FeinzielModel) })]
    public interface IEntryBaseModel
    {
        long EntryID { get; set; }

        int EntryType { get; set; }

        int Modus { get; set; }

        string Bezeichnung { get; set; }

        string Details { get; set; }
    }
}
