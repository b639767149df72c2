/*
 * Describes the runtime Entity Framework Core metadata for the AusschreibungenVergabearten entity:
 * three columns, an identity primary key on ID, an index on AusschreibungenID, and a required
 * cascading link to Ausschreibungen. Create must run before CreateForeignKey1, because the
 * foreign-key step looks up the AusschreibungenID property that Create adds. CreateForeignKey1
 * also needs the principal Ausschreibungen type to already hold a key on its ID. CreateAnnotations
 * maps the type to the QBASE.AusschreibungenVergabearten table.
 */
#pragma warning disable EF1001
#nullable enable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata.Internal;
using System.Collections.Generic;
using System.Reflection;

namespace Priletra.life.data.CompiledModels;

[EntityFrameworkInternal]
public class AusschreibungenVergabeartenEntityType
{
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // The counts match what this type gets from the methods below: three properties, one key,
        // one index, one foreign key and one navigation. The Vergabeart collection is added to the
        // principal type, not to this one.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.AusschreibungenVergabearten",
            typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten),
            baseEntityType,
            propertyCount: 3,
            navigationCount: 1,
            foreignKeyCount: 1,
            unnamedIndexCount: 1,
            keyCount: 1);

        // A sentinel of 0 marks an ID as unset, so the database assigns it on insert. The Throw
        // save behavior makes a change to ID after saving raise an exception instead of being
        // written.
        var iD = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // A plain int with no value generation, so the application must set it to an existing
        // Ausschreibungen ID before saving.
        var ausschreibungenID = runtimeEntityType.AddProperty(
            "AusschreibungenID",
            typeof(int),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetProperty("AusschreibungenID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetField("<AusschreibungenID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            sentinel: 0);
        ausschreibungenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Limited to 50 characters.
        var bezeichnung = runtimeEntityType.AddProperty(
            "Bezeichnung",
            typeof(string),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            maxLength: 50);
        bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // ID alone forms the primary key, so each row is identified by its identity value.
        var key = runtimeEntityType.AddKey(
            new[] { iD });
        runtimeEntityType.SetPrimaryKey(key);

        // An unnamed, non-unique index on the foreign-key column, so one Ausschreibungen can have
        // many rows here.
        var index = runtimeEntityType.AddIndex(
            new[] { ausschreibungenID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Takes this type as the dependent side and Ausschreibungen as the principal side. The
    /// null-forgiving lookups assume both types and the principal's ID key were created beforehand.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // Because the relationship is required and cascades, deleting an Ausschreibungen row also
        // deletes every row here that references it.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AusschreibungenID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // Reference navigation on the dependent side, so each row can reach its parent
        // Ausschreibungen through its backing field.
        var ausschreibungen = declaringEntityType.AddNavigation("Ausschreibungen",
            runtimeForeignKey,
            onDependent: true,
            typeof(Priletra.life.data.EntityClasses.Ausschreibungen),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetProperty("Ausschreibungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.AusschreibungenVergabearten).GetField("<Ausschreibungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

        // Inverse collection on Ausschreibungen, held as a List. It is named Vergabeart and holds
        // every row here whose AusschreibungenID points to that parent.
        var vergabeart = principalEntityType.AddNavigation("Vergabeart",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Priletra.life.data.EntityClasses.AusschreibungenVergabearten>),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Ausschreibungen).GetProperty("Vergabeart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Ausschreibungen).GetField("<Vergabeart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

        return runtimeForeignKey;
    }

    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        // The null function, query and view entries leave the type mapped only to the table named
        // below.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "AusschreibungenVergabearten");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, saves on SQL Server do not use an OUTPUT clause to read back values such as
        // the generated ID.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
