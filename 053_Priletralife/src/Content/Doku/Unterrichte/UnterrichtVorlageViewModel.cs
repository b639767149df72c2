/*
 * Wraps either a stored lesson (Unterrichte) or a lesson plan (Unterrichtsplanung) as a template
 * and copies its values into a performed-lesson view model. Each constructor keeps its source
 * entity, sets IsPlanung and reads the source fields into observable properties, filling
 * UnterrichtId or PlanungId and leaving the other one null. ApplyVorlage chooses the write path by
 * IsPlanung. A lesson template is written synchronously. A plan template also takes the time range
 * from the plan's weekday slots and asynchronously loads the plan's parent links so that they are
 * preselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Data.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.UI;
using Raldero.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Doku.QLPlan.Infrastructure;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.ViewModels;

namespace Priletra.life.Content.Doku.Unterrichte
{
    using Unterrichte = Priletra.life.data.EntityClasses.Unterrichte;
  /// <summary>
  /// Represents the user interface component that models a unterricht vorlage.
  /// </summary>
  public class UnterrichtVorlageViewModel : ViewModelBase
  {
    /// <summary>
    /// Only the field that matches the constructor used is set; WritePlanungAsync reads
    /// OriginalPlanung, so the plan path needs IsPlanung to be true.
    /// </summary>
    private Unterrichte OriginalUnterricht;
    private Unterrichtsplanung OriginalPlanung;

    public UnterrichtVorlageViewModel(Unterrichte dbUnterricht)
    {
      this.OriginalUnterricht = dbUnterricht;
      this.IsPlanung = false;
      this.ReadValues(dbUnterricht);
    }

    public UnterrichtVorlageViewModel(Unterrichtsplanung dbPlanung)
    {
      this.OriginalPlanung = dbPlanung;
      this.IsPlanung = true;
      this.ReadValues(dbPlanung);
    }

    public bool IsPlanung
    {
      get => GetValue<bool>();
      set => SetValue(value);
    }

    public string Bezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
    public int? KategorieId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public ZeitraumType Zeitraum
    {
      get => GetValue<ZeitraumType>();
      set => SetValue(value);
    }
    public int? LehrkraftId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }
    public string Bemerkung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public NameType LehrkraftName
    {
      get => GetValue<NameType>();
      set => SetValue(value);
    }
    /// <summary>
    /// Gibt die Lehrkraft in einem formatierten Text an.
    /// </summary>
    public string Lehrkraft
    {
      get => GetValue<string>();
      set => SetValue(value);
    }
    /// <summary>
    /// Gibt die Details zum Unterricht an.
    /// </summary>
    public string Details
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public string Lerninhalte
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public int? UnterrichtId
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public string Methoden
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    public long? PlanungId
    {
      get => GetValue<long?>();
      set => SetValue(value);
    }

    #region Lese- und Schreiboperationen

    /// <summary>
    /// Learning content comes from Lernziel. The teacher text falls back to an empty string, so
    /// Details is never built from null; it joins the teacher text and the period text through
    /// ConcatString with ", " as separator.
    /// </summary>
    private void ReadValues(Unterrichte dbItem)
    {
      this.Bezeichnung = dbItem.Bezeichnung;
      this.KategorieId = dbItem.KategorieID;
      this.Zeitraum = dbItem.Zeitraum;
      this.LehrkraftId = dbItem.LehrkraftID;
      // The Lehrkraft navigation is dereferenced without a null check here, so it must be loaded
      // whenever LehrkraftID has a value.
      if (this.LehrkraftId.HasValue)
        this.LehrkraftName = dbItem.Lehrkraft.Name;
      this.Lehrkraft = dbItem.Lehrkraft?.ToString() ?? string.Empty;
      this.Bemerkung = dbItem.Bemerkungen;
      this.Details = this.Lehrkraft.ConcatString(dbItem.Zeitraum.ToString(), ", ");
      this.Lerninhalte = dbItem.Lernziel;
      this.UnterrichtId = dbItem.ID;
      this.PlanungId = null;
    }

    /// <summary>
    /// KategorieId is not read for plans and keeps its default. Methoden is filled only on this
    /// path.
    /// </summary>
    private void ReadValues(Unterrichtsplanung dbItem)
    {
      this.Bezeichnung = dbItem.Bezeichnung;
      this.Zeitraum = dbItem.Zeitraum;
      this.LehrkraftId = dbItem.LehrkraftID;
      this.Bemerkung = dbItem.Bemerkung;
      this.LehrkraftName = dbItem.Lehrkraft?.Name;
      // The linked teacher's name in first-name format is used when there is one; otherwise
      // LehrkraftQL5 is used, or an empty string if that is null or empty.
      this.Lehrkraft = this.LehrkraftName != null ? this.LehrkraftName.ToString(NameType.NameFormat.Vorname) 
        : (string.IsNullOrEmpty(dbItem.LehrkraftQL5) ? "" : dbItem.LehrkraftQL5);
      this.Details = this.Lehrkraft.ConcatString(dbItem.Zeitraum.ToString(), ", ");
      this.Lerninhalte = dbItem.Lerninhalte;
      this.UnterrichtId = null;
      this.PlanungId = dbItem.ID;
      this.Methoden = dbItem.Methoden;
    }

    /// <summary>
    /// A plan template may only be applied to a new item, meaning Id 0. For any other item a
    /// NotSupportedException is thrown before anything is written. A lesson template may be applied
    /// to any item.
    /// </summary>
    public async Task ApplyVorlage(DurchgeführterUnterrichtViewModel item)
    {
      if(this.IsPlanung && item.Id != 0)
        throw new NotSupportedException("Ein geplanter Unterricht kann nur für neue durchgeführte Unterrichte ausgewählt werden.");

      if(this.IsPlanung)
      {
        await WritePlanungAsync(item);
      }
      else
      {
        WriteUnterricht(item);
      }
    }

    /// <summary>
    /// The remark passes through TrimString with 500 as its first argument. The teacher is
    /// overwritten only when the template has one, and Lerninhalte only for a new item, so an
    /// existing item keeps its learning content.
    /// </summary>
    private void WriteUnterricht(DurchgeführterUnterrichtViewModel item)
    {
      item.Thema = this.Bezeichnung;
      item.Bemerkung = this.Bemerkung.TrimString(500, 0, ' ');
      if (this.LehrkraftId.HasValue)
        item.LehrkraftId = this.LehrkraftId;
      if (item.Id == 0)
      {
        item.Lerninhalte = this.Lerninhalte;
      }
      item.UnterrichtId = UnterrichtId;
      item.PreselectedParents = null;
    }

    /// <summary>
    /// Unlike WriteUnterricht, this always overwrites Lerninhalte and Methoden and clears
    /// UnterrichtId. It then fills the item's time range and its preselected parents.
    /// </summary>
    private async Task WritePlanungAsync(DurchgeführterUnterrichtViewModel item)
    {
      item.Thema = this.Bezeichnung;
      item.Bemerkung = this.Bemerkung.TrimString(500, 0, ' ');
      item.Lerninhalte = this.Lerninhalte;
      item.Methoden = this.Methoden;
      
      if(this.LehrkraftId.HasValue)
        item.LehrkraftId = this.LehrkraftId;
      item.UnterrichtId = null;
      
      // Ermittlung des aktuellen Zeitraums aus den Daten der Unterrichtsplanung
      var mapper = new Dictionary<DayOfWeek, ZeitraumType>()
      {
        {DayOfWeek.Monday, this.OriginalPlanung.Mo.Zeitraum },
        {DayOfWeek.Tuesday, this.OriginalPlanung.Di.Zeitraum },
        {DayOfWeek.Wednesday, this.OriginalPlanung.Mi.Zeitraum },
        {DayOfWeek.Thursday, this.OriginalPlanung.Do.Zeitraum },
        {DayOfWeek.Friday, this.OriginalPlanung.Fr.Zeitraum },
        {DayOfWeek.Saturday, this.OriginalPlanung.Sa.Zeitraum },
        {DayOfWeek.Sunday, this.OriginalPlanung.So.Zeitraum },
      };

      // The search starts at the current day and steps back one day at a time. The first weekday
      // whose plan slot has both Von and Bis supplies the times, placed on that day's date with
      // only hour and minute taken and seconds set to zero.
      var today = DateTime.Now;
      // The loop ends once the date reaches seven days ago, so seven days including today are
      // checked, each weekday once. Example: on a Wednesday with only a Monday slot 08:00 to
      // 09:30, the range becomes Monday's date from 08:00 to 09:30. If no slot is complete, the
      // item's range stays unchanged.
      var limit = today.Date.AddDays(-7);

      do
      {
        var dow = today.DayOfWeek;
        if(mapper[dow].Von != null && mapper[dow].Bis != null)
        {
          var von = mapper[dow].Von.Value;
          var bis = mapper[dow].Bis.Value;
          item.Ue.Zeitraum.Von = new DateTime(today.Year, today.Month, today.Day, von.Hour, von.Minute, 0);
          item.Ue.Zeitraum.Bis = new DateTime(today.Year, today.Month, today.Day, bis.Hour, bis.Minute, 0);
          break;
        }

        today = today.AddDays(-1);
      } while(today.Date != limit);

      // Lerninhalte aus der Planung holen
      item.Lerninhalte = this.Lerninhalte;
      // Parents linked to the planned lesson are preselected; this requires the links controller
      // to be registered in the host services.
      var data = await App.Host.Services.GetService<EntryLinksController>().LoadEntryDataLinkByChildIdAsync(new GeplanterUnterrichtViewModel(this.OriginalPlanung, null));
      // Each link becomes one pair of parent id and parent type; an empty result gives an empty
      // array.
      item.PreselectedParents = data
        .Select(x => (x.ParentEntryId, x.ParentEntryType))
        .ToArray();
    }
    #endregion

    protected override bool ChangeTrackingEnabled => false;
  }
}
