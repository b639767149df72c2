using Priletra.life.Content.ViewModels;

namespace Priletra.life.Content.Views.Components;

/// <summary>
/// Legt fest, welche Variante des <see cref="AzEditContent"/>-UserControls angezeigt wird.
/// </summary>
public enum AzEditContentModes
{
  /// <summary>
  /// Es handelt sich um einen Teilnahmeverlauf, d.h. es werden die Eigenschaften <see cref="ArbeitszeitenViewModel.GenerationID"/> und <see cref="ArbeitszeitenViewModel.AuftragID"/> berücksichtigt.
  /// </summary>
  Teilnahmeverlauf = 0,
  /// <summary>
  /// Es handelt sich um einen Auftrag, d.h. es wird die Eigenschaft <see cref="ArbeitszeitenViewModel.AuftragID"/> berücksichtigt.
  /// </summary>
  Auftrag = 1,
  /// <summary>
  /// Es handelt sich um einen Mandanten, d.h. es werden die Eigenschaften <see cref="ArbeitszeitenViewModel.AuftragID"/> und <see cref="ArbeitszeitenViewModel.GenerationID"/> nicht berücksichtigt.
  /// </summary>
  Mandant = 2
}
