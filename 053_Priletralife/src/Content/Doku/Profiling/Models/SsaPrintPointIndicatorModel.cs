/*
 * A point on an indicator's scale for printing, with a flag for whether the form chose it.
 */
using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintPointIndicatorModel : SsaPrintPointModelBase
  {
    public SsaPrintPointIndicatorModel(ProfilePointsViewModel sourceIndicatorPoint, bool isChecked) : base(sourceIndicatorPoint)
    {
      Gewählt = isChecked;
    }

    public bool Gewählt { get; set; }
  }
}
