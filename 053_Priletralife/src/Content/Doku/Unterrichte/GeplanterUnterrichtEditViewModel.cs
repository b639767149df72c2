/*
 * Edit view model for a planned lesson that stores the item to edit together with the subject
 * strings and location view models handed in for the editor.
 */
using Raldero.Types.ValueTypes;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.Content.Doku.Shared;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.Content.Doku.Zielzuordnung.Enums;

namespace Priletra.life.Content.Doku.Unterrichte
{
  public class GeplanterUnterrichtEditViewModel : EntryBaseEditViewModel<GeplanterUnterrichtViewModel,Unterrichtsplanung>
   {
    public GeplanterUnterrichtEditViewModel(GeplanterUnterrichtViewModel data, string[] fächer, StandortViewModel[] standorte)
    {
      this.Data = data;
      this.Fächer = fächer;
      this.Standorte = standorte;
    }

    public string[] Fächer
    {
      get => GetValue<string[]>();
      set => SetValue(value);
    }

    public StandortViewModel[] Standorte
    {
      get => GetValue<StandortViewModel[]>();
      set => SetValue(value);
    }
    /// <summary>
    /// Change tracking is switched off for this editor.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
  }
}
