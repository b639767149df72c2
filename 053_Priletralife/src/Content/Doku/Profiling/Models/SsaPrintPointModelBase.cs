/*
 * Copies the id, order, short label and name of a scale point. The protected constructor lets only
 * derived print models create one.
 */
using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintPointModelBase
  {
    protected SsaPrintPointModelBase(ProfilePointsViewModel sourcePoint)
    {
      Id = sourcePoint.Id;
      Reihenfolge = sourcePoint.Reihenfolge;
      Kürzel = sourcePoint.Kürzel;
      Name = sourcePoint.Bezeichnung;
    }
    public int Id { get; set; }
    public int Reihenfolge { get; set; }
    public string Kürzel { get; set; }
    public string Name { get; set; }
  }
}
