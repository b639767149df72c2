/*
 * Describes the Produktbilder entity to Entity Framework Core at runtime, so the context can map
 * it without building its model by convention. Create registers the entity's four scalar
 * properties, its TechDaten complex property, its primary key on ID and an index on ProduktID.
 * CreateForeignKey1 then links ProduktID to the ID key of the Produkte entity and adds the
 * navigations on both ends. CreateAnnotations places the entity in table Produktbilder of schema
 * QBASE. CreateForeignKey1 looks up properties and keys by name, so Create must already have run
 * on both entity types before it is called.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Microsoft.EntityFrameworkCore.ValueGeneration;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
    #nullable disable
    
    /// <summary>
    /// Holds only static factory methods and no state; each method writes into the
    /// RuntimeEntityType or RuntimeModel passed to it.
    /// </summary>
    [EntityFrameworkInternal]
    public class ProduktbilderEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateForeignKey1 and
        /// CreateAnnotations later; baseEntityType stays null unless the caller passes a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added below: four scalar properties (ID, PictureData,
            // ProduktID, Text), one complex property (TechDaten), one navigation (Produkt), one
            // foreign key, one unnamed index and one key. Adding a member here means raising the
            // matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Produktbilder",
                typeof(Produktbilder),
                baseEntityType,
                indexerPropertyInfo: null,
                propertyCount: 4,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The sentinel 0 marks an unset ID: an entity added with ID 0 gets its value from the
            // database on insert, while ID 5 is sent as given. Throw after save means changing ID
            // on an already saved entity makes SaveChanges throw.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Produktbilder).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produktbilder).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Makes ID a SQL Server identity column, which is where the OnAdd value comes from.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Maps the image bytes through the compiler-made backing field of the auto-property,
            // so EF reads and writes the field directly and skips any setter logic; nullable keeps
            // its default here, unlike Text.
            var pictureData = runtimeEntityType.AddProperty(
                "PictureData",
                typeof(byte[]),
                propertyInfo: typeof(Produktbilder).GetProperty("PictureData", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produktbilder).GetField("<PictureData>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));
            pictureData.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Foreign key column to Produkte; with sentinel 0, an unset ProduktID counts as not
            // set.
            var produktID = runtimeEntityType.AddProperty(
                "ProduktID",
                typeof(int),
                propertyInfo: typeof(Produktbilder).GetProperty("ProduktID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produktbilder).GetField("<ProduktID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            produktID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only optional scalar column here; ValueGenerated.Never means EF always sends the
            // value the entity holds.
            var text = runtimeEntityType.AddProperty(
                "Text",
                typeof(string),
                propertyInfo: typeof(Produktbilder).GetProperty("Text", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produktbilder).GetField("<Text>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            text.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten columns to this same table; it has to run before the key and
            // index are added so the declared property counts stay consistent.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key has the single column ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Without this call the key would only be an alternate key, and tracking and updates
            // need a primary key.
            runtimeEntityType.SetPrimaryKey(key);
            // Unnamed index on ProduktID, which speeds up finding all images of one product and
            // joining them to it.
            var index = runtimeEntityType.AddIndex(
                new[] { produktID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Needs both entity types to be complete: FindProperty("ProduktID") and FindKey on the
        /// principal's ID only find what Create has already added.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with cascade delete: every Produktbilder row must point to an existing
            // Produkte row, and deleting a product also deletes its images.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProduktID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Navigation on the dependent side, so an image can reach its single product through
            // Produkt.
            var produkt = declaringEntityType.AddNavigation("Produkt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Produkte),
                propertyInfo: typeof(Produktbilder).GetProperty("Produkt", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produktbilder).GetField("<Produkt>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // Inverse navigation on Produkte, typed as List<Produktbilder>, which holds all images
            // that share that product's ID.
            var produktbilder = principalEntityType.AddNavigation("Produktbilder",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Produktbilder>),
                propertyInfo: typeof(Produkte).GetProperty("Produktbilder", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Produkte).GetField("<Produktbilder>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table mapping for the entity; it only adds annotations and can run once the entity type
        /// exists.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view annotations mean the entity is mapped to a table
            // only, not to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Produktbilder");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves use no OUTPUT clause, so EF reads back values such as
            // the identity ID another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the mapping of the TechDaten complex property; nothing in it holds state.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after all twelve inner properties and the table
            /// annotations are set on its ComplexType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve properties added below; the type name string
                // keeps this complex type separate from any other use of TechDatenType in the
                // model.
                var runtimeComplexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Produktbilder.TechDaten#TechDatenType",
                    typeof(ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Produktbilder).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Produktbilder).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 12);

                // Inner properties go on the ComplexType, not on the entity, yet they are stored
                // as columns of the owning row.
                var tECHDaten_TechDatenType = runtimeComplexProperty.ComplexType;

                // Uses the named field _archiviert rather than an auto-property backing field;
                // renaming that field breaks the GetField lookup. The column gets the TechDaten
                // prefix, so it is TechDatenArchiviert in the table.
                var archiviert = tECHDaten_TechDatenType.AddProperty("Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date, so an unset archive date is stored as NULL rather than as a
                // default value.
                var archiviertDatum = tECHDaten_TechDatenType.AddProperty("ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string limited to four characters; the limit applies to the column and
                // to parameter sizes.
                var archiviertUser = tECHDaten_TechDatenType.AddProperty("ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Not nullable, and its sentinel is DateTime's default value, which EF treats as
                // "not set" for this column.
                var erstelltDatum = tECHDaten_TechDatenType.AddProperty("ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, this one passes no nullable argument, so it keeps
                // the default; it is also limited to four characters.
                var erstelltUser = tECHDaten_TechDatenType.AddProperty("ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = tECHDaten_TechDatenType.AddProperty("GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = tECHDaten_TechDatenType.AddProperty("GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same pattern as Archiviert: a boolean flag with sentinel false, stored as
                // TechDatenGeloescht.
                var geloescht = tECHDaten_TechDatenType.AddProperty("Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = tECHDaten_TechDatenType.AddProperty("GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = tECHDaten_TechDatenType.AddProperty("GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string of up to fifty characters, stored as TechDatenV5DbName.
                var v5DbName = tECHDaten_TechDatenType.AddProperty("V5DbName",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, so a row without this value stores NULL instead of 0.
                var v5ID = tECHDaten_TechDatenType.AddProperty("V5ID",
                    typeof(int?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the table and schema of the owning entity, so the complex type resolves
                // to the same QBASE.Produktbilder table as its entity.
                tECHDaten_TechDatenType.AddAnnotation("Relational:FunctionName", null);
                tECHDaten_TechDatenType.AddAnnotation("Relational:Schema", "QBASE");
                tECHDaten_TechDatenType.AddAnnotation("Relational:SqlQuery", null);
                tECHDaten_TechDatenType.AddAnnotation("Relational:TableName", "Produktbilder");
                tECHDaten_TechDatenType.AddAnnotation("Relational:ViewName", null);
                tECHDaten_TechDatenType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
