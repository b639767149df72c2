/*
 * Builds the Entity Framework Core runtime metadata for the Telefonjournal entity, with no model
 * building at run time. Create registers the scalar properties, the Zeitraum complex property, the
 * primary key on ID and one index per foreign key column. The three CreateForeignKey methods then
 * link KontaktID, MandantID and PersonID to the ID key of a principal entity type and add a
 * navigation on each side. Those methods look up properties and keys by name, so Create must
 * already have run for this entity and for each principal type. CreateAnnotations maps the entity
 * to its SQL Server table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Data.SqlClient;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Runtime metadata for the Telefonjournal entity: it maps the twelve scalar columns, the
    /// Zeitraum complex property, one key, three indexes and three foreign keys onto
    /// VALDELOR.Telefonjournal.
    /// </summary>
    [EntityFrameworkInternal]
    public class TelefonjournalEntityType
    {
        /// <summary>
        /// Creates the entity type and returns it with its properties, key and indexes, but without
        /// relationships. The counts passed to AddEntityType match what this file adds: 12 scalar
        /// properties here, the single complex property, the one key, the three indexes, and the
        /// three foreign keys and three dependent-side navigations that the CreateForeignKey
        /// methods add later.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Telefonjournal",
                typeof(Telefonjournal),
                baseEntityType,
                propertyCount: 12,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // With ValueGenerated.OnAdd and sentinel 0, an ID still equal to 0 counts as not yet
            // set, so the database supplies it on insert. PropertySaveBehavior.Throw makes
            // SaveChanges throw if the ID of an entity that is already saved is changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Telefonjournal).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy makes the SQL Server column an IDENTITY column, and that
            // column is the source of the value that OnAdd expects.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The sentinel false equals the default of bool. No value generation is set, so the
            // value that EF Core writes is always the one held in the property.
            var ausgang = runtimeEntityType.AddProperty(
                "Ausgang",
                typeof(bool),
                propertyInfo: typeof(Telefonjournal).GetProperty("Ausgang", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Ausgang>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // The None strategy, here and on the other non-key columns, keeps SQL Server from
            // using an identity or a sequence for the column.
            ausgang.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eingang = runtimeEntityType.AddProperty(
                "Eingang",
                typeof(bool),
                propertyInfo: typeof(Telefonjournal).GetProperty("Eingang", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Eingang>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            eingang.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var gelesen = runtimeEntityType.AddProperty(
                "Gelesen",
                typeof(bool),
                propertyInfo: typeof(Telefonjournal).GetProperty("Gelesen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Gelesen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            gelesen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The int? type and nullable: true make this an optional foreign key. Null is its
            // default, so no sentinel is given, and CreateForeignKey1 relies on this column.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int?),
                propertyInfo: typeof(Telefonjournal).GetProperty("KontaktID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<KontaktID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // This property is a plain non-nullable int with sentinel 0. No key, index or
            // relationship in this file refers to it.
            var leitungsstatus = runtimeEntityType.AddProperty(
                "Leitungsstatus",
                typeof(int),
                propertyInfo: typeof(Telefonjournal).GetProperty("Leitungsstatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Leitungsstatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            leitungsstatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is a non-nullable int. CreateForeignKey2 turns it into a required foreign
            // key, so every row must point to an existing principal.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Telefonjournal).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PersonID, like KontaktID, is nullable, so the relationship that CreateForeignKey3
            // builds from it is optional.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Telefonjournal).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The nullable argument is not passed and defaults to false, so this string column and
            // the other three are mapped as required. maxLength 200 limits the size of the column.
            var tnExternName = runtimeEntityType.AddProperty(
                "TnExternName",
                typeof(string),
                propertyInfo: typeof(Telefonjournal).GetProperty("TnExternName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<TnExternName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            tnExternName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two number columns have maxLength 50, while the two name columns have 200.
            var tnExternNr = runtimeEntityType.AddProperty(
                "TnExternNr",
                typeof(string),
                propertyInfo: typeof(Telefonjournal).GetProperty("TnExternNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<TnExternNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            tnExternNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnInternName = runtimeEntityType.AddProperty(
                "TnInternName",
                typeof(string),
                propertyInfo: typeof(Telefonjournal).GetProperty("TnInternName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<TnInternName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            tnInternName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tnInternNr = runtimeEntityType.AddProperty(
                "TnInternNr",
                typeof(string),
                propertyInfo: typeof(Telefonjournal).GetProperty("TnInternNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<TnInternNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 50);
            tnInternNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The two columns of Zeitraum belong to its complex type and are not counted in
            // propertyCount 12. The complex property is added before the key and indexes, which
            // use only scalar properties.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key uses ID alone. The CreateForeignKey methods of other entities can find it
            // through FindKey on their ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three indexes covers one foreign key column. No unique flag is passed,
            // so duplicate KontaktID, MandantID or PersonID values are allowed.
            var index = runtimeEntityType.AddIndex(
                new[] { kontaktID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { personID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links KontaktID to the ID key of the principal type. The null-forgiving lookups assume
        /// that both Create calls have already run, otherwise a null property or key reaches
        /// AddForeignKey. The foreign key is not required, yet Cascade still deletes dependent
        /// journal rows when their principal is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // onDependent true places this reference navigation on Telefonjournal itself. Its
            // declared type is FirmenBase, and the navigation binds to the auto-property backing
            // field for reads and writes.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                propertyInfo: typeof(Telefonjournal).GetProperty("Kontakt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Kontakt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse side is a List<Telefonjournal> collection on FirmenBase. It shares the
            // name Telefonjournal with the collection on PersonenBase, which is allowed because
            // each belongs to a different type.
            var telefonjournal = principalEntityType.AddNavigation("Telefonjournal",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Telefonjournal>),
                propertyInfo: typeof(FirmenBase).GetProperty("Telefonjournal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(FirmenBase).GetField("<Telefonjournal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// This is the same pattern as CreateForeignKey1, except that required: true matches the
        /// non-nullable MandantID. A Telefonjournal row therefore cannot exist without its
        /// Mandanten principal, and deleting that principal cascades to the row.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Telefonjournal).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // On Mandanten the inverse collection is named TelefonjournalMandant rather than
            // Telefonjournal.
            var telefonjournalMandant = principalEntityType.AddNavigation("TelefonjournalMandant",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Telefonjournal>),
                propertyInfo: typeof(Mandanten).GetProperty("TelefonjournalMandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Mandanten).GetField("<TelefonjournalMandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// This is the optional person link. It has the same shape as CreateForeignKey1, with
        /// PersonID as the foreign key and PersonenBase as the navigation type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Telefonjournal).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Telefonjournal).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on PersonenBase is also named Telefonjournal, separate from
            // the collection of the same name on FirmenBase.
            var telefonjournal = principalEntityType.AddNavigation("Telefonjournal",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Telefonjournal>),
                propertyInfo: typeof(PersonenBase).GetProperty("Telefonjournal", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(PersonenBase).GetField("<Telefonjournal>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational annotations that decide where the entity is stored. These
        /// annotations have to be present before SQL can be generated for the entity.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and the table name below together give the table VALDELOR.Telefonjournal.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            // Together with the two null view annotations and the null function name, this leaves
            // the entity mapped only to the VALDELOR.Telefonjournal table, never to a view, raw SQL
            // query or table-valued function.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Telefonjournal");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SaveChanges SQL for this table reads back generated values, such as
            // the identity ID, without an OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the setup of the Zeitraum complex property. Create calls it once, and it attaches
        /// the property to the entity type that Create passes in.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type gets the unique name Telefonjournal.Zeitraum#ZeitraumType, so
                // another use of ZeitraumType elsewhere gets its own separate complex type.
                // propertyCount 2 matches Bis and Von.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(ZeitraumType),
                    "Priletra.life.data.EntityClasses.Telefonjournal.Zeitraum#ZeitraumType",
                    typeof(ZeitraumType),
                    propertyInfo: typeof(Telefonjournal).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Telefonjournal).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);
                // The properties are added to the complex type, not to the entity type, so
                // FindProperty on the entity does not return them.
                var runtimeComplexType = zeitraum.ComplexType;

                // fieldInfo here points at the private field bis, not at a compiler-generated
                // backing field, so ZeitraumType has to keep a field with exactly that name.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column name ZeitraumBis takes the place of the plain name Bis. This keeps
                // the column apart from the entity's own columns in the shared row.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von is, like Bis, a nullable DateTime backed by a private field, here von, so an
                // empty period stores null in both columns.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column for Von is named ZeitraumVon, with the same prefix as the Bis column.
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These null annotations match the entity's own: no function, no raw SQL query and
                // no view, only the table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "VALDELOR");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                // The complex type repeats the schema and table name of its owner, so its columns
                // are stored in the same row of VALDELOR.Telefonjournal.
                runtimeComplexType.AddAnnotation("Relational:TableName", "Telefonjournal");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex property is returned, but Create ignores the value and uses only its
                // side effect on the entity type.
                return zeitraum;
            }
        }
    }
}
