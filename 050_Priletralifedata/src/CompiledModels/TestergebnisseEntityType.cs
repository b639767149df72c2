/*
 * Builds the Entity Framework Core runtime metadata for the Testergebnisse entity so the model can
 * be loaded without being rebuilt from configuration. Create registers the entity type, its six
 * mapped properties and an index, and must run first, because both foreign-key methods look those
 * properties up by name. CreateForeignKey1 links this type's ID one-to-one to a principal's ID,
 * and CreateForeignKey2 links TeilnahmeverlaufID to a Teilnahmeverlauf and wires both navigations.
 * CreateAnnotations then maps the type to the Testergebnisse table.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels;

[EntityFrameworkInternal]
public class TestergebnisseEntityType
{
    /// <summary>
    /// Returns the registered type so the caller can pass it on as the declaring or principal side
    /// to the foreign-key methods and to CreateAnnotations.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
    {
        // These counts size the type's storage up front and match what this class adds: six
        // AddProperty calls, two foreign keys and one index. The single navigation counts only the
        // Teilnahmeverlauf reference on this side; the collection is added to the principal type.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Testergebnisse",
            typeof(Testergebnisse),
            baseEntityType,
            discriminatorValue: "Testergebnisse",
            propertyCount: 6,
            navigationCount: 1,
            foreignKeyCount: 2,
            unnamedIndexCount: 1);

        // PreferField makes EF read and write the auto-property backing field directly, bypassing
        // the property accessors, so each field name must match its property.
        var bezeichnung = runtimeEntityType.AddProperty(
            "Bezeichnung",
            typeof(string),
            propertyInfo: typeof(Testergebnisse).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            maxLength: 400);
        // None means SQL Server generates no values, such as identity, for this column; every
        // value comes from the application.
        bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var datum = runtimeEntityType.AddProperty(
            "Datum",
            typeof(DateTime?),
            propertyInfo: typeof(Testergebnisse).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true);
        datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Kategorie is limited to 200 characters and may be null, while Bezeichnung allows 400 and
        // is not nullable.
        var kategorie = runtimeEntityType.AddProperty(
            "Kategorie",
            typeof(string),
            propertyInfo: typeof(Testergebnisse).GetProperty("Kategorie", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Kategorie>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 200);
        kategorie.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // With sentinel 0, EF treats a TeilnahmeverlaufID of 0 as not yet set rather than as a
        // real key value.
        var teilnahmeverlaufID = runtimeEntityType.AddProperty(
            "TeilnahmeverlaufID",
            typeof(int),
            propertyInfo: typeof(Testergebnisse).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            sentinel: 0);
        teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // No maxLength is given, so the column length for Testurteil is left unbounded.
        var testurteil = runtimeEntityType.AddProperty(
            "Testurteil",
            typeof(string),
            propertyInfo: typeof(Testergebnisse).GetProperty("Testurteil", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Testurteil>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true);
        testurteil.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var testwert = runtimeEntityType.AddProperty(
            "Testwert",
            typeof(double?),
            propertyInfo: typeof(Testergebnisse).GetProperty("Testwert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Testwert>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true);
        testwert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // This indexes the foreign-key column used by CreateForeignKey2, so lookups of all results
        // for one Teilnahmeverlauf can use it.
        var index = runtimeEntityType.AddIndex(
            new[] { teilnahmeverlaufID });

        return runtimeEntityType;
    }

    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // ID is not among the properties added in Create, so FindProperty must reach it through
        // the type's base. With unique set, each principal row matches at most one row here with
        // the same ID, and Cascade deletes that row with the principal.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            unique: true);

        return runtimeForeignKey;
    }

    public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        // required makes every result belong to a Teilnahmeverlauf. NoAction means the database
        // does not delete results when their Teilnahmeverlauf is deleted.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
            principalEntityType,
            deleteBehavior: DeleteBehavior.NoAction,
            required: true);

        // The reference lives on the dependent side, so loading a result can fill its
        // Teilnahmeverlauf property.
        var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
            runtimeForeignKey,
            onDependent: true,
            typeof(Teilnahmeverlauf),
            propertyInfo: typeof(Testergebnisse).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Testergebnisse).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            PropertyAccessMode.PreferField);

        // The inverse collection lives on the principal; EF fills that List with all results whose
        // TeilnahmeverlaufID matches the principal's ID.
        var testergebnisse = principalEntityType.AddNavigation("Testergebnisse",
            runtimeForeignKey,
            onDependent: false,
            typeof(System.Collections.Generic.List<Testergebnisse>),
            propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Testergebnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Teilnahmeverlauf).GetField("<Testergebnisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            PropertyAccessMode.PreferField);

        return runtimeForeignKey;
    }

    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        // Null for the function, SQL query and view annotations leaves the type mapped only to the
        // table, not to a function, raw query or view.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // The table lives in the ZALLELIO schema, not the default schema.
        runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Testergebnisse");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // False makes SQL Server saves for this table run without an OUTPUT clause when reading
        // generated values back.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
