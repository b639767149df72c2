/*
 * A profile-level scale point for printing, carrying only the fields the base point model copies.
 */
using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintPointProfileModel : SsaPrintPointModelBase
  {
    public SsaPrintPointProfileModel(ProfilePointsViewModel sourcePoint) : base(sourcePoint)
    {
    }
  }
}
