/*
 * Collects Entity Framework model metadata for the entity classes that derive from
 * CommonEntityBase. getAllForeignKeysAndNavigationProperties finds those classes by reflection.
 * For each one it looks up the conceptual entity type through GetCLRSpaceEntityType and pairs each
 * required navigation property with a guessed foreign-key name. GetKeyNames instead maps a CLR
 * type through the object space to list its key property names.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Data.Entity;
using System.Reflection;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data
{
    public static class NavigationPropertyResolver
    {
        public static EntityType GetCLRSpaceEntityType(this MetadataWorkspace workspace, Type type)
    {

    // Load the mechanism in to the MetadataWorkspace to read OSpace types
    workspace.GetItems<EntityContainer>(DataSpace.OCSpace);



    // Get Entity Container from CSpace
    var entityContainerType = workspace.GetItems<EntityContainer>(DataSpace.CSpace).First();

    // The match is on the entity set name, not the type name, and Single throws when no set or
    // more than one set has that name.
    return entityContainerType.BaseEntitySets.Where(x => x.Name == type.Name).Single().ElementType as EntityType;

}



public static Tuple<string, NavigationProperty>[] getAllForeignKeysAndNavigationProperties(this MetadataWorkspace workspace)
{
Type[] allCommonDevEntities = getCommonEnityBaseDerivedTypes();

var NavigationInfos=new List<Tuple<string, NavigationProperty>>();
foreach(Type type in allCommonDevEntities)
{
    ResolveForeignKeysAndNavigationProperties(workspace, NavigationInfos,type);
}

// Tuples are grouped per type, in the order the assembly scan returned the types.
return NavigationInfos.ToArray();
}






public static void ResolveForeignKeysAndNavigationProperties(MetadataWorkspace workspace, List<Tuple<string, NavigationProperty>> NavigationInfos, Type cEntityBaseDerrivedType)
{
  foreach (NavigationProperty navigationInfo in workspace.GetCLRSpaceEntityType(cEntityBaseDerrivedType).NavigationProperties)
    {

// Only targets of multiplicity One are kept, so ZeroOrOne and Many navigations produce no entry.
if (navigationInfo.ToEndMember.RelationshipMultiplicity == RelationshipMultiplicity.One)
{

// The name is only derived, never checked against real properties: a target end named Customer
// gives CustomerID.
string  probablyForeignKeyPropertyName= (navigationInfo.ToEndMember as EdmMember).Name+"ID" ;

NavigationInfos.Add(new Tuple<string, NavigationProperty>(probablyForeignKeyPropertyName, navigationInfo));
}
    }
}








public static NavigationProperty[] GetNavigationProperties(MetadataWorkspace workspace, Type cEntityBaseDerrivedType)
{


  return workspace.GetCLRSpaceEntityType(cEntityBaseDerrivedType).NavigationProperties
        .ToArray();
            
    
}








public static Type[] getCommonEnityBaseDerivedTypes()
{
Type EcType=typeof(CommonEntityBase);

// Abstract subclasses are included too, and only the assembly that defines CommonEntityBase is
// scanned.
return Assembly.GetAssembly(EcType).GetTypes()
    .Where(t => EcType.IsAssignableFrom(t) && EcType!= t).ToArray();
}

public static string[] GetKeyNames(
      this MetadataWorkspace workspace,
      Type entityType)
        {

         ObjectItemCollection objectItemCollection = (ObjectItemCollection)workspace.GetItemCollection(DataSpace.OSpace);

            // Read the model names for the given CLR type.
           EntityType mappedEntityType = workspace
        .GetItems<EntityType>(DataSpace.OSpace)
        .SingleOrDefault(e => objectItemCollection.GetClrType(e) == entityType);

        if (mappedEntityType == null)
        {
            // SingleOrDefault has already thrown if several object-space types map to the same CLR
            // type.
            throw new ArgumentNullException($"The entity type {entityType} is not mapped.");
        }

        return mappedEntityType.KeyProperties.Select(p => p.Name).ToArray();
    }



        }
}
