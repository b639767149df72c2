/*
 * Holds the profile's name and its point scale for printing.
 */
using System.Collections.Generic;
using System.Linq;

using Priletra.life.Content.Doku.Profiling.ViewModels;

namespace Priletra.life.Content.Doku.Profiling.Models
{
  public class SsaPrintProfileModel
  {
    public SsaPrintProfileModel(ProfileViewModel SourceProfile)
    {
      Name = SourceProfile.Bezeichnung;
      // This is not materialized, so the point models are rebuilt each time Punkte is enumerated.
      Punkte = SourceProfile.Punkte.Select(x => new SsaPrintPointProfileModel(x));
    }
    public IEnumerable<SsaPrintPointProfileModel> Punkte { get; set; }
    public string Name { get; set; }
  }
}
