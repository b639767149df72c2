/*
 * Resolves the cross-references in a parsed schema object model by looking names up in the model's
 * dictionaries: navigation properties, relationship ends, referential constraints, entity sets and
 * association sets are each linked to the objects they name, in most cases in both directions.
 * Each binder holds its context in public fields, such as Model, EntityType, Association or Owner,
 * and exposes an instance method that is handed to ForEach or Single as a callback. Those fields
 * must therefore be set before the callback runs. Entity types, relationships and entity sets must
 * already be registered in the lookups before binding starts.
 */
using System;
using System.Linq;
using System.Runtime.Versioning;
using Core=Z.EntityFramework.Extensions.Core;
using SchemaObjectModel=Z.EntityFramework.Extensions.Core.SchemaObjectModel;

/// <summary>
/// Builder helper class.
/// </summary>
internal partial class MappingBuilder
{
	#region Process Schema
	private sealed partial class EntityTypeInitializer
	{
		internal void BindNavigationProperty(Core.SchemaObjectModel.NavigationProperty navigationProperty)
		{
			var navigationEnds = new NavigationEnds();
			navigationEnds.Navigation = navigationProperty;

			string associationName = TypeResolver.GetNameAfterLast(navigationProperty.Relationship, ".");
			// The indexer on RelationshipsByName is keyed by the name GetNameAfterLast returns, so the relationship must
			// already be registered under that name before navigation properties are bound.
			SchemaObjectModel.Relationship association = Model.RelationshipsByName[associationName];

			navigationProperty.Association = association;

			// Single throws when no end, or more than one end, carries the navigation's FromRole
			// (or ToRole on the next line), so each role must appear exactly once in the
			// relationship.
			var fromEnd = association.Ends.Single(navigationEnds.MatchesFromRole);
			var toEnd = association.Ends.Single(navigationEnds.MatchesToRole);
			fromEnd.ParentRelationship = association;
			toEnd.ParentRelationship = association;
			navigationProperty.FromRoleEnd = fromEnd;
			navigationProperty.ToRoleEnd = toEnd;
		}
	}

	/// <summary>
	/// Callback holder that attaches properties, navigation properties and key references to the
	/// entity type in EntityType, which must be assigned first.
	/// </summary>
	private sealed class EntityTypeBinder
	{
		public Core.SchemaObjectModel.SchemaEntityType EntityType;

		internal void SetPropertyParent(Core.SchemaObjectModel.Property property)
		{
			property.ParentEntity = EntityType;
		}

		internal void SetNavigationParent(Core.SchemaObjectModel.NavigationProperty navigationProperty)
		{
			navigationProperty.ParentEntity = EntityType;
		}

		internal void ResolveKeyProperty(Core.SchemaObjectModel.PropertyRefElement key)
		{
			// Looks key.Name up in EntityType.mva and stores the result as the key's Property.
			key.Property = EntityType.mva[key.Name];
		}
	}

	/// <summary>
	/// Role predicates for Single; Navigation must be assigned before either predicate is used.
	/// </summary>
	private sealed class NavigationEnds
	{
		public Core.SchemaObjectModel.NavigationProperty Navigation;

		internal bool MatchesFromRole(Core.SchemaObjectModel.RelationshipEnd end)
		{
			return end.Role == Navigation.FromRole;
		}

		internal bool MatchesToRole(Core.SchemaObjectModel.RelationshipEnd end)
		{
			return end.Role == Navigation.ToRole;
		}
	}

	private sealed class AssociationBinder
	{
		public Core.SchemaObjectModel.Schema Model;
		public bool IsValidationPending;
		public Action<Core.SchemaObjectModel.RelationshipEnd> EndHandler;

