/*
 * Describes the Bankleitzahlen entity to Entity Framework Core at runtime, so the model is built
 * from code rather than discovered by reflection over the entity class at startup. Create
 * registers the entity type on the given RuntimeModel, adds ten properties with their nullability,
 * lengths and value-generation settings, and sets Id as the primary key. CreateAnnotations then
 * attaches the relational mapping to the Common.Bankleitzahlen table, so it needs the
 * RuntimeEntityType that Create returned.
 */
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels;
#pragma warning disable 219, 612, 618
#nullable enable

/// <summary>
/// Marks the type as part of Entity Framework Core's internal surface, which signals that
/// application code is not meant to call it.
/// </summary>
[EntityFrameworkInternal]
public class BankleitzahlenEntityType
{
    public BankleitzahlenEntityType() {}

    /// <summary>
    /// Returns the configured entity type. When baseEntityType is null, the entity is registered as
    /// a root type with no base type in the model.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        // The counts pre-size the entity's metadata and must agree with what follows: ten
        // AddProperty calls, no service properties, foreign keys or unnamed indexes, and one
        // AddKey call.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Bankleitzahlen",
            typeof(Bankleitzahlen),
            baseEntityType,
            propertyCount: 10,
            servicePropertyCount: 0,
            foreignKeyCount: 0,
            unnamedIndexCount: 0,
            keyCount: 1);

        // PreferField makes EF read and write the compiler-named auto-property backing field
        // directly instead of going through the property. OnAdd together with sentinel 0 means an
        // Id still equal to 0 counts as unset, so the database supplies the value on insert. Throw
        // makes SaveChanges fail if a saved entity's Id is changed.
        var id = runtimeEntityType.AddProperty(
            "Id",
            typeof(int),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // Maps the key to a SQL Server IDENTITY column. Inserts therefore omit Id and read back
        // the value the database generated.
        id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // All string properties here are optional. Their maxLength caps the column size, so
        // Bezeichnung holds at most 100 characters.
        var bezeichnung = runtimeEntityType.AddProperty(
            "Bezeichnung",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 100);
        // The None strategy states explicitly that this non-key column gets no database-side value
        // generation. Every non-key property below repeats this.
        bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var bic = runtimeEntityType.AddProperty(
            "Bic",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Bic", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Bic>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 20);
        bic.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Blz is kept as a string of at most 15 characters rather than as a number.
        var blz = runtimeEntityType.AddProperty(
            "Blz",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Blz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Blz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 15);
        blz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var btxbezeichnung = runtimeEntityType.AddProperty(
            "Btxbezeichnung",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Btxbezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Btxbezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50);
        btxbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var kurzbezeichnung = runtimeEntityType.AddProperty(
            "Kurzbezeichnung",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Kurzbezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Kurzbezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50);
        kurzbezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // LfdNr is the only numeric non-key column. Being int?, it can be null, and it has no
        // maxLength because length applies only to strings and binary data.
        var lfdNr = runtimeEntityType.AddProperty(
            "LfdNr",
            typeof(int?),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<LfdNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true);
        lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var ort = runtimeEntityType.AddProperty(
            "Ort",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Ort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Ort>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50);
        ort.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var plz = runtimeEntityType.AddProperty(
            "Plz",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Plz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Plz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 10);
        plz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Pruefziffer is also a string, limited to 5 characters.
        var pruefziffer = runtimeEntityType.AddProperty(
            "Pruefziffer",
            typeof(string),
            propertyInfo: typeof(Bankleitzahlen).GetProperty("Pruefziffer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Bankleitzahlen).GetField("<Pruefziffer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            propertyAccessMode: PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 5);
        pruefziffer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // The key consists only of the Id property created above. SetPrimaryKey is what makes that
        // key the entity's identity for tracking and for updates.
        var key = runtimeEntityType.AddKey(
            new[] { id });
        runtimeEntityType.SetPrimaryKey(key);

        return runtimeEntityType;
    }

    /// <summary>
    /// Sets table-level metadata on an entity that Create has already built. The null annotations
    /// record that the entity is not mapped to a function, raw SQL query or view, which leaves the
    /// table as its only mapping.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        // Together with the table name below, this makes every query and save target the table
        // Bankleitzahlen in schema Common.
        runtimeEntityType.AddAnnotation("Relational:Schema", "Common");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Bankleitzahlen");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With this false, SQL Server inserts and updates do not use an OUTPUT clause to return
        // generated values such as the IDENTITY Id. EF fetches those values through a separate
        // statement instead.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
