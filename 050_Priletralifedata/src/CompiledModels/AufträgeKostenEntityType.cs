/*
 * Describes the AufträgeKosten entity to Entity Framework Core's runtime model for SQL Server. It
 * covers twelve scalar columns, the TechDaten complex property with twelve columns of its own, the
 * ID primary key, five single-column indexes, and five foreign keys with their navigations. Create
 * builds the entity type and its properties first. The CreateForeignKey methods then look those
 * properties up by name, so they can only run after Create, and each needs a principal entity type
 * that has a property named ID with a key on it. CreateAnnotations maps the entity to table
 * AuftraegeKosten in schema QCASH, and the TechDaten complex type repeats that mapping so its
 * columns land in the same table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders and keeps no state of its own between calls. The RuntimeModel and
    /// RuntimeEntityType objects passed in are the only shared state, and each builder changes them
    /// in place.
    /// </summary>
    [EntityFrameworkInternal]
    public class AufträgeKostenEntityType
    {
        /// <summary>
        /// Registers AufträgeKosten on the model and returns the new entity type. The foreign-key
        /// and annotation builders later receive it as declaringEntityType or runtimeEntityType.
        /// baseEntityType stays null unless the caller maps this type as a derived type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts mirror what this class adds: twelve AddProperty calls in Create, one
            // complex property, five navigations on this type, five foreign keys, five unnamed
            // indexes and one key. Adding or removing a member means updating the matching count
            // here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AufträgeKosten",
                typeof(AufträgeKosten),
                baseEntityType,
                propertyCount: 12,
                complexPropertyCount: 1,
                navigationCount: 5,
                foreignKeyCount: 5,
                unnamedIndexCount: 5,
                keyCount: 1);

            // ID is filled by the database on insert: with sentinel 0, an entity whose ID is still
            // 0 is treated as having no key yet, so SQL Server assigns it. afterSaveBehavior Throw
            // makes any change to ID after it has been saved fail with an exception instead of
            // being written.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AufträgeKosten).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to an IDENTITY column, matching ValueGenerated.OnAdd above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable int with ValueGenerated.Never: a row may have no Abschnitt, and EF never
            // expects the database to supply this value. It is the dependent column of the
            // ClientSetNull relationship built in CreateForeignKey1.
            var abschnittID = runtimeEntityType.AddProperty(
                "AbschnittID",
                typeof(int?),
                propertyInfo: typeof(AufträgeKosten).GetProperty("AbschnittID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<AbschnittID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            // None turns off SQL Server value generation for this column; every property other
            // than ID, including the TechDaten columns, carries the same setting.
            abschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Anzahl and Betrag are non-nullable doubles, so every row holds a value; sentinel 0.0
            // is the value EF treats as not set.
            var anzahl = runtimeEntityType.AddProperty(
                "Anzahl",
                typeof(double),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Anzahl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Anzahl>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0.0);
            anzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key to Auftraege (see CreateForeignKey2). As a plain int it cannot
            // be null, and the Cascade rule there removes the row when its Auftraege is deleted.
            var auftraegeID = runtimeEntityType.AddProperty(
                "AuftraegeID",
                typeof(int),
                propertyInfo: typeof(AufträgeKosten).GetProperty("AuftraegeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<AuftraegeID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            auftraegeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen has no maxLength, unlike Buchungstext, so its column length is not
            // bounded by this mapping.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Bemerkungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var betrag = runtimeEntityType.AddProperty(
                "Betrag",
                typeof(double),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Betrag>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0.0);
            betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The column is sized to 200 characters. EF does not check the length itself, so
            // longer values fail at the database on save.
            var buchungstext = runtimeEntityType.AddProperty(
                "Buchungstext",
                typeof(string),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Buchungstext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Buchungstext>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                maxLength: 200);
            buchungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Datum is required; its sentinel is DateTime's default value (year 1), which is also
            // what an uninitialised DateTime holds.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Datum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DebitorID is a required int key to AuftraegeDebitoren and, like AuftraegeID, is
            // deleted by Cascade (see CreateForeignKey3).
            var debitorID = runtimeEntityType.AddProperty(
                "DebitorID",
                typeof(int),
                propertyInfo: typeof(AufträgeKosten).GetProperty("DebitorID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<DebitorID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontoID and SteuerartID are optional keys whose relationships use ClientSetNull
            // (CreateForeignKey4 and 5). They must be nullable so that rule can clear them.
            var kontoID = runtimeEntityType.AddProperty(
                "KontoID",
                typeof(int?),
                propertyInfo: typeof(AufträgeKosten).GetProperty("KontoID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<KontoID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            kontoID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LfdNr is a required int with no value generation, so the application has to assign
            // it before saving.
            var lfdNr = runtimeEntityType.AddProperty(
                "LfdNr",
                typeof(int),
                propertyInfo: typeof(AufträgeKosten).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<LfdNr>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var steuerartID = runtimeEntityType.AddProperty(
                "SteuerartID",
                typeof(int?),
                propertyInfo: typeof(AufträgeKosten).GetProperty("SteuerartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<SteuerartID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            steuerartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property after the scalar properties and before the key
            // and indexes; the nested class defines its twelve columns.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is the single ID property. Lookups by FindKey on ID, as done for
            // principals in the CreateForeignKey methods, depend on such a key existing.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // There is one unnamed index per foreign-key column (AbschnittID, AuftraegeID,
            // DebitorID, KontoID, SteuerartID), five in total to match unnamedIndexCount.
            var index = runtimeEntityType.AddIndex(
                new[] { abschnittID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { auftraegeID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { debitorID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { kontoID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { steuerartID });

            // Returns the type before any foreign key exists. Relationships are added separately
            // through the CreateForeignKey methods, which also need the principal entity types to
            // be in the model.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AbschnittID to the ID key of principalEntityType and adds the Abschnitt navigation
        /// typed AuftraegeStufen. No inverse collection is added on the principal side.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull: deleting a tracked principal sets AbschnittID to null on the
            // AufträgeKosten rows EF is tracking, and no cascade is set on the database. For
            // example, if row 4 is deleted while costs with AbschnittID 4 are loaded, their
            // AbschnittID becomes null on SaveChanges. Rows that are not loaded are left to the
            // database's own constraint.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbschnittID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // onDependent true puts the navigation on AufträgeKosten. EF reads and writes it
            // through the auto-property backing field, which it finds by name.
            var abschnitt = declaringEntityType.AddNavigation("Abschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeStufen),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Abschnitt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Abschnitt>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the required, cascading relationship to Auftraege with navigations both ways:
        /// Auftrag on each cost row and the Kosten list on Auftraege.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required true matches the non-nullable AuftraegeID. With Cascade, deleting the
            // Auftraege with ID 7 also deletes every AufträgeKosten row whose AuftraegeID is 7.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftraegeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Auftrag>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // onDependent false places the collection on the principal. It is declared as
            // List<AufträgeKosten>, so Auftraege must itself declare a Kosten auto-property of
            // that type for the DeclaredOnly lookup to succeed.
            var kosten = principalEntityType.AddNavigation("Kosten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AufträgeKosten>),
                propertyInfo: typeof(Auftraege).GetProperty("Kosten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Auftraege).GetField("<Kosten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey2, here for DebitorID against AuftraegeDebitoren: required
        /// and Cascade, with Debitor on the cost row and a collection on the principal.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            var debitor = declaringEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeDebitoren),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Debitor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Debitor>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // The collection on AuftraegeDebitoren is the property named AufträgeLeistungen, typed
            // List<AufträgeKosten>. GetProperty with DeclaredOnly finds it only when it is
            // declared on that class itself, not inherited.
            var aufträgeLeistungen = principalEntityType.AddNavigation("AufträgeLeistungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AufträgeKosten>),
                propertyInfo: typeof(AuftraegeDebitoren).GetProperty("AufträgeLeistungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AuftraegeDebitoren).GetField("<AufträgeLeistungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional relationship from KontoID to Konten, built like CreateForeignKey1 but with an
        /// inverse AufträgeLeistungen collection on Konten.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // There is no required flag, so the nullable KontoID may stay null; ClientSetNull
            // clears KontoID on tracked rows when their Konten is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontoID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var konto = declaringEntityType.AddNavigation("Konto",
                runtimeForeignKey,
                onDependent: true,
                typeof(Konten),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Konto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Konto>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            var aufträgeLeistungen = principalEntityType.AddNavigation("AufträgeLeistungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AufträgeKosten>),
                propertyInfo: typeof(Konten).GetProperty("AufträgeLeistungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Konten).GetField("<AufträgeLeistungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional relationship from SteuerartID to Steuerarten, following the same pattern as
        /// CreateForeignKey4, with its own AufträgeLeistungen collection on Steuerarten.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SteuerartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var steuerart = declaringEntityType.AddNavigation("Steuerart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Steuerarten),
                propertyInfo: typeof(AufträgeKosten).GetProperty("Steuerart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeKosten).GetField("<Steuerart>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            var aufträgeLeistungen = principalEntityType.AddNavigation("AufträgeLeistungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AufträgeKosten>),
                propertyInfo: typeof(Steuerarten).GetProperty("AufträgeLeistungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Steuerarten).GetField("<AufträgeLeistungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping for the entity. The null entries state that it maps to a
        /// table rather than to a function, view or SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together place the rows in QCASH.AuftraegeKosten. The
            // TechDaten complex type carries the same pair so its columns go to this table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeKosten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false tells the SQL Server provider not to use an OUTPUT clause when saving this
            // entity. That changes how the IDENTITY value of ID is read back after an insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property: a TechDatenType value stored inline in the
        /// AufträgeKosten table, with no key of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Reflects on the property and field declared on AufträgeKosten, so declaringType has
            /// to be that entity type. Returns the complex property once all twelve inner columns
            /// are added.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name within the model, built from the
                // owning entity, the property and the CLR type. propertyCount 12 matches the
                // AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AufträgeKosten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AufträgeKosten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AufträgeKosten).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    indexerPropertyInfo: null,
                    propertyCount: 12);
                // The inner properties below are added to techDatenType, the complex type owned by
                // this property, not to the entity type.
                var techDatenType = techDaten.ComplexType;

                // Unlike the entity's own properties, TechDatenType members are bound to named
                // private fields such as _archiviert, and EF reads and writes through those
                // fields. Renaming a field without updating the string here makes GetField return
                // nothing.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each column name gets the TechDaten prefix, which keeps the twelve inner columns
                // apart from the entity's own columns in the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // User columns are limited to four characters by maxLength 4. Of the user columns,
                // only ErstelltUser is required.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten; its sentinel is
                // DateTime's default value, year 1.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser omits nullable: true, so the column is NOT NULL and every row needs
                // a value of at most four characters.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool column like Archiviert; sentinel false is the bool default.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters. Together with the nullable int V5ID below,
                // both may stay empty on a row.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's table mapping (schema QCASH, table
                // AuftraegeKosten), which keeps the TechDaten columns in the same table as the
                // scalar columns. A change to CreateAnnotations needs the same change here.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "QCASH");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "AuftraegeKosten");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                // Create does not keep the returned value; the complex property is already
                // attached to declaringType at this point.
                return techDaten;
            }
        }
    }
}
