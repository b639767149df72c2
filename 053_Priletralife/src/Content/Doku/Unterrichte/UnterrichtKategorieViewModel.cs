/*
 * Represents a lesson category as a nullable id plus display text in a view model with change
 * tracking off. The constructor sets both values through the observable setters.
 */
using System.Windows;
using Raldero.Components.UI;
using Raldero.Enums;
using Priletra.life.Content.Doku.QLPlan.Infrastructure;
using Priletra.life.data;
using Priletra.life.ViewModels;

namespace Priletra.life.Content.Doku.Unterrichte
{
  /// <summary>
  /// Represents the user interface component that models a unterricht kategorie.
  /// </summary>
  public class UnterrichtKategorieViewModel : ViewModelBase
  {
    public UnterrichtKategorieViewModel(int? id, string bezeichnung)
    {
      // The id may be null, so a category without a stored id can still be shown with its text.
      Id = id;
      Bezeichnung = bezeichnung;
    }
    public int? Id
    {
      get => GetValue<int?>();
      set => SetValue(value);
    }

    public string Bezeichnung
    {
      get => GetValue<string>();
      set => SetValue(value);
    }

    protected override bool ChangeTrackingEnabled => false;
  }
}
