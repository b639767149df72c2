/*
 * Base for import sources that parse raw data into an ImportTableViewModel and then link its rows
 * to existing records of the chosen ImportArt. Subclasses supply Prepare, Parse, GetTable and
 * Columns. SetRelations is the shared step: it drops duplicate rows, filters the client's
 * undeleted records by each row's connect columns, scores fuzzy matches with the shared
 * Levenshtein instance, and sets DataList, DataID, Import and DataNr on each row. The
 * BackgroundWorker's cancellation flag is polled throughout, and a cancelled run yields null.
 */
using System.ComponentModel;
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;

using DevExpress.Xpf.Grid;

using seltania.controlsWPF;

using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life.Import;

using System.Linq;
using System.Text;
using System.Text.Json;

using DevExpress.Spreadsheet;
using Raldero.Components.UI;

public abstract class ImportDataObject : ViewModelBase
{
  public ImportArten ImportArt;

  /// <summary>
  /// Static, so one Levenshtein instance is shared by every import object.
  /// </summary>
  public static Levenshtein likeLev = new();

  public abstract void Prepare();
  public abstract void Parse();

  public abstract ImportTableViewModel GetTable(BackgroundWorker BW, data.QlDataContext db, FeldObject[] Felder,
    ImportSettings Settings);

  public abstract global::Priletra.life.Import.Column[] Columns { get; }

