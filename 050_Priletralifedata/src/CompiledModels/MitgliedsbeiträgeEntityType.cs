/*
 * Builds the Entity Framework Core runtime metadata for the Mitgliedsbeiträge entity. Create
 * registers eight scalar properties, three complex properties whose values are stored as extra
 * columns in the same table row, the primary key on ID and one index per foreign-key column.
 * CreateForeignKey1 to CreateForeignKey4 then link the foreign-key columns to the ID keys of
 * Beiträge, Mitgliedschaften, FirmenBase and PersonenBase, adding navigations on both sides.
 * CreateAnnotations maps the entity to the Mitgliedsbeiträge table in the QCLUB schema. Create
 * must run first, because the foreign-key methods look its properties up by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Runtime.CompilerServices;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static methods and nested static classes, so it is never instantiated. Each
    /// method adds to a RuntimeEntityType that the caller passes in or gets back from Create, so
    /// all state lives in the model rather than in this class.
    /// </summary>
    [EntityFrameworkInternal]
    public class MitgliedsbeiträgeEntityType
    {
        /// <summary>
        /// Registers the entity type and its own members on the model and returns the type, so the
        /// caller can pass it into the foreign-key methods and CreateAnnotations. It adds no
        /// foreign keys or navigations itself, so relationships are missing until those methods are
        /// called.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts declare how many of each item this type will carry. Eight scalar
            // properties, three complex properties, one key and four indexes are added in this
            // method. The four foreign keys and four dependent-side navigations come from
            // CreateForeignKey1 to CreateForeignKey4. Adding or removing a member means changing
            // the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Mitgliedsbeiträge",
                typeof(Mitgliedsbeiträge),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 3,
                navigationCount: 4,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // ValueGenerated.OnAdd with the IdentityColumn strategy lets SQL Server assign the key
            // on insert. Sentinel 0 marks an unset key, so a new entity with ID 0 gets a generated
            // value, while a non-zero ID is sent as given. PropertySaveBehavior.Throw makes saving
            // a changed ID on an already saved row raise an exception instead of rewriting the
            // key. EF Core reads and writes the value through the auto-property's backing field.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn is set only on ID. Every other scalar column uses the None strategy,
            // so its value comes only from the entity.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A plain int, so it can never be null. That makes the Beitragsart relationship in
            // CreateForeignKey1 mandatory, and its sentinel 0 counts as "not set".
            var beitragsartID = runtimeEntityType.AddProperty(
                "BeitragsartID",
                typeof(int),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("BeitragsartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<BeitragsartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            beitragsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No maxLength is given, so the model sets no length limit for this column. Being
            // nullable, it may be left empty on insert.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable decimal whose store type is fixed below, unlike the other properties,
            // which use default column types.
            var betrag = runtimeEntityType.AddProperty(
                "Betrag",
                typeof(decimal),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Betrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0m);
            // decimal(18,2) keeps 16 digits before the point and 2 after, so an amount such as
            // 1234.567 cannot be stored exactly; only two decimal places survive.
            betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int behind the mandatory Mitgliedschaft relationship in CreateForeignKey2.
            // Like BeitragsartID, a value of 0 counts as not set.
            var mitgliedschaftID = runtimeEntityType.AddProperty(
                "MitgliedschaftID",
                typeof(int),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("MitgliedschaftID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<MitgliedschaftID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mitgliedschaftID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Both Sollstellung columns are int?, so null is allowed. That is why the
            // relationships in CreateForeignKey3 and CreateForeignKey4 are optional, while the
            // other two are required.
            var sollstellungFirmaID = runtimeEntityType.AddProperty(
                "SollstellungFirmaID",
                typeof(int?),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("SollstellungFirmaID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<SollstellungFirmaID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sollstellungFirmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var sollstellungPersonID = runtimeEntityType.AddProperty(
                "SollstellungPersonID",
                typeof(int?),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("SollstellungPersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<SollstellungPersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sollstellungPersonID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a plain int with sentinel 0. The model attaches no value converter, so the
            // raw integer goes to the column unchanged.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Complex properties are added after the scalar ones and before the key and indexes.
            // Each nested Create adds its columns to this same entity type, so the table row
            // carries them next to the scalar columns.
            BeitragszeitraumComplexProperty.Create(runtimeEntityType);

            TechDatenComplexProperty.Create(runtimeEntityType);

            // Beitragszeitraum and Zeitraum both use ZeitraumType. They stay separate because each
            // has its own complex type name and its own column-name prefix.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key is the identity column ID alone. The foreign-key methods on other
            // entity types rely on finding a key on their own ID in the same way.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One single-column index per foreign-key column: Beitragsart, Mitgliedschaft,
            // SollstellungFirma and SollstellungPerson. The index variables are not used again in
            // this method.
            var index = runtimeEntityType.AddIndex(
                new[] { beitragsartID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mitgliedschaftID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { sollstellungFirmaID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { sollstellungPersonID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links BeitragsartID to the ID key of Beiträge and wires the navigations in both
        /// directions. principalEntityType must already have its key on ID, and Create must already
        /// have run on declaringEntityType so that FindProperty finds the column.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade plus required means each row must point to an existing Beiträge row.
            // Deleting that Beiträge row also deletes every Mitgliedsbeiträge row that refers to
            // it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BeitragsartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // eagerLoaded makes every query for Mitgliedsbeiträge load the referenced Beiträge
            // too. The reflection lookups here also accept non-public members, unlike those used
            // for the scalar properties.
            var beitragsart = declaringEntityType.AddNavigation("Beitragsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Beiträge),
                eagerLoaded: true,
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Beitragsart", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Beitragsart>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Beiträge, typed List<Mitgliedsbeiträge>. EF Core fills it with
            // the rows that point to that Beiträge through BeitragsartID.
            var mitgliedsbeiträge = principalEntityType.AddNavigation("Mitgliedsbeiträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Mitgliedsbeiträge>),
                propertyInfo: typeof(Beiträge).GetProperty("Mitgliedsbeiträge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Beiträge).GetField("<Mitgliedsbeiträge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for MitgliedschaftID and the Mitgliedschaften
        /// entity. The relationship is required and cascading.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // When a Mitgliedschaften row is deleted, its Mitgliedsbeiträge rows are deleted with
            // it, because of Cascade. required matches the non-nullable int column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MitgliedschaftID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The Mitgliedschaft reference is eager-loaded, so it is present on every loaded
            // Mitgliedsbeiträge without an explicit Include.
            var mitgliedschaft = declaringEntityType.AddNavigation("Mitgliedschaft",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mitgliedschaften),
                eagerLoaded: true,
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Mitgliedschaft", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Mitgliedschaft>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Mitgliedschaften gets its own Mitgliedsbeiträge collection. The name repeats across
            // principal types, but each navigation is added to a different entity.
            var mitgliedsbeiträge = principalEntityType.AddNavigation("Mitgliedsbeiträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Mitgliedsbeiträge>),
                propertyInfo: typeof(Mitgliedschaften).GetProperty("Mitgliedsbeiträge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedschaften).GetField("<Mitgliedsbeiträge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from SollstellungFirmaID to FirmenBase. The navigation on the principal
        /// side is declared on FirmenBase itself, as the reflection lookups show.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required is not passed and the column is int?, so a row may have no
            // SollstellungFirma. Restrict means EF Core does not cascade. A referenced FirmenBase
            // row cannot be deleted while Mitgliedsbeiträge rows still point to it, unless those
            // rows are changed first.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SollstellungFirmaID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Eager-loaded like the other three references. When SollstellungFirmaID is null, the
            // navigation stays null.
            var sollstellungFirma = declaringEntityType.AddNavigation("SollstellungFirma",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                eagerLoaded: true,
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("SollstellungFirma", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<SollstellungFirma>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection on FirmenBase gathers the Mitgliedsbeiträge rows that name that
            // record in SollstellungFirmaID.
            var mitgliedsbeiträge = principalEntityType.AddNavigation("Mitgliedsbeiträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Mitgliedsbeiträge>),
                propertyInfo: typeof(FirmenBase).GetProperty("Mitgliedsbeiträge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenBase).GetField("<Mitgliedsbeiträge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Mirror of CreateForeignKey3 for SollstellungPersonID and PersonenBase: optional, with
        /// Restrict delete behavior.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Rows that point to a PersonenBase record block its deletion through EF Core, because
            // Restrict applies no cascade. A null SollstellungPersonID references nothing.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SollstellungPersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // With all four references eager-loaded, one query for Mitgliedsbeiträge pulls in up
            // to four related rows per result.
            var sollstellungPerson = declaringEntityType.AddNavigation("SollstellungPerson",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                eagerLoaded: true,
                propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("SollstellungPerson", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitgliedsbeiträge).GetField("<SollstellungPerson>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection is declared on PersonenBase and holds the Mitgliedsbeiträge
            // rows whose SollstellungPersonID matches its ID.
            var mitgliedsbeiträge = principalEntityType.AddNavigation("Mitgliedsbeiträge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Mitgliedsbeiträge>),
                propertyInfo: typeof(PersonenBase).GetProperty("Mitgliedsbeiträge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Mitgliedsbeiträge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational table mapping to the entity type that Create returned. Without these
        /// annotations, the type carries no schema or table name.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view names mean the entity is read from and written to the
            // table itself, not a function, SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCLUB");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Table Mitgliedsbeiträge in schema QCLUB. Each nested complex type repeats this same
            // table and schema, so its columns land in this table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Mitgliedsbeiträge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false makes EF Core save changes on SQL Server without an OUTPUT clause, so the
            // generated ID is read back by other statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the Beitragszeitraum complex property, a ZeitraumType value whose Von and Bis
        /// become two nullable date columns in the entity's table.
        /// </summary>
        public static class BeitragszeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name suffix "#ZeitraumType" gives this use of ZeitraumType its own complex
                // type. Zeitraum can then reuse the same CLR type with different columns.
                // propertyCount 2 matches Bis and Von below.
                var runtimeComplexProperty = declaringType.AddComplexProperty("Beitragszeitraum",
                        typeof(ZeitraumType), "Priletra.life.data.EntityClasses.Mitgliedsbeiträge.Beitragszeitraum#ZeitraumType",
                        typeof(ZeitraumType),
                        propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Beitragszeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Beitragszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 2);

                // Properties go on the complex type, not on the entity, so they are reached
                // through the owning property when EF Core reads or writes values.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Bis and Von are reached through the explicit private fields bis and von, not
                // through auto-property backing fields.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The "Beitragszeitraum" prefix keeps this column distinct from ZeitraumBis, which
                // maps the same CLR property for the Zeitraum complex property.
                bis.AddAnnotation("Relational:ColumnName", "BeitragszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "BeitragszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the same relational annotations as the entity. This
                // keeps its columns in table QCLUB.Mitgliedsbeiträge and not in a separate table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCLUB");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Mitgliedsbeiträge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds the TechDaten complex property, a TechDatenType value spread over twelve columns
        /// that all start with "TechDaten".
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve properties added below, from Archiviert to
                // V5ID.
                var runtimeComplexProperty = declaringType.AddComplexProperty("TechDaten",
                        typeof(TechDatenType), "Priletra.life.data.EntityClasses.Mitgliedsbeiträge.TechDaten#TechDatenType",
                        typeof(TechDatenType),
                        propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(Mitgliedsbeiträge).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // The bool flags Archiviert and Geloescht are non-nullable with sentinel false.
                // Every row stores an explicit true or false.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Each "Datum" column except ErstelltDatum is DateTime?, so null means the
                // matching event has no timestamp.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 allows at most four characters. A five-character value such as
                // "ABCDE" does not fit this column, and the same limit applies to ErstelltUser,
                // GeaendertUser and GeloeschtUser.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only non-nullable date in TechDaten. Its sentinel is DateTime.MinValue (year
                // 1), the default for an unset DateTime.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // nullable is not set, so this string is required, unlike the other three user
                // columns. It is also limited to four characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is only a stored flag in this model. No query filter is set here, so
                // rows with Geloescht true are not excluded from queries by this code.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable text limited to 50 characters.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int. Like the other TechDaten members, it is reached through a private
                // underscore field.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the table mapping so that the twelve TechDaten columns belong to the
                // Mitgliedsbeiträge row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCLUB");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Mitgliedsbeiträge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds the Zeitraum complex property. It is built like Beitragszeitraum, with the same CLR
        /// type and fields, but uses the "Zeitraum" column prefix.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // A different complex type name from Beitragszeitraum's. Without it, the two uses
                // of ZeitraumType would collide in the model.
                var runtimeComplexProperty = declaringType.AddComplexProperty("Zeitraum",
                        typeof(ZeitraumType), "Priletra.life.data.EntityClasses.Mitgliedsbeiträge.Zeitraum#ZeitraumType",
                        typeof(ZeitraumType),
                        propertyInfo: typeof(Mitgliedsbeiträge).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(Mitgliedsbeiträge).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 2);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // Maps to ZeitraumBis and ZeitraumVon. Renaming these without changing the
                // database breaks reads and writes of the period.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table and schema annotations as the entity and the other two complex types.
                // All three complex types share the one Mitgliedsbeiträge table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCLUB");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Mitgliedsbeiträge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Create in the outer class ignores this return value. The property is already
                // attached to the entity type by AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
