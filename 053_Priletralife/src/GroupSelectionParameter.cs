/*
 * Carries the inputs for a group selection: the group kind, the kind of assignment, the ids it
 * refers to, and the ids of persons and participations already present. The constructor stores
 * each argument as given, so the arrays are shared with the caller rather than copied.
 */
using Raldero.Types.Enums;

namespace Priletra.life;

public class GroupSelectionParameter
{
   public GroupSelectionParameter(GruppenArt KategorieArt, GruppenZuordnung GruppenZuordnung, int[] ZuordnungIds, int[] ExistingPersonIds, int[] ExistingTeilnahmeIds)
   {
      this.KategorieArt = KategorieArt;
      this.GruppenZuordnung = GruppenZuordnung;
      this.ZuordnungIds = ZuordnungIds;
      this.ExistingPersonIds = ExistingPersonIds;
      this.ExistingTeilnahmeIds = ExistingTeilnahmeIds;
   }
   public GruppenArt KategorieArt { get; set; }
   public GruppenZuordnung GruppenZuordnung { get; set; }
   public int[] ZuordnungIds { get; set; }
   public int[] ExistingPersonIds { get; set; }
   public int[] ExistingTeilnahmeIds { get; set; }
}
