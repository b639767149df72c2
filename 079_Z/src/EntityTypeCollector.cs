/*
 * Gathers an entity type together with every entity type in the conceptual model that derives from
 * it at any depth. ResolveEntityTypes seeds a list with the starting type and lets CollectSubtypes
 * append descendants through SubtypeFilterState, which carries the base type, the shared target
 * list and the model. It then reverses the list so that derived types come before their bases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

internal static class EntityTypeCollector {
    /// <summary>
    /// Each call first appends all direct subtypes, then recurses into them in that order. For base
    /// A with children B and C and grandchild D under B, the list gains B, C, then D. The list
    /// passed in is changed in place.
    /// </summary>
    public static void CollectSubtypes(System.Collections.Generic.List<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType> targetTypes, Z.EntityFramework.Extensions.Core.Infrastructure.DbModel model, Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType baseType) {
        EntityTypeCollector.SubtypeFilterState state = new EntityTypeCollector.SubtypeFilterState();
        state.BaseEntityType = baseType;
        state.TargetTypes = targetTypes;
        state.Model = model;
        System.Collections.Generic.List<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType> subtypes = System.Linq.Enumerable.ToList<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType>(System.Linq.Enumerable.Where<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType>((System.Collections.Generic.IEnumerable<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType>)state.Model.ConceptualModel.EntityTypes, new System.Func<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType, bool>(state.HasBaseType)));
        state.TargetTypes.AddRange((System.Collections.Generic.IEnumerable<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType>)subtypes);
        subtypes.ForEach(new System.Action<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType>(state.CollectSubtypesOf));
    }
    public static System.Collections.Generic.List<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType> ResolveEntityTypes(System.Reflection.Assembly assembly, Z.EntityFramework.Extensions.Core.Infrastructure.DbModel model, Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType entityType, bool removeSetEntityType) {
        System.Collections.Generic.List<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType> types = new List<SchemaEntityType>();
        types.Add(entityType);
        CollectSubtypes(types, model, entityType);
        // Reversing puts the deeper, later-collected types first and the starting type last, so
        // [A, B, C, D] becomes [D, C, B, A].
        types.Reverse();
        // The entity set's own type is dropped only when the flag asks for it and at least one
        // other type remains, so the result never becomes empty. With A as the set's type, [D, C,
        // B, A] becomes [D, C, B].
        if (types.Count > 1 && types.Contains(entityType.EntitySet.EntityType) && removeSetEntityType) {
            types.Remove(entityType.EntitySet.EntityType);
        }
        return types;
    }
    /// <summary>
    /// Holds one CollectSubtypes call's arguments for the filter and recursion delegates; every
    /// level has its own instance but shares the same TargetTypes list.
    /// </summary>
    private sealed class SubtypeFilterState {
        public Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType BaseEntityType;
        public System.Collections.Generic.List<Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType> TargetTypes;
        public Z.EntityFramework.Extensions.Core.Infrastructure.DbModel Model;
        public SubtypeFilterState() {
        }
        internal bool HasBaseType(Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType entityType) {
            // Reference comparison, so only direct children of this exact base instance match.
            return (object)entityType.BaseType == (object)BaseEntityType;
        }
        internal void CollectSubtypesOf(Z.EntityFramework.Extensions.Core.SchemaObjectModel.SchemaEntityType entityType) {
            EntityTypeCollector.CollectSubtypes(TargetTypes, Model, entityType);
        }
    }
}
