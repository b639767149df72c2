/*
 * Bundles a role entity with its member's name and LsbNr so the role view model can read them
 * together.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Club.Models
{
    internal class MemberRoleModel
    {
        public MitgliederFunktionen Role { get; init; }
        public NameType? MemberName { get; init; }
        public int? LsbNr { get; init; }
    }
}
