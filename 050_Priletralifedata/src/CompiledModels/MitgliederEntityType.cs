/*
 * Builds the compiled EF Core runtime metadata for the Mitglieder entity, following the same call
 * order as the other entity-type builders. Create adds three scalar properties and an index on the
 * tenant column. CreateForeignKey1 ties the row's ID one-to-one to a principal row.
 * CreateForeignKey2 ties MandantID to a Mandanten row and adds the navigations on both sides.
 * CreateAnnotations maps the type to the QCLUB.Mitglieder table.
 */
namespace Priletra.life.data.CompiledModels;
[Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
public class MitgliederEntityType
{
    /// <summary>
    /// Registers the type with the given base; keyCount 0 means the key, and therefore ID, is
    /// inherited from that base.
    /// </summary>
    public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = default)
    {
        // The property, foreign-key and unnamed-index counts match this class: three AddProperty
        // calls, two foreign-key methods and one AddIndex.
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Mitglieder",
            typeof(Priletra.life.data.EntityClasses.Mitglieder),
            baseEntityType,
            discriminatorValue: "Mitglieder",
            propertyCount: 3,
            navigationCount: 2,
            foreignKeyCount: 2,
            namedIndexCount: 0,
            unnamedIndexCount: 1,
            keyCount: 0);

        // int? with nullable: true, so a member row may have no LsbId; no sentinel is needed
        // because null already means "not set".
        var lsbId = runtimeEntityType.AddProperty(
            "LsbId",
            typeof(int?),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetProperty("LsbId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetField("<LsbId>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true);
        lsbId.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // The sentinel 0 is the value EF treats as "not assigned". No column-name annotation
        // follows, so the column keeps the property name MandantID.
        var mandantID = runtimeEntityType.AddProperty(
            "MandantID",
            typeof(int),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetProperty("MandantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetField("<MandantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            sentinel: 0);
        mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Nullable string limited to 50 characters; EF uses maxLength for the column size and for
        // validation of the mapping.
        var spielerpassNr = runtimeEntityType.AddProperty(
            "SpielerpassNr",
            typeof(string),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetProperty("SpielerpassNr", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetField("<SpielerpassNr>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
            propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
            nullable: true,
            maxLength: 50);
        // None keeps SQL Server from generating values for this column.
        spielerpassNr.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

        // Indexes MandantID, the column used by the required foreign key in CreateForeignKey2.
        var index = runtimeEntityType.AddIndex(
            new[] { mandantID });

        return runtimeEntityType;
    }

    /// <summary>
    /// Unique, required foreign key from this type's ID to the principal's ID, so each Mitglieder
    /// row pairs with exactly one principal row and is deleted with it. ID must already exist on
    /// the declaring type through its base.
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
        // Many Mitglieder per Mandanten. Required plus Cascade means deleting a tenant deletes its
        // members.
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
            required: true);

        // Reference navigation on the dependent side, from a member to its tenant.
        var mandant = declaringEntityType.AddNavigation("Mandant",
            runtimeForeignKey,
            onDependent: true,
            typeof(Priletra.life.data.EntityClasses.Mandanten),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mitglieder).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        // The collection on Mandanten that lists all of a tenant's members. It shares the foreign
        // key with Mandant, so EF treats the two as one relationship.
        var mitglieder = principalEntityType.AddNavigation("Mitglieder",
            runtimeForeignKey,
            onDependent: false,
            typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.Mitglieder>),
            propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Mitglieder", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Mitglieder>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
            Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

        return runtimeForeignKey;
    }

    public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
    {
        // Only the schema and table name are set, which maps the type to QCLUB.Mitglieder rather
        // than to a function, query or view.
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Mitglieder");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // false makes EF Core save rows of this table without an OUTPUT clause.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
