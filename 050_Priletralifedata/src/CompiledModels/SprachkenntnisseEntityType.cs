/*
 * Builds the runtime metadata for the Sprachkenntnisse entity: its six scalar properties, the
 * TechDaten complex property with twelve columns, its primary key, an index, and the required link
 * to PersonenBase. Create must run first, because CreateForeignKey1 looks up the PersonID property
 * it adds. CreateForeignKey1 also needs the principal PersonenBase type already built with its ID
 * key. CreateAnnotations then maps the entity to the ZALLELIO.Sprachkenntnisse table. All three
 * methods work only on the RuntimeModel and RuntimeEntityType objects passed in, and hold no state
 * of their own.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the methods that describe Sprachkenntnisse to the model; it is never
    /// instantiated and keeps no data between calls.
    /// </summary>
    [EntityFrameworkInternal]
    public class SprachkenntnisseEntityType
    {
        /// <summary>
        /// Registers the entity type and all its own members on the model and returns it, with no
        /// foreign key or navigation added yet; baseEntityType is null unless the entity sits in an
        /// inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts match what this class adds: six properties (ID, Ausprägung, Bemerkungen,
            // Eigenschaften, PersonID, Sprache), one complex property, one navigation, one foreign
            // key, one unnamed index and one key. They must be changed together with any member
            // added or removed below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Sprachkenntnisse",
                typeof(Sprachkenntnisse),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Reflection finds both the public property and its auto-property backing field.
            // Renaming the property or giving it an explicit field makes these lookups return
            // null. Sentinel 0 marks an unset key, so an entity with ID 0 is treated as new and
            // the database assigns the value. Throw makes saving a changed ID after insert fail.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn lets SQL Server produce the ID. For example, a new row saved with ID
            // 0 comes back with the identity value the table assigned.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int, so a missing value is stored as NULL rather than 0.
            var ausprägung = runtimeEntityType.AddProperty(
                "Ausprägung",
                typeof(int?),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("Ausprägung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<Ausprägung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            // None stops SQL Server from generating this column; the same holds for every other
            // non-key column below.
            ausprägung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen and Eigenschaften are nullable strings with no maxLength, so neither has
            // a declared length limit in this metadata.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PersonID is a non-nullable int and serves as the foreign key that CreateForeignKey1
            // later links to PersonenBase by name. Sentinel 0 means 0 counts as "not set".
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Sprache has no nullable flag, so it is required, and it is limited to 100
            // characters.
            var sprache = runtimeEntityType.AddProperty(
                "Sprache",
                typeof(string),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("Sprache", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<Sprache>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                maxLength: 100);
            sprache.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten before the key and index; the complex property count of 1 declared
            // above covers this call.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key has one column, ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // This unnamed index on PersonID supports lookups of all language entries for one
            // person and the foreign key added later.
            var index = runtimeEntityType.AddIndex(
                new[] { personID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Sprachkenntnisse.PersonID to PersonenBase.ID and wires the navigations on both
        /// sides. The principal must already have an ID property with a key on it. Otherwise the
        /// Find calls return null, which the ! operator only hides from the compiler's null checks.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting a person also deletes its Sprachkenntnisse rows. With
            // required true, every row must point to an existing person.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true places the Person reference on Sprachkenntnisse, the side that
            // holds PersonID.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Sprachkenntnisse).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Sprachkenntnisse).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // Inverse side: PersonenBase.Sprachkenntnisse is a List<Sprachkenntnisse> holding
            // every entry whose PersonID matches that person's ID.
            var sprachkenntnisse = principalEntityType.AddNavigation("Sprachkenntnisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Sprachkenntnisse>),
                propertyInfo: typeof(PersonenBase).GetProperty("Sprachkenntnisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PersonenBase).GetField("<Sprachkenntnisse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);
            // Returns the foreign key so the caller can keep using it after both navigations are
            // attached.
            return runtimeForeignKey;
        }

        /// <summary>
        /// This maps the entity to the table ZALLELIO.Sprachkenntnisse. The null function, query and
        /// view annotations mean it is mapped only to that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Sprachkenntnisse");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves of this entity do not use an OUTPUT clause to read back
            // values such as the new identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the setup of the TechDaten complex property, whose columns are stored inline in
        /// the Sprachkenntnisse row.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten of type TechDatenType to the given entity, defines its twelve
            /// properties and returns the complex property. propertyCount 12 must match the
            /// AddProperty calls below.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name, built from the owning entity path
                // plus the type. TechDaten is read through its auto-property backing field on
                // Sprachkenntnisse.
                var runtimeComplexProperty = declaringType.AddComplexProperty("TechDaten", typeof(TechDatenType), "Priletra.life.data.EntityClasses.Sprachkenntnisse.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Sprachkenntnisse).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Sprachkenntnisse).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // Every property below is added to this complex type, not to the entity itself.
                var complexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's members, TechDatenType members use explicitly named fields
                // such as _archiviert, so renaming those fields breaks these lookups. Sentinel
                // false marks the unset value for this non-nullable bool.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                // Each complex column is renamed with a TechDaten prefix. For example, Archiviert
                // becomes TechDatenArchiviert, which keeps it from clashing with entity columns in
                // the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns are capped at 4 characters, so a longer user value does not
                // fit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable DateTime here. Its sentinel is the
                // default DateTime value with Unspecified kind, which is treated as "not set".
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, unlike the other user columns, so it is
                // required and also limited to 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, like Archiviert, is a non-nullable bool whose date and user stay NULL
                // until they are filled in.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, stored in column TechDatenV5ID.
                var v5iD = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                v5iD.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These table annotations repeat those in CreateAnnotations, so the complex type
                // maps to the same ZALLELIO.Sprachkenntnisse table. A change to the entity's table
                // or schema must be made in both places.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Sprachkenntnisse");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned for callers that need it; Create in the outer class ignores the result.
                return runtimeComplexProperty;
            }
        }
    }
}