		/// <summary>
		/// Resolves the entity type of every end first, then maps the referential constraint's
		/// roles onto the first two ends.
		/// </summary>
		internal void ResolveRelationshipEnds(Core.SchemaObjectModel.Relationship association)
		{
			// When no handler has been supplied, ResolveEndType is cached here, so a caller can
			// substitute its own per-end handler.
			if (EndHandler == null)
			{
				EndHandler = ResolveEndType;
			}
			association.Ends.ForEach(EndHandler);

			// Needs at least two ends; only the first two are considered below.
			var firstEnd = association.Ends[0];
			var secondEnd = association.Ends[1];

			// The ends' entity types are already resolved when this throws, because ForEach ran
			// first.
			if (IsValidationPending && association.ReferentialConstraint == null)
			{
				throw new Exception(string.Format("Invalid storage model. No referential constaint has been found for association: {0}", association.Name));
			}

			if (association.ReferentialConstraint != null)
			{
				// Any role that differs from the first end's role selects the second end; with
				// roles "A" and "B" and Dependent.Role "A", the dependent is the first end and a
				// Principal.Role of "B" gives the second.
				var dependentEnd = association.ReferentialConstraint.Dependent.Role == firstEnd.Role ? firstEnd : secondEnd;
				var principalEnd = association.ReferentialConstraint.Principal.Role == firstEnd.Role ? firstEnd : secondEnd;

				association.ReferentialConstraint.Dependent.EntityType = dependentEnd.EntityType;
				association.ReferentialConstraint.Principal.EntityType = principalEnd.EntityType;
			}
		}

		internal void ResolveEndType(Core.SchemaObjectModel.RelationshipEnd end)
		{
			string endTypeName = TypeResolver.GetNameAfterLast(end.Type, ".");
			// Uses the indexer rather than GetValueOrDefault, so the end's type must already be
			// registered in EntityTypesByName.
			Core.SchemaObjectModel.SchemaEntityType endType = Model.EntityTypesByName[endTypeName];
			end.EntityType = endType;
		}
	}

	private sealed class EntitySetBinder
	{
		public Core.SchemaObjectModel.Schema Model;

		internal void BindEntitySet(SchemaObjectModel.EntityContainerEntitySet entitySet)
		{
			string entityTypeName = TypeResolver.GetNameAfterLast(entitySet.EntityTypeName, ".");
			SchemaObjectModel.SchemaEntityType entityType = Model.EntityTypesByName[entityTypeName];
			// Links both ways, so the set and its entity type can each reach the other.
			entityType.EntitySet = entitySet;
			entitySet.EntityType = entityType;
		}
	}

	private sealed class AssociationSetBinder
	{
		public Core.SchemaObjectModel.Schema Model;

		internal void BindAssociationSet(SchemaObjectModel.EntityContainerAssociationSet associationSet)
		{
			// A new end binder is created for each association set so that the association and
			// owner travel with the per-end callback.
			var endBinder = new AssociationSetEndBinder();
			endBinder.Owner = this;

			string associationName = TypeResolver.GetNameAfterLast(associationSet.AssociationName, ".");
			// GetValueOrDefault is used instead of the indexer, and a null result skips the binding, so an
			// association set that names an unknown association is left unbound.
			endBinder.Association = TypeResolver.GetValueOrDefault<string, SchemaObjectModel.Relationship>(Model.RelationshipsByName, associationName);

			if (endBinder.Association != null)
			{
				associationSet.Association = endBinder.Association;
				endBinder.Association.AssociationSet = associationSet;
				associationSet.Ends.ForEach(endBinder.BindAssociationSetEnd);
			}
		}
	}

	private sealed class AssociationSetEndBinder
	{
		public SchemaObjectModel.Relationship Association;
		public AssociationSetBinder Owner;

		internal void BindAssociationSetEnd(SchemaObjectModel.EntityContainerAssociationSetEnd setEnd)
		{
			var matcher = new AssociationSetEndMatcher();
			matcher.SetEnd = setEnd;

			// Single throws unless exactly one end of the association has the set end's role.
			var end = Association.Ends.Single(matcher.MatchesRole);
			// The entity set is looked up by name in DefaultEntityContainer.EntitySetLookup and must already be registered there.
			var entitySet = Owner.Model.DefaultEntityContainer.EntitySetLookup[setEnd.EntitySetName];
			// The entity set gathers its set ends, the set end points back to the entity set, and
			// the set end and association end point to each other.
			entitySet.AssociationSetEnds.Add(setEnd);
			setEnd.EntitySet = entitySet;
			end.AssociationSetEnd = setEnd;
			setEnd.AssociationEnd = end;
		}
	}

	private sealed class AssociationSetEndMatcher
	{
		public SchemaObjectModel.EntityContainerAssociationSetEnd SetEnd;

		internal bool MatchesRole(SchemaObjectModel.RelationshipEnd end)
		{
			return end.Role == SetEnd.Role;
		}
	}
	#endregion
}
