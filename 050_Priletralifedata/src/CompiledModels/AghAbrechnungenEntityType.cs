/*
 * Builds the Entity Framework Core runtime metadata for the AghAbrechnungen entity: sixteen scalar
 * properties, a TechDaten complex property with twelve more columns, the primary key on ID, an
 * index on AuftragID, and the table mapping to EMAW.AghAbrechnungen. Create must run first,
 * because it registers the properties that the later calls look up. CreateForeignKey1 then finds
 * AuftragID on this type and the ID key on the Auftraege type, links them with a cascading
 * one-to-many foreign key, and adds a navigation on each side. CreateAnnotations attaches the
 * relational and SQL Server table settings to the entity type that Create returned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the metadata builders; it keeps no state of its own, so every call works
    /// only on the RuntimeModel or RuntimeEntityType passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AghAbrechnungenEntityType
    {
        /// <summary>
        /// Registers the entity with its properties, complex property, key and index, then returns
        /// it so callers can pass it to CreateForeignKey1 and CreateAnnotations. A null
        /// baseEntityType registers it with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the entity's member collections up front; propertyCount 16 matches
            // the sixteen AddProperty calls below, and unnamedIndexCount 1 matches the single
            // AddIndex.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AghAbrechnungen",
                typeof(AghAbrechnungen),
                baseEntityType,
                propertyCount: 16,
                navigationCount: 3,
                complexPropertyCount: 1,
                derivedTypesCount: 0,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ValueGenerated.OnAdd with sentinel 0 means an entity whose ID is still 0 counts as
            // unset, so the database supplies the value on insert. PropertySaveBehavior.Throw
            // makes changing ID on an already saved entity raise an error instead of writing the
            // new value.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server produce ID as an IDENTITY column, which is the
            // source of the OnAdd value above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Foreign key column to Auftraege, which CreateForeignKey1 finds by this exact name,
            // and the column indexed in Create. It is never generated, so the caller must set it;
            // with sentinel 0, a value left at 0 reads as unset.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Strategy None on this and the other columns keeps SQL Server from treating them as
            // identity or sequence columns.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string with no maxLength, so no length limit is placed on the column.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Same shape as Bemerkungen: optional text with no length limit.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool; sentinel false is the value EF Core treats as not set when it
            // decides whether a value was assigned.
            var isEmawAbrechnung = runtimeEntityType.AddProperty(
                "IsEmawAbrechnung",
                typeof(bool),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("IsEmawAbrechnung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<IsEmawAbrechnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            isEmawAbrechnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Plain required int with no generation; the caller supplies the value.
            var jahr = runtimeEntityType.AddProperty(
                "Jahr",
                typeof(int),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Jahr", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Jahr>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            jahr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal; a null here is stored as NULL rather than 0.
            var mKP = runtimeEntityType.AddProperty(
                "MKP",
                typeof(decimal?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("MKP", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<MKP>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            // Fixes the SQL type to decimal(18,2): at most 18 digits, two of them after the point,
            // so an amount such as 1234.5 is stored as 1234.50.
            mKP.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            mKP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int like Jahr, with no range check in this metadata, so any int value is
            // accepted here.
            var monat = runtimeEntityType.AddProperty(
                "Monat",
                typeof(int),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Monat", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Monat>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            monat.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with no generation; this metadata places no limit on its values.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Status", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal stored as decimal(18,2), like MKP.
            var summeFK = runtimeEntityType.AddProperty(
                "SummeFK",
                typeof(decimal?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeFK", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeFK>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeFK.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeFK.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal stored as decimal(18,2), like MKP.
            var summeGesamt = runtimeEntityType.AddProperty(
                "SummeGesamt",
                typeof(decimal?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeGesamt", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeGesamt>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeGesamt.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeGesamt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal stored as decimal(18,2), like MKP.
            var summeMAE = runtimeEntityType.AddProperty(
                "SummeMAE",
                typeof(decimal?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeMAE", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeMAE>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeMAE.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeMAE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional decimal stored as decimal(18,2), like MKP.
            var summeMKP = runtimeEntityType.AddProperty(
                "SummeMKP",
                typeof(decimal?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeMKP", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeMKP>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeMKP.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            summeMKP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int with no column type annotation, so the provider's default int mapping
            // applies.
            var summeTNT = runtimeEntityType.AddProperty(
                "SummeTNT",
                typeof(int?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeTNT", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeTNT>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeTNT.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional double; it has no column type annotation, unlike the decimal sums.
            var summeTnStunden = runtimeEntityType.AddProperty(
                "SummeTnStunden",
                typeof(double?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("SummeTnStunden", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<SummeTnStunden>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            summeTnStunden.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional int; no foreign key or index is declared on it in this class, so it is
            // mapped as an ordinary column.
            var vorgängerID = runtimeEntityType.AddProperty(
                "VorgängerID",
                typeof(int?),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("VorgängerID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<VorgängerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            vorgängerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property and its twelve columns to this same entity; it
            // needs runtimeEntityType to exist and is counted by complexPropertyCount 1.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key holds only ID, which must be registered first because AddKey takes the
            // property object rather than its name.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marks that key as primary; CreateForeignKey1 on other types can then reach it
            // through FindKey on ID.
            runtimeEntityType.SetPrimaryKey(key);

            // AddIndex without a unique flag, so several rows may share one AuftragID, which fits
            // the one-to-many relationship.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: Create has run for declaringEntityType, and principalEntityType has an ID
        /// property with a key on it. The ! operators only silence nullability warnings; if a
        /// lookup returns null, the error surfaces inside AddForeignKey.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting an Auftraege row also deletes its AghAbrechnungen rows.
            // Setting required true and unique false makes every row belong to exactly one
            // Auftrag, while one Auftrag may have many rows. With requiredDependent false, an
            // Auftrag may have none.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false);

            // Reference navigation on the dependent side, written through the Auftrag
            // auto-property's backing field. It is not loaded by default (eagerLoaded false), but
            // it can be loaded lazily on first access.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(AghAbrechnungen).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(AghAbrechnungen).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Collection navigation on Auftraege, typed List<AghAbrechnungen>, using the same
            // foreign key object so both sides describe one relationship. It is not eager loaded,
            // but lazy loading is allowed.
            var aghAbrechnungen = principalEntityType.AddNavigation("AghAbrechnungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AghAbrechnungen>),
                propertyInfo: typeof(Auftraege).GetProperty("AghAbrechnungen", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Auftraege).GetField("<AghAbrechnungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Returned so the caller can keep the foreign key that links both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table AghAbrechnungen in schema EMAW. The null function, SQL
        /// query and view annotations mean it is read from that table, not from a function, raw
        /// query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AghAbrechnungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read back generated
            // values such as ID; EF Core uses another way to fetch them.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the builder for the TechDaten complex property; its columns live in the owning
        /// table instead of in a separate one.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Called from the outer Create after the scalar properties; it returns the complex
            /// property with all twelve inner properties and the table annotations already
            /// attached.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The string names the complex type uniquely within the model by owner and
                // property. propertyCount 12 matches the twelve AddProperty calls that follow.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AghAbrechnungen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AghAbrechnungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(AghAbrechnungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 12);

                // Inner properties are added to the complex type, not to the entity, but they
                // still become columns of the AghAbrechnungen table.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType uses named private fields
                // such as _archiviert, and EF Core reaches the value through that field.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: false);
                // Every inner column gets a TechDaten prefix, here TechDatenArchiviert, so the
                // names stay distinct within the shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp; null is stored as NULL.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters; a longer value conflicts with the
                // declared maxLength when saved.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime whose sentinel is DateTime.MinValue (year 1, January 1,
                // midnight, kind Unspecified); a value left at that default counts as unset.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable flag, so this string is required; it also has a 4-character limit
                // like the other user columns.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp like ArchiviertDatum.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters, like ArchiviertUser.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false, like Archiviert.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp like ArchiviertDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string limited to 4 characters, like ArchiviertUser.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string with a longer limit of 50 characters, unlike the 4-character
                // user columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int stored in the column TechDatenV5ID.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the owning entity's table and schema, EMAW.AghAbrechnungen, so the
                // complex type's columns resolve to the same table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AghAbrechnungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to the outer Create, which ignores the result; the property is already
                // attached to declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
