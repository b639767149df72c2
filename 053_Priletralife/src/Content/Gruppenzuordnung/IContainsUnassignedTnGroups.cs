#nullable enable

using System.Collections.Generic;

namespace Priletra.life.Content.Gruppenzuordnung
{
  /// <summary>
  /// Interface für die Shells, die auf ein Interface zugreifen wollen, 
  /// das alle Eingaben berücksichtigen können muss.
  /// </summary>
  public interface IContainsUnassignedTnGroups<GroupModel>
  {
    IList<GroupModel> GlobalGroupsRest { get; set; }
    IList<GroupModel> MandantGroupsRest { get; set; }
    IList<GroupModel> AuftragGroupsRest { get; set; }
    IList<GroupModel> StandortGroupsRest { get; set; }
  }
}
