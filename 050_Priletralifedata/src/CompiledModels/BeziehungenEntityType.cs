/*
 * Describes the Beziehungen entity to Entity Framework Core as a runtime model: its eight columns,
 * its identity primary key, six indexes, six foreign keys with their navigation pairs, and its
 * table mapping. Create must run first, because each CreateForeignKeyN method finds the foreign
 * key column on the declaring type by name. Each CreateForeignKeyN method also needs the principal
 * type already built with a key on its ID property. Each of those methods links one column of
 * Beziehungen to the ID key of the type it is given. CreateAnnotations maps the type to the table
 * Beziehungen in schema QBASE.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data.CompiledModels;

[EntityFrameworkInternal]
public class BeziehungenEntityType
{
    /// <summary>
    /// A null baseEntityType registers Beziehungen as a type with no parent in an inheritance
    /// hierarchy. The count arguments announce how many members are added afterwards: eight
    /// properties, six foreign keys, six unnamed indexes and one key. Keep them in step with the
    /// Add calls when members are added or removed.
    /// </summary>
    public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
    {
        var runtimeEntityType = model.AddEntityType(
            "Priletra.life.data.EntityClasses.Beziehungen",
            typeof(Beziehungen),
            baseEntityType,
            propertyCount: 8,
            navigationCount: 7,
            foreignKeyCount: 6,
            unnamedIndexCount: 6,
            namedIndexCount: 0,
            keyCount: 1);

        // ValueGenerated.OnAdd means the database supplies ID on insert. The Throw save behaviour
        // makes SaveChanges fail if ID is changed on an entity that is already stored. With
        // sentinel 0, a new entity whose ID is still 0 counts as unset, so the INSERT leaves ID
        // out and the value assigned by the database is read back.
        var iD = runtimeEntityType.AddProperty(
            "ID",
            typeof(int),
            propertyInfo: typeof(Beziehungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            valueGenerated: ValueGenerated.OnAdd,
            afterSaveBehavior: PropertySaveBehavior.Throw,
            sentinel: 0);
        // The IdentityColumn strategy maps ID to a SQL Server IDENTITY column; the remaining
        // properties use the None strategy, so the database generates no values for them.
        iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // The backing field name is the one C# gives an auto-property, so EF can read and write
        // the value without going through the property accessor.
        var bemerkungen = runtimeEntityType.AddProperty(
            "Bemerkungen",
            typeof(string),
            propertyInfo: typeof(Beziehungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // This is the only non-nullable foreign key column; it matches required: true in
        // CreateForeignKey1, so every row must reference a Beziehungsarten row.
        var beziehungsartID = runtimeEntityType.AddProperty(
            "BeziehungsartID",
            typeof(int),
            propertyInfo: typeof(Beziehungen).GetProperty("BeziehungsartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<BeziehungsartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            sentinel: 0);
        beziehungsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // FallID and the four Firma and Person ID columns below are nullable ints, so each of
        // those links is optional, and a null value means the row has no related entity on that
        // side.
        var fallID = runtimeEntityType.AddProperty(
            "FallID",
            typeof(int?),
            propertyInfo: typeof(Beziehungen).GetProperty("FallID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<FallID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        fallID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var firma1ID = runtimeEntityType.AddProperty(
            "Firma1ID",
            typeof(int?),
            propertyInfo: typeof(Beziehungen).GetProperty("Firma1ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Firma1ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        firma1ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var firma2ID = runtimeEntityType.AddProperty(
            "Firma2ID",
            typeof(int?),
            propertyInfo: typeof(Beziehungen).GetProperty("Firma2ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Firma2ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        firma2ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var person1ID = runtimeEntityType.AddProperty(
            "Person1ID",
            typeof(int?),
            propertyInfo: typeof(Beziehungen).GetProperty("Person1ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Person1ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        person1ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        var person2ID = runtimeEntityType.AddProperty(
            "Person2ID",
            typeof(int?),
            propertyInfo: typeof(Beziehungen).GetProperty("Person2ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Person2ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
            nullable: true);
        person2ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

        // Only ID forms the key, and SetPrimaryKey needs the key object that AddKey returns.
        var key = runtimeEntityType.AddKey(
            new[] { iD });
        runtimeEntityType.SetPrimaryKey(key);

        // Each foreign key column gets its own single-column index, so queries from a principal to
        // its dependents can use it, for example finding every row whose Person1ID equals a given
        // person.
        var index = runtimeEntityType.AddIndex(
            new[] { beziehungsartID });

        var index0 = runtimeEntityType.AddIndex(
            new[] { fallID });

        var index1 = runtimeEntityType.AddIndex(
            new[] { firma1ID });

        var index2 = runtimeEntityType.AddIndex(
            new[] { firma2ID });

        var index3 = runtimeEntityType.AddIndex(
            new[] { person1ID });

        var index4 = runtimeEntityType.AddIndex(
            new[] { person2ID });

        // The returned type is what the CreateForeignKeyN methods expect as their
        // declaringEntityType argument.
        return runtimeEntityType;
    }

    /// <summary>
    /// This is the only required foreign key with Cascade delete: deleting a Beziehungsarten row
    /// also deletes every Beziehungen row that points to it. FindProperty and FindKey return null
    /// when the name is not found; the ! operators only silence nullable warnings, so a misspelt
    /// name passes null on.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BeziehungsartID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.Cascade,
            required: true);

        // onDependent: true places this reference navigation on Beziehungen; the matching
        // collection on the principal is added next with the same foreign key, so fixing up one
        // side also updates the other.
        var beziehungsart = declaringEntityType.AddNavigation("Beziehungsart",
            runtimeForeignKey,
            onDependent: true,
            typeof(Beziehungsarten),
            propertyInfo: typeof(Beziehungen).GetProperty("Beziehungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Beziehungsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // The collection type is List<Beziehungen>, so EF adds loaded or tracked dependents to
        // that list on each Beziehungsarten instance.
        var beziehungen = principalEntityType.AddNavigation("Beziehungen",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(Beziehungsarten).GetProperty("Beziehungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungsarten).GetField("<Beziehungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// With ClientSetNull, deleting a Fälle row through the context sets FallID to null on the
    /// Beziehungen rows the context is tracking. Rows that are not loaded are not changed by EF and
    /// are left to the database constraint.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FallID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.ClientSetNull);

        var fall = declaringEntityType.AddNavigation("Fall",
            runtimeForeignKey,
            onDependent: true,
            typeof(Fälle),
            propertyInfo: typeof(Beziehungen).GetProperty("Fall", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Fall>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        // The inverse collection on Fälle is named PersonenBeziehungen, not after the entity type,
        // so the navigation name and the property name must both stay in step with the Fälle
        // class.
        var personenBeziehungen = principalEntityType.AddNavigation("PersonenBeziehungen",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(Fälle).GetProperty("PersonenBeziehungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Fälle).GetField("<PersonenBeziehungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// Firma1ID and Firma2ID both reference FirmenBase, so each foreign key has its own inverse
    /// collection and EF can tell which column a link uses. For example, a row with Firma1ID 5 and
    /// Firma2ID 7 appears in firm 5's FirmenBeziehungen1 and in firm 7's FirmenBeziehungen2.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Firma1ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.ClientSetNull);

        var firma1 = declaringEntityType.AddNavigation("Firma1",
            runtimeForeignKey,
            onDependent: true,
            typeof(FirmenBase),
            propertyInfo: typeof(Beziehungen).GetProperty("Firma1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Firma1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        var firmenBeziehungen1 = principalEntityType.AddNavigation("FirmenBeziehungen1",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(FirmenBase).GetProperty("FirmenBeziehungen1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(FirmenBase).GetField("<FirmenBeziehungen1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// This is the second link to FirmenBase, through Firma2ID; it uses ClientSetNull like
    /// CreateForeignKey3, so deleting a tracked firm sets Firma2ID to null on tracked rows.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Firma2ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.ClientSetNull);

        var firma2 = declaringEntityType.AddNavigation("Firma2",
            runtimeForeignKey,
            onDependent: true,
            typeof(FirmenBase),
            propertyInfo: typeof(Beziehungen).GetProperty("Firma2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Firma2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        var firmenBeziehungen2 = principalEntityType.AddNavigation("FirmenBeziehungen2",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(FirmenBase).GetProperty("FirmenBeziehungen2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(FirmenBase).GetField("<FirmenBeziehungen2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// Person1ID and Person2ID mirror the Firma pair: two optional links to PersonenBase. Each link
    /// has a separate collection, PersonenBeziehungen1 and PersonenBeziehungen2, on the person
    /// side.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Person1ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.ClientSetNull);

        var person1 = declaringEntityType.AddNavigation("Person1",
            runtimeForeignKey,
            onDependent: true,
            typeof(PersonenBase),
            propertyInfo: typeof(Beziehungen).GetProperty("Person1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Person1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        var personenBeziehungen1 = principalEntityType.AddNavigation("PersonenBeziehungen1",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(PersonenBase).GetProperty("PersonenBeziehungen1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PersonenBase).GetField("<PersonenBeziehungen1>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// This is the link through Person2ID. A row whose Person1ID and Person2ID hold the same ID
    /// shows up in both collections of that one person.
    /// </summary>
    public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
    {
        var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("Person2ID")! },
            principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
            principalEntityType,
            deleteBehavior: DeleteBehavior.ClientSetNull);

        var person2 = declaringEntityType.AddNavigation("Person2",
            runtimeForeignKey,
            onDependent: true,
            typeof(PersonenBase),
            propertyInfo: typeof(Beziehungen).GetProperty("Person2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(Beziehungen).GetField("<Person2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

        var personenBeziehungen2 = principalEntityType.AddNavigation("PersonenBeziehungen2",
            runtimeForeignKey,
            onDependent: false,
            typeof(List<Beziehungen>),
            propertyInfo: typeof(PersonenBase).GetProperty("PersonenBeziehungen2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
            fieldInfo: typeof(PersonenBase).GetField("<PersonenBeziehungen2>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
        return runtimeForeignKey;
    }

    /// <summary>
    /// The null function, SQL query and view annotations mean the entity is read from and written
    /// to the table directly, not through a function, a raw query or a view.
    /// </summary>
    public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
    {
        runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
        runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
        runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
        runtimeEntityType.AddAnnotation("Relational:TableName", "Beziehungen");
        runtimeEntityType.AddAnnotation("Relational:ViewName", null);
        runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        // With the OUTPUT clause turned off for SQL Server, the identity value generated for ID on
        // insert is read back without an OUTPUT clause in the INSERT statement.
        runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
    }
}
