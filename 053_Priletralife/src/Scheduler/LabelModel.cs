/*
 * Wraps an entry category as a bindable label with ID, name and color; the parameterless
 * constructor gives label ID 0. The color getter runs the stored value through
 * ThemedColorConverter on every read, so readers get the converted string while the setter stores
 * the raw one.
 */
using DevExpress.XtraScheduler;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data.EntityClasses;
using System;
using Priletra.Resources;
using Raldero.Components.UI;

namespace Priletra.life.Scheduler;

public class LabelModel : ContentViewModel
{
  public LabelModel() => this.ID = 0;

  public LabelModel(EntryCategories item)
  {
    this.ID = item.ID;
    this.Bezeichnung = item.Bezeichnung;
    this.Color = item.Farbe;
  }

  public int? ID
  {
    get => this.GetValue<int?>(nameof (ID));
    set => this.SetValue<int?>(value, nameof (ID));
  }

  public string Bezeichnung
  {
    get => this.GetValue<string>(nameof (Bezeichnung));
    set => this.SetValue(value, nameof (Bezeichnung));
  }

  public string Color
  {
    get => (string) ThemedColorConverter.Instance.Convert(this.GetValue<string>(nameof (Color)), typeof (string), null, null);
    set => this.SetValue(value, nameof (Color));
  }
}
