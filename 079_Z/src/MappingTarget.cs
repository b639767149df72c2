/*
 * Groups nine internal lists of conceptual container sets: four pairs, each holding an
 * association-set list and an entity-set list, plus a fifth entity-set list with no
 * association-set partner. Every list is created with the instance, so callers can add to or
 * enumerate any of them without a null check.
 */
using System.Collections.Generic;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal class MappingTarget
{
    internal List<EntityContainerAssociationSet> associationSets1 = new List<EntityContainerAssociationSet>();
    internal List<EntityContainerEntitySet> entitySets1 = new List<EntityContainerEntitySet>();
    internal List<EntityContainerAssociationSet> associationSets2 = new List<EntityContainerAssociationSet>();
    internal List<EntityContainerEntitySet> entitySets2 = new List<EntityContainerEntitySet>();
    internal List<EntityContainerAssociationSet> associationSets3 = new List<EntityContainerAssociationSet>();
    internal List<EntityContainerEntitySet> entitySets3 = new List<EntityContainerEntitySet>();
    internal List<EntityContainerAssociationSet> associationSets4 = new List<EntityContainerAssociationSet>();
    internal List<EntityContainerEntitySet> entitySets4 = new List<EntityContainerEntitySet>();
    internal List<EntityContainerEntitySet> entitySets5 = new List<EntityContainerEntitySet>();
}