  /// <summary>
  /// Returns the same view model with rows removed or annotated, or null when the worker is
  /// cancelled or ImportArt has no matching entity set. The loops iterate over a snapshot made with
  /// ToList or ToArray, because rows are removed from _Rows inside the loop.
  /// </summary>
  protected ImportTableViewModel SetRelations(BackgroundWorker BW, data.QlDataContext db,
    ImportTableViewModel FTableViewModel, ImportSettings Settings)
  {
    // Quota value that stands for a full 100 percent match; only such an entry, or a lone unscored
    // one, is linked automatically.
    int linkedEntryID = 100;

    // Keys of the rows seen so far, used to drop exact duplicates; List.Contains scans the whole
    // list for each row.
    List<string> als = new();
    int ln = 0;
    // Maps a connect-column key to its group number; ln counts the groups from 1.
    Dictionary<string, int> likegroups = new();
    if (Settings.MappingType != FieldMappingType.ImportAsNew)
    {
      foreach (ImportRow ir in FTableViewModel.Rows.ToList())
      {
        if (BW.CancellationPending)
        {
          return null;
        }

        bool remove = false;
        StringBuilder sb = new StringBuilder();
        StringBuilder sbv = new StringBuilder();
        // sb joins every non-ignored cell and sbv only the connect cells, each value followed by
        // the 0x1E separator, so the values "ab","c" and "a","bc" give different keys.
        foreach (ImportCell ic in ir._Cells)
        {
          if (!ic.Column.Feld.IsIgnored)
          {
            if (ic.Column.Feld.CanConnect)
            {
              sbv.Append(ic.Textvalue);
              sbv.Append('\x1e');
            }

            sb.Append(ic.Textvalue);
            sb.Append('\x1e');
          }
        }

        string dkey = sb.ToString();
        if (als.Contains(dkey))
        {
          FTableViewModel._Rows.Remove(ir);
          continue;
        }
        else
        {
          als.Add(dkey);
        }

        // Connect cells are split in two: cterms are filtered directly on the query (exact,
        // case-insensitive, or Like that needs no Levenshtein for its target), and cterms2 are
        // Like cells scored by edit distance.
        var cterms = ir._Cells.Where(c => c.Column.Feld.CanConnect && (c.Column.Zuordnung == KeyMappingType.Exact ||
          c.Column.Zuordnung == KeyMappingType.ExactIgnoreCase ||
          (c.Column.Zuordnung == KeyMappingType.Like && c.Column.Feld.LikeWithoutLev(c.Column.Feld.Ziel)))).ToList();
        var cterms2 = ir._Cells.Where(c => c.Column.Feld.CanConnect && (c.Column.Zuordnung == KeyMappingType.Like &&
              !c.Column.Feld.LikeWithoutLev(c.Column.Feld.Ziel))).ToList();

        IQueryable<CommonEntityBase> q1m;
        // Base query: this client's records of the import type that are not marked deleted. Any
        // other import type ends the whole run with null.
        switch (ImportArt)
        {
          case ImportArten.Teilnehmer:
            q1m = db.Teilnehmer.Where(tn => (tn.TechDaten.Geloescht == false && tn.MandantenID == IdentityManager.ClientId));
            break;
          case ImportArten.Kontakt:
            q1m = db.Kontakte.Where(tn => (tn.TechDaten.Geloescht == false && tn.MandantenId == IdentityManager.ClientId));
            break;
          case ImportArten.Mitglieder:
            q1m = db.Mitglieder.Where(tn => (tn.TechDaten.Geloescht == false && tn.MandantID == IdentityManager.ClientId));
            break;
          case ImportArten.Mitarbeiter:
            q1m = db.Mitarbeiter.Where(tn => (tn.TechDaten.Geloescht == false && tn.MandantID == IdentityManager.ClientId));
            break;
          default:
            return null;
        }

        foreach (ImportCell ic in cterms)
        {
          if (BW.CancellationPending)
          {
            return null;
          }

          if (!string.IsNullOrWhiteSpace(ic.Textvalue))
          {
            // Filter narrows q1m through ref, and a null result is reported as a value that could
            // not be read as a date. A blank connect value removes the row, because it cannot be
            // matched.
            ic.Column.Feld.Filter(ref q1m, ic.Textvalue.Trim(), db);
            if (q1m == null)
            {
              throw new Exception(
                $"Feldname: {ic.Column.Name} Zeile: {ir.Index} - konnte nicht als Datum interpretiert werden!");
            }
          }
          else
          {
            FTableViewModel._Rows.Remove(ir);
            remove = true;
            break;
          }
        }

        if (remove) continue;

        // now Like stuff
        IQueryable<LikeObject> opm = null;
        // Each FilterLike query yields candidate values. They are concatenated so that every
        // candidate of every Like column ends up in one sequence, which is grouped by record ID
        // below.
        foreach (ImportCell ic in cterms2)
        {
          if (BW.CancellationPending)
          {
            return null;
          }

          if (!string.IsNullOrWhiteSpace(ic.Textvalue))
          {
            IQueryable<LikeObject> clk = ic.Column.Feld.FilterLike(q1m, ic.Textvalue.Trim(), db);
            if (clk != null)
            {
              if (opm == null)
                opm = clk;
              else
                opm = opm.Concat(clk);
            }
          }
          else
          {
            FTableViewModel._Rows.Remove(ir);
            remove = true;
            break;
          }
        }

        if (remove) continue;

        // Without Like columns, every record left after filtering becomes a candidate with no
        // Quota set. Contacts are projected inside the query, while the other types are loaded
        // untracked and mapped in memory.
        if (opm == null)
        {
          switch (ImportArt)
          {
            case ImportArten.Kontakt:
              ir.DataList = q1m.OfType<Kontakte>().Select(tn => new LoadEntry()
              { ID = tn.ID, _Name = tn.Anzeigename }).ToArray();
              break;
            case ImportArten.Teilnehmer:
              ir.DataList = q1m.OfType<Teilnehmer>().AsNoTracking().ToList().Select(tn => new LoadEntry()
              { ID = tn.ID, Name = tn.Name }).ToArray();
              break;
            case ImportArten.Mitglieder:
              ir.DataList = q1m.OfType<Mitglieder>().AsNoTracking().ToList().Select(tn => new LoadEntry()
              { ID = tn.ID, Name = tn.Name }).ToArray();
              break;
            case ImportArten.Mitarbeiter:
              ir.DataList = q1m.OfType<Mitarbeiter>().AsNoTracking().ToList().Select(tn => new LoadEntry()
              { ID = tn.ID, Name = tn.Name }).ToArray();
              break;
          }
        }
        else
        {
          // For each record, quota is the product of (100 - distance)/100 over its Like values,
          // with the distance taken as a percentage. Example: distances 10 and 20 give 0.9 * 0.8 =
          // 0.72, stored as 72; with MinLikeQuota 70 the threshold is 0.70, so the record is kept.
          // A value with no matching cell, or a blank one, sets the record's quota to zero.
          var gr = opm.GroupBy(tn => tn.ID).ToArray();
          List<LoadEntry> list = new();
          foreach (var p in gr)
          {
            decimal quota = 1.0m;
            foreach (var l in p)
            {
              if (BW.CancellationPending)
              {
                return null;
              }

              var cell = cterms2.Where(f => f.Column.Feld.ZielArtInt == l.Art).FirstOrDefault();
              if (cell != null && !string.IsNullOrWhiteSpace(cell.Textvalue) && l.Value != null)
              {
                string value = cell.Textvalue;
                // Both sides are compared as short date strings, so differing date formats do not
                // add distance. An import value that cannot be parsed throws.
                if (cell.Column.Feld.IsZuordnungDate(l.Art, cell.Column.Feld.Ziel))
                {
                  string expected = DateTime.Parse(l.Value).ToShortDateString();
                  if (DateTime.TryParse(value, out DateTime vdty))
                  {
                    value = vdty.ToShortDateString();
                    quota *= (100 - likeLev.ComputeDec(expected, value)) / 100;
                  }
                  else
                  {
                    throw new Exception(
                      $"Feldname: {cell.Column.Name} Zeile: {ir.Index} - konnte nicht als Datum interpretiert werden!");
                  }
                }
                else
                {
                  quota *= (100 - likeLev.ComputeDec(value, l.Value)) / 100;
                }
              }
              else
              {
                quota = 0;
              }
            }

            // The comparison is strictly greater, so a record exactly at the minimum is dropped.
            // The group's first entry stands for the record.
            if (quota > Settings.MinLikeQuota / 100m)
            {
              var tn = p.First();
              tn.Quota = quota * 100;
              list.Add(tn);
            }
          }

          // Best match first; the linking checks below rely on this order.
          ir.DataList = list.OrderByDescending(t => t.Quota).ToArray();
        }

        // In ImportOnlyMatching mode a row with no candidate is dropped, which also keeps First()
        // in the branch below from failing.
        if (Settings.MappingType == FieldMappingType.ImportOnlyMatching && !ir.DataList.Any())
        {
          FTableViewModel._Rows.Remove(ir);
          continue;
        }

        // A row is linked automatically when it has exactly one unscored candidate, or when its
        // top candidate scores 100 and no second candidate also scores 100. A tie at 100 stays
        // unlinked.
        if (ir.DataList.Any() &&
          ((ir.DataList.First().Quota == null && ir.DataList.Count() == 1) ||
           (ir.DataList.First().Quota == linkedEntryID &&
            (ir.DataList.Count() == 1 || ir.DataList.ElementAtOrDefault(1).Quota! < linkedEntryID)
           )
          )
        )
        {
          ir.DataID = ir.DataList.First().ID;
        }
        else if (Settings.MappingType == FieldMappingType.ImportOnlyMatching)
        {
          // In ImportOnlyMatching mode the best candidate is linked anyway, but a row whose best
          // score is below 100 is excluded from import.
          if (ir.DataList.First().Quota < linkedEntryID) ir.Import = false;
          ir.DataID = ir.DataList.First().ID;
        }

        // Rows with equal connect values share a DataNr, numbered in the order first seen: keys A,
        // B, A give 1, 2, 1.
        string key = sbv.ToString();
        if (!likegroups.ContainsKey(key))
        {
          ln++;
          likegroups.Add(key, ln);
          ir.DataNr = ln;
        }
        else
        {
          ir.DataNr = likegroups[key];
        }
      }
    }
    else
    {
      // ImportAsNew skips deduplication and matching; rows are only grouped by their connect
      // values.
      foreach (ImportRow ir in FTableViewModel.Rows.ToArray())
      {
        StringBuilder sbv = new StringBuilder();
        foreach (ImportCell ic in ir._Cells)
        {
          if (!ic.Column.Feld.IsIgnored && ic.Column.Feld.CanConnect)
          {
            sbv.Append(ic.Textvalue);
            sbv.Append('\x1e');
          }
        }

        string key = sbv.ToString();
        if (!likegroups.ContainsKey(key))
        {
          ln++;
          likegroups.Add(key, ln);
          ir.DataNr = ln;
        }
        else
        {
          ir.DataNr = likegroups[key];
        }
      }
    }

    return FTableViewModel;
  }

  protected override bool ChangeTrackingEnabled => false;
}
