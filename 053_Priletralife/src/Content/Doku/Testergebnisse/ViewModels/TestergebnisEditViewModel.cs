/*
 * Holds a test result view model and a list of category names for editing, with the base class
 * change tracking switched off.
 */
using System.Windows;
using Priletra.life.Components.UI;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Testergebnisse.ViewModels
{
  /// <summary>
  /// Schnittstelle zur Bearbeitung von Testergebnissen
  /// </summary>
  public class TestergebnisEditViewModel : EntryBaseEditViewModel<TestergebnisViewModel, data.EntityClasses.Testergebnisse>
  {
    /// <summary>
    /// The constructor takes the result and the category names and stores each through the property
    /// setters.
    /// </summary>
    public TestergebnisEditViewModel(TestergebnisViewModel data, string[] kategorien)
    {
      this.Data = data;
      this.Kategorien = kategorien;
    }

    public string[] Kategorien
    {
      get => GetValue<string[]>();
      set => SetValue(value);
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}
