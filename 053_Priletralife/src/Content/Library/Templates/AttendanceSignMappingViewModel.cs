/*
 * Holds one mapping from a source attendance sign of at most one or two characters to a target
 * sign. Both values go through the base class's value store, with change tracking switched off.
 */
using Raldero.Components.UI;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Library.Templates;

public class AttendanceSignMappingViewModel : ViewModelBase
{
  protected override bool ChangeTrackingEnabled => false;

  [MaxLength(2, ErrorMessage = "Das Original-Symbol kann nur ein oder zwei Zeichen haben.")]
  public string SourceSign
  {
    get => GetValue<string>();
    set => SetValue(value);
  }

  public string TargetSign
  {
    get => GetValue<string>();
    set => SetValue(value);
  }
}
