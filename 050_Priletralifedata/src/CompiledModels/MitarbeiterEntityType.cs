/*
 * Builds the compiled EF Core runtime metadata for the Mitarbeiter entity. Create registers the
 * entity type with its three own properties and one index. CreateForeignKey1 and CreateForeignKey2
 * then attach relationships by looking up properties by name, so Create must already have run for
 * this type and for each principal type. CreateAnnotations maps the type to its SQL Server table.
 * The type declares no key of its own (keyCount 0), so the ID property used by the foreign keys
 * must come from the base entity type passed to Create.
 */
namespace Priletra.life.data.CompiledModels;
[Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
public class MitarbeiterEntityType
{
    /// <summary>
    /// Adds the type to the model under its full CLR name and returns it, so later calls can add
    /// foreign keys and annotations to it. baseEntityType may be left as default when the type has
    /// no base.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = default)
    {
        // The property, foreign-key and unnamed-index counts match what this class adds: three
        // AddProperty calls, two CreateForeignKey methods and one AddIndex.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Mitarbeiter",
            typeof(Priletra.life.data.EntityClasses.Mitarbeiter),
            baseEntityType,
            discriminatorValue: "Mitarbeiter",
            propertyCount: 3,
            navigationCount: 8,
            foreignKeyCount: 2,
            namedIndexCount: 0,
            unnamedIndexCount: 1,
            keyCount: 0);

        // PreferField makes EF read and write the compiler-generated backing field directly
        // instead of going through the property accessors. The null-forgiving operators mean a
        // renamed property or field is not caught at this point.
        var ausstiegsgrund = runtimeEntityType.AddProperty(
            "Ausstiegsgrund",
            typeof(string),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("Ausstiegsgrund", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<Ausstiegsgrund>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
        // SqlServerValueGenerationStrategy.None means SQL Server does not treat the column as an
        // identity column, so the application supplies the value.
        ausstiegsgrund.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Non-nullable bool. The sentinel false is the value EF treats as "not set", so an
        // instance with false is handled the same as one whose value was never assigned.
        var istLehrkraft = runtimeEntityType.AddProperty(
            "IstLehrkraft",
            typeof(bool),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("IstLehrkraft", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<IstLehrkraft>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: false);
        istLehrkraft.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        var mandantID = runtimeEntityType.AddProperty(
            "MandantID",
            typeof(int),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("MandantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<MandantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: 0);
        // Maps the CLR property MandantID to a column with a different name, MandantenId.
        mandantID.AddAnnotation("Relational:ColumnName", "MandantenId");
        mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // An unnamed, non-unique index on the tenant column, which backs the MandantID foreign key
        // added in CreateForeignKey2.
        var index = runtimeEntityType.AddIndex(
            new[] { mandantID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Links this type's ID to the principal's ID. Because the link is unique and required, each
    /// Mitarbeiter row matches exactly one principal row, and Cascade removes it when that row is
    /// deleted. Both types must expose ID, and the principal must have a key over it.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            unique: true,
            required: true);

        return runtimeForeignKey;
    }

    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
    {
        // Not unique, so one Mandanten row can own many Mitarbeiter rows. Required means a
        // Mitarbeiter cannot exist without a tenant, and deleting the tenant cascades to its
        // Mitarbeiter.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // onDependent: true places this reference navigation on Mitarbeiter, pointing at its
        // single Mandanten.
        var mandant = declaringEntityType.AddNavigation("Mandant",
            runtimeForeignKey,
            onDependent: true,
            typeof(Priletra.life.data.EntityClasses.Mandanten),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitarbeiter).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        // The inverse collection on Mandanten, typed as List<Mitarbeiter>. It is attached to the
        // same foreign key, so EF keeps both ends of the relationship consistent.
        var mitarbeiter = principalEntityType.AddNavigation("Mitarbeiter",
            runtimeForeignKey,
            onDependent: false,
            typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Mitarbeiter>),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Mitarbeiter", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Mitarbeiter>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        return runtimeForeignKey;
    }

    public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // Null function, SQL query and view entries leave the type mapped to a table only, here
        // QBASE.MandantenMitarbeiter.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "MandantenMitarbeiter");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With false, EF Core writes inserts and updates for this table without a SQL OUTPUT
        // clause.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
