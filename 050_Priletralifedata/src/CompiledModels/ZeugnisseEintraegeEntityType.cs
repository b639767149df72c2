/*
 * Builds the Entity Framework Core runtime metadata for the ZeugnisseEintraege entity, with its
 * five scalar properties, two indexes, three foreign keys, the navigations on both ends and its
 * table mapping. Create runs first, because every foreign-key method looks up properties by name
 * on the entity type it produces. CreateForeignKey1 and CreateForeignKey3 also need the principal
 * type already built with an "ID" key. They each add one relationship and its two navigations,
 * while CreateForeignKey2 adds a keyed relationship without navigations. CreateAnnotations
 * supplies the relational mapping separately.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;


#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static builders only; nothing is instantiated or stored, and all state lives in the
    /// RuntimeModel and entity types passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZeugnisseEintraegeEntityType
    {
        /// <summary>
        /// Registers the entity type and its scalar members; baseEntityType, when given, places it
        /// in a hierarchy under the discriminator value.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type for everything later added to it: five properties here, the
            // Fach and Zeugnis navigations and three foreign keys from the CreateForeignKey
            // methods, and the two indexes below. A member added elsewhere would exceed them.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZeugnisseEintraege",
                typeof(ZeugnisseEintraege),
                baseEntityType,
                discriminatorValue: "ZeugnisseEintraege",
                propertyCount: 5,
                navigationCount: 2,
                foreignKeyCount: 3,
                unnamedIndexCount: 2);

            // Nullable string with no maximum length. PreferField makes EF read and write the
            // compiler-generated backing field instead of going through the property accessors.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // None means SQL Server generates no value for this column on insert; the application
            // supplies it.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same access pattern as Bemerkungen, but the model records a maximum length of 50
            // characters for column and parameter sizing.
            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<Eintrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50,
                propertyAccessMode: PropertyAccessMode.PreferField);
            // No store-generated value, as for every property in this type.
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int and the foreign-key column for the relationship built in
            // CreateForeignKey1.
            var fachID = runtimeEntityType.AddProperty(
                "FachID",
                typeof(int),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("FachID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<FachID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            // With no generation strategy, the application must set a real subject ID; zero is not
            // replaced by the database.
            fachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable double, so an entry may exist without any numeric grade.
            var wertung = runtimeEntityType.AddProperty(
                "Wertung",
                typeof(double?),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("Wertung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<Wertung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            wertung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable long and the foreign-key column for CreateForeignKey3.
            var zeugnisID = runtimeEntityType.AddProperty(
                "ZeugnisID",
                typeof(long),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("ZeugnisID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<ZeugnisID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0L);
            // No store-generated value; the owning record's ID must be assigned before saving.
            zeugnisID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unnamed index over FachID alone, supporting lookups of all entries for one subject.
            var iX_Zeugnisse_Eintraege_Fach = runtimeEntityType.AddIndex(
                new[] { fachID });

            // Unnamed index over ZeugnisID alone, supporting lookups of all entries for one
            // record.
            var iX_Zeugnisse_Eintraege_Zeugnis = runtimeEntityType.AddIndex(
                new[] { zeugnisID });

            // Returned without keys or relationships; the CreateForeignKey methods and
            // CreateAnnotations complete it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links FachID to the principal's ID key; FindKey needs that key to exist on the principal
        /// already.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Non-unique and required: many entries may point at one subject and each entry must
            // have one. Restrict blocks deleting a subject that still has entries instead of
            // cascading.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FachID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the entry; eagerLoaded makes EF include the subject
            // automatically in every query for entries.
            var fach = declaringEntityType.AddNavigation("Fach",
                runtimeForeignKey,
                onDependent: true,
                typeof(ZeugnisseFaecher),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("Fach", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<Fach>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: true);

            // Inverse collection on ZeugnisseFaecher, materialized as List;
            // FieldDuringConstruction writes the backing field while loading and uses the property
            // otherwise.
            var zeugnisseEintraege = principalEntityType.AddNavigation("ZeugnisseEintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ZeugnisseEintraege>),
                propertyInfo: typeof(ZeugnisseFaecher).GetProperty("ZeugnisseEintraege", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseFaecher).GetField("<ZeugnisseEintraege>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Creates no navigations; Create adds no ID property, so this requires ID to already
        /// resolve on the declaring type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Maps ID to the principal's ID; unique plus ownership gives a one-to-one link in
            // which each principal row has at most one matching entry, sharing the same key value.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: true,
                required: true,
                ownership: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for ZeugnisID against the principal's ID key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required and non-unique: one record holds many entries, and Restrict prevents
            // deleting a record while entries still reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZeugnisID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: false);

            // Eager loading here too, so an entry query brings both its subject and its record
            // unless automatic includes are turned off.
            var zeugnis = declaringEntityType.AddNavigation("Zeugnis",
                runtimeForeignKey,
                onDependent: true,
                typeof(Zeugnisse),
                propertyInfo: typeof(ZeugnisseEintraege).GetProperty("Zeugnis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ZeugnisseEintraege).GetField("<Zeugnis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction,
                eagerLoaded: true);

            // Collection of all entries on the principal Zeugnisse, kept consistent with the
            // Zeugnis reference through the same foreign key.
            var eintraege = principalEntityType.AddNavigation("Eintraege",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<ZeugnisseEintraege>),
                propertyInfo: typeof(Zeugnisse).GetProperty("Eintraege", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Zeugnisse).GetField("<Eintraege>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.FieldDuringConstruction);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping after Create; the type is mapped to a table only, not a
        /// function, SQL query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table is ZALLELIO.ZeugnisseEintraege. Queries against any other schema will not
            // find it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZeugnisseEintraege");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Disables the SQL Server OUTPUT clause, so inserts and updates for this table do not
            // read values back through OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
