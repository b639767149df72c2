/*
 * Builds a joined need text for this goal agreement in two variants. Each reads the Inhalt of
 * Inhaltstyp 2 need rows for this ID through a fresh, untracked data context, and joins the
 * non-blank texts with a blank line between them. A row is only read while no undeleted content
 * entry of a given Art holds a non-blank Wert.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.UI;
using Priletra.connect.core;
using Priletra.life.Content.Doku.Zielzuordnung.Models;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Ziele
{
    public partial class Zielvereinbarung : ViewModelBase, IZuordnungableItem
    {
        private string GetBedarf_1()
        {
            using var db = ConnectionManager.NewDataContext("ConfigureAndBuildAufgaben");
            // Once one undeleted Art 16 entry with non-blank Wert exists, every row is filtered
            // out, so the array and the result are empty.
            var liste = db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(f => f.Inhaltstyp == 2 && f.ZielvereinbarungID == this.ID && !db.ZielvereinbarungenInhalte.Where(x => (int)x.ZielvereinbarungID == (int)f.ZielvereinbarungID && (bool)(bool?)(x.TechDaten.Geloescht == false) && (int)x.Art == 16 && x.Wert != (string)null && !string.IsNullOrEmpty(x.Wert.Trim()))!.Any())!.Select(f => f.Inhalt)!.ToArray()!;
            string text = liste.Aggregate(new StringBuilder(), (sb, s) =>
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    // Two line breaks go before every text but the first. For example, "A", " ",
                    // "B" yields A, blank line, B, and the whitespace entry is skipped.
                    if (sb.Length > 0) { sb.AppendLine(""); sb.AppendLine(""); }
                    sb.Append(s);
                }
                return sb;
            }, sb => sb.ToString());
            return text;
        }
        private string GetBedarf_2()
        {
            using var db = ConnectionManager.NewDataContext("ConfigureAndBuildAufgaben");
            // Same as GetBedarf_1, except the blocking content entry is of Art 12.
            var liste = db.ZielvereinbarungenFoerderbedarf.AsNoTracking().Where(Foerderbedarf => Foerderbedarf.Inhaltstyp == 2 && Foerderbedarf.ZielvereinbarungID == this.ID && !db.ZielvereinbarungenInhalte.Where(x => (int)x.ZielvereinbarungID == (int)Foerderbedarf.ZielvereinbarungID && (bool)(bool?)(x.TechDaten.Geloescht == false) && (int)x.Art == 12 && x.Wert != (string)null && !string.IsNullOrEmpty(x.Wert.Trim()))!.Any())!.Select(Foerderbedarf => Foerderbedarf.Inhalt)!.ToArray()!;
            string text = liste.Aggregate(new StringBuilder(), (sb, s) =>
            {
                if (!string.IsNullOrWhiteSpace(s))
                {
                    if (sb.Length > 0) { sb.AppendLine(""); sb.AppendLine(""); }
                    sb.Append(s);
                }
                return sb;
            }, sb => sb.ToString());
            return text;
        }
    }
}
