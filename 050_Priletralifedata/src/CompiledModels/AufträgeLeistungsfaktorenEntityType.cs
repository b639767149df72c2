/*
 * Builds the runtime Entity Framework Core metadata for the AufträgeLeistungsfaktoren entity,
 * which is stored in table AuftraegeKostenfaktoren of schema QCASH. Create registers the thirteen
 * scalar properties, the two complex properties, the primary key and three indexes.
 * CreateForeignKey1, CreateForeignKey2 and CreateForeignKey3 then link the entity to Auftraege,
 * FirmenBase and Leistungsarten and add navigations on both ends. CreateAnnotations adds the table
 * mapping. Create must run before the foreign key methods, because they look up "AuftragID",
 * "DebitorID" and "LeistungsartID" by name and dereference the result with the null-forgiving
 * operator.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The EntityFrameworkInternal attribute marks this class as infrastructure for the EF Core
    /// model, not an API for application code. All its members are static and keep no state of
    /// their own; everything they build is stored on the RuntimeModel or RuntimeEntityType passed
    /// in.
    /// </summary>
    [EntityFrameworkInternal]
    public class AufträgeLeistungsfaktorenEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to the foreign key and annotation
        /// methods. When baseEntityType is given, the type is registered as its derived type. Every
        /// property name and backing-field name below is looked up by reflection and must match the
        /// entity class exactly, including the umlaut in the type name.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The property, complex property, foreign key, index and key counts match the members
            // this file adds to the type: 13 scalar properties, the TechDaten and Zeitraum complex
            // properties, 3 foreign keys, 3 indexes and 1 key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren",
                typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren),
                baseEntityType,
                propertyCount: 13,
                complexPropertyCount: 2,
                navigationCount: 4,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is the store-generated key. With sentinel 0 and ValueGenerated.OnAdd, an entity
            // added with ID 0 gets its value from the database on insert. An entity added with ID
            // 5 is treated as having an explicit key. PropertySaveBehavior.Throw makes EF throw if
            // ID is changed after the entity has been saved. The getter and setter go through the
            // auto-property's backing field; the null-forgiving operators hide a null lookup if
            // the property is renamed in the entity class.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is what produces the generated value
            // described above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The formula strings, including BetragFormel, BuchungstextFormel and
            // FaelligkeitsFormel, are optional and have no length limit in this model. A null
            // formula is therefore stored as a database NULL and is not rejected by EF validation.
            var anzahlFormel = runtimeEntityType.AddProperty(
                "AnzahlFormel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("AnzahlFormel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<AnzahlFormel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            // Strategy None on this and every other non-key column keeps SQL Server from treating
            // the column as an identity or sequence column, so EF always writes the value held by
            // the entity.
            anzahlFormel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // AuftragID is a non-nullable int. It is used as the required foreign key to Auftraege
            // in CreateForeignKey1 and is indexed below. The sentinel 0 is the value EF reads as
            // "not set".
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Berechnungsart, Buchungsart, Buchungsmodus and Intervall are plain non-nullable ints
            // with sentinel 0 and no foreign key or index of their own.
            var berechnungsart = runtimeEntityType.AddProperty(
                "Berechnungsart",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Berechnungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Berechnungsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            berechnungsart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var betragFormel = runtimeEntityType.AddProperty(
                "BetragFormel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("BetragFormel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<BetragFormel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            betragFormel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var buchungsart = runtimeEntityType.AddProperty(
                "Buchungsart",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Buchungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Buchungsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            buchungsart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var buchungsmodus = runtimeEntityType.AddProperty(
                "Buchungsmodus",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Buchungsmodus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Buchungsmodus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            buchungsmodus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var buchungstextFormel = runtimeEntityType.AddProperty(
                "BuchungstextFormel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("BuchungstextFormel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<BuchungstextFormel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            buchungstextFormel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DebitorID is the only nullable int here. That makes it the optional foreign key to
            // FirmenBase in CreateForeignKey2: a null value means the row has no Debitor.
            var debitorID = runtimeEntityType.AddProperty(
                "DebitorID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("DebitorID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<DebitorID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var faelligkeitsFormel = runtimeEntityType.AddProperty(
                "FaelligkeitsFormel",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("FaelligkeitsFormel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<FaelligkeitsFormel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            faelligkeitsFormel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var intervall = runtimeEntityType.AddProperty(
                "Intervall",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Intervall", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Intervall>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            intervall.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LeistungsartID is the required foreign key to Leistungsarten in CreateForeignKey3.
            // Code refers to it by its property name, while SQL uses the column name set in the
            // next annotation.
            var leistungsartID = runtimeEntityType.AddProperty(
                "LeistungsartID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("LeistungsartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<LeistungsartID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            // The column name overrides the default derived from the property name. Generated SQL
            // reads and writes column KostenartID, so a query on LeistungsartID is translated to
            // that column.
            leistungsartID.AddAnnotation("Relational:ColumnName", "KostenartID");
            leistungsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after all scalar properties and before the key and
            // indexes. Their members are stored as extra columns of this entity's own table, not
            // in a separate table.
            TechDatenComplexProperty.Create(runtimeEntityType);

            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key is the single column ID. The foreign key methods find the principal
            // keys of the other types the same way, with FindKey on their "ID" property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three indexes covers one foreign key column: AuftragID, DebitorID and
            // LeistungsartID. They are unnamed, so the index names come from EF conventions when
            // the schema is created.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { debitorID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { leistungsartID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AufträgeLeistungsfaktoren (declaringEntityType) to Auftraege (principalEntityType)
        /// through AuftragID. Both types must already hold their properties and the principal its
        /// key on "ID"; otherwise FindProperty or FindKey returns null and the null-forgiving
        /// operator lets that null through to AddForeignKey.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade together with required: true means every row must reference an existing
            // Auftraege row. Deleting that Auftraege also deletes its AufträgeLeistungsfaktoren
            // rows, both in the change tracker and through the database constraint.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent: true puts the reference navigation Auftrag on the dependent side, so
            // one row can reach its Auftraege through it.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Auftraege lists all AufträgeLeistungsfaktoren rows that
            // share its ID in AuftragID. Relationship fix-up keeps it in step with the Auftrag
            // reference for tracked entities.
            var aufträgeLeistungsfaktoren = principalEntityType.AddNavigation("AufträgeLeistungsfaktoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("AufträgeLeistungsfaktoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<AufträgeLeistungsfaktoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AufträgeLeistungsfaktoren to FirmenBase through the nullable DebitorID. No
        /// required flag is passed, so the relationship is optional.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull affects only tracked entities. When a FirmenBase is deleted, EF sets
            // DebitorID to null on the loaded dependents, but the database constraint itself does
            // not cascade or set null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The Debitor reference is typed as FirmenBase, the principal type passed to this
            // method.
            var debitor = declaringEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Debitor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Debitor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // FirmenBase gets its own AufträgeLeistungsfaktoren collection. This is a separate
            // navigation from the one on Auftraege, because each belongs to a different foreign
            // key.
            var aufträgeLeistungsfaktoren = principalEntityType.AddNavigation("AufträgeLeistungsfaktoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("AufträgeLeistungsfaktoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<AufträgeLeistungsfaktoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links AufträgeLeistungsfaktoren to Leistungsarten through LeistungsartID, which is
        /// stored in column KostenartID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // As with Auftraege, the relationship is required and cascades. Deleting a
            // Leistungsarten row deletes every AufträgeLeistungsfaktoren row that references it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LeistungsartID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The Leistungsart reference navigation on the dependent side points to a
            // Leistungsarten entity.
            var leistungsart = declaringEntityType.AddNavigation("Leistungsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Leistungsarten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Leistungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Leistungsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Leistungsarten has the same name as the collections on
            // Auftraege and FirmenBase. Each one belongs to its own principal type, so the names
            // do not clash.
            var aufträgeLeistungsfaktoren = principalEntityType.AddNavigation("AufträgeLeistungsfaktoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Leistungsarten).GetProperty("AufträgeLeistungsfaktoren", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Leistungsarten).GetField("<AufträgeLeistungsfaktoren>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity type. This runs separately from Create, and
        /// the values are read when EF builds SQL for this type.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query, view and view schema annotations state that the type
            // maps only to a table, not to a function, a raw query or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give the qualified table
            // QCASH.AuftraegeKostenfaktoren. The table name differs from the entity class name, so
            // only this annotation decides the table queried.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeKostenfaktoren");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, SQL Server saves for this table do not use a
            // plain OUTPUT clause to return the generated ID. EF uses a different statement form
            // to read the value back.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Adds the TechDaten complex property, typed TechDatenType, to the entity type. Its twelve
        /// members become columns of the entity's own table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property. Create ignores the return value, because the property
            /// is already attached to declaringType by AddComplexProperty.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Both the CLR type and the complex type name are given. The name includes the
                // entity and property path, so a TechDatenType used on another entity is a
                // separate complex type in the model. The count of 12 matches the properties added
                // below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);
                // Members of the complex type are added to this RuntimeComplexType, not to the
                // entity type. Their column names each carry the prefix TechDaten, so they do not
                // collide with the entity's own columns.
                var runtimeComplexType = techDaten.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType members are read and written
                // through explicitly named private fields such as _archiviert. Renaming such a
                // field in TechDatenType breaks this reflection lookup.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user-name columns ArchiviertUser, ErstelltUser, GeaendertUser and
                // GeloeschtUser hold at most 4 characters. EF uses this maximum when it builds the
                // column type and parameters for SQL.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel is the
                // default DateTime value, which EF reads as "not set".
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable argument, so it is a required string. A null value
                // fails the required check when saving, unlike the other user columns.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The changed, archived and deleted dates are all nullable DateTime, so a row that
                // has never been changed, archived or deleted can keep NULL in these columns.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no foreign key, so EF does not check it against any
                // other table.
                var v5Id = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                v5Id.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's mapping: same schema, same table, no
                // function, query or view. This keeps its columns in table
                // AuftraegeKostenfaktoren.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AuftraegeKostenfaktoren");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
        /// <summary>
        /// Adds the Zeitraum complex property, typed ZeitraumType, with two nullable date members
        /// stored in the entity's table.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Returns the complex property. Create ignores the return value, because
            /// AddComplexProperty has already attached it to declaringType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The count of 2 matches Bis and Von below. The complex type name is built from
                // the entity and property path, so a ZeitraumType on another entity stays a
                // separate complex type.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren.Zeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AufträgeLeistungsfaktoren).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);
                var runtimeComplexType = zeitraum.ComplexType;

                // Bis and Von are read through the lowercase private fields bis and von of
                // ZeitraumType and stored as ZeitraumBis and ZeitraumVon. Both are nullable, so
                // either end of the period may be NULL.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // As with TechDaten, these annotations put the Zeitraum columns into table
                // QCASH.AuftraegeKostenfaktoren, not into a table or view of their own.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AuftraegeKostenfaktoren");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The complex property is returned after all its columns and annotations are
                // added, so the caller gets a complete object.
                return zeitraum;
            }
        }
    }
}
