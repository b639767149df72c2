/*
 * Describes the Konten entity to an Entity Framework Core runtime model mapped to SQL Server: its
 * thirteen scalar properties, a TechDaten complex property whose twelve members become columns of
 * the same row, a primary key, two indexes, two foreign keys with their navigations, and the table
 * mapping. Create builds the entity type and must run first, because CreateForeignKey1 and
 * CreateForeignKey2 look up its SteuerartID and WirtschaftsjahrID properties by name. Those two
 * methods also need the principal types already built with an ID key. CreateAnnotations attaches
 * the table and schema settings to the finished type. No state is kept here; everything is written
 * into the RuntimeModel and RuntimeEntityType objects that callers pass in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods, so it has no instances or fields. Each method adds
    /// metadata to EF Core runtime objects that the caller owns.
    /// </summary>
    [EntityFrameworkInternal]
    public class KontenEntityType
    {
        /// <summary>
        /// Registers Konten in the model and returns the new type, so the caller can later pass it
        /// to the foreign-key and annotation methods. When baseEntityType is null, Konten is a root
        /// type with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the entity type's internal storage ahead of time and should match
            // what is added later. Create adds 13 properties, 1 complex property, 1 key and 2
            // unnamed indexes, and the two CreateForeignKey methods add 2 foreign keys.
            // sharedClrType false means the Konten CLR type backs only this one entity type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Konten",
                typeof(global::Priletra.life.data.EntityClasses.Konten),
                 baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 13,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1);

            // Primary key column. OnAdd with sentinel 0 means an entity whose ID is still 0 counts
            // as new, so no value is sent and the database assigns one. Throw makes EF raise an
            // error if ID is changed after the row has been saved. PreferField makes EF read and
            // write the auto-property's backing field directly, which bypasses any logic in the
            // setter.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<ID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes SQL Server generate ID on insert, which the OnAdd setting above
            // relies on.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable string limited to 2 characters, so the column is sized for at most two
            // characters and a longer value does not fit when saving.
            var bUSchluessel = runtimeEntityType.AddProperty(
                "BUSchluessel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("BUSchluessel", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<BUSchluessel>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 2);
            // None turns off any SQL Server value generation, so the application supplies the
            // value. Every other non-key property below carries the same annotation.
            bUSchluessel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text of up to 300 characters.
            var beschriftung = runtimeEntityType.AddProperty(
                "Beschriftung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Beschriftung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Beschriftung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 300);
            beschriftung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so no sentinel is needed: null already means no value.
            var fE = runtimeEntityType.AddProperty(
                "FE",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("FE", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<FE>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            fE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, like FE.
            var funktion = runtimeEntityType.AddProperty(
                "Funktion",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Funktion", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Funktion>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            funktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable int with sentinel 0. EF treats 0 as unset, which matters only if a
            // database default is configured for this column.
            var hFTyp = runtimeEntityType.AddProperty(
                "HFTyp",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("HFTyp", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<HFTyp>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            hFTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool whose sentinel is false, the CLR default.
            var individuelleBeschriftung = runtimeEntityType.AddProperty(
                "IndividuelleBeschriftung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("IndividuelleBeschriftung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<IndividuelleBeschriftung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            individuelleBeschriftung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text of up to 500 characters.
            var kontenzweck = runtimeEntityType.AddProperty(
                "Kontenzweck",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Kontenzweck", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Kontenzweck>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 500);
            kontenzweck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int. It is not unique: the only key is ID and no index covers Konto.
            var konto = runtimeEntityType.AddProperty(
                "Konto",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Konto", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Konto>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            konto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int with sentinel 0, like Konto.
            var kontoart = runtimeEntityType.AddProperty(
                "Kontoart",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Kontoart", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Kontoart>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            kontoart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign-key column that CreateForeignKey1 ties to the principal's ID. It is
            // nullable, so a Konten row may have no Steuerart.
            var steuerartID = runtimeEntityType.AddProperty(
                "SteuerartID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("SteuerartID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<SteuerartID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField);
            steuerartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign-key column that CreateForeignKey2 ties to the principal's ID. Being
            // a non-nullable int, every row must reference a Wirtschaftsjahr.
            var wirtschaftsjahrID = runtimeEntityType.AddProperty(
                "WirtschaftsjahrID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("WirtschaftsjahrID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<WirtschaftsjahrID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            wirtschaftsjahrID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text of up to 200 characters.
            var zusatzfunktion = runtimeEntityType.AddProperty(
                "Zusatzfunktion",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Zusatzfunktion", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Zusatzfunktion>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true,
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 200);
            zusatzfunktion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property after the scalar properties. Its members are
            // stored in the Konten row under TechDaten-prefixed column names, not in a separate
            // table.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of the single ID property. SetPrimaryKey then marks it as the
            // primary key, and that is the key FindKey locates when other types point to Konten.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index on SteuerartID, which speeds up lookups of Konten by Steuerart, for
            // example when loading a Steuerart's Konten collection.
            var index = runtimeEntityType.AddIndex(
                new[] { steuerartID });

            // Unnamed index on WirtschaftsjahrID, serving joins and cascade deletes from the
            // Wirtschaftsjahr side.
            var index0 = runtimeEntityType.AddIndex(
                new[] { wirtschaftsjahrID });

            // Hands the type back to the caller, who needs it for CreateForeignKey1,
            // CreateForeignKey2 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Konten.SteuerartID to the principal's ID key and adds navigations on both ends.
        /// The principal is expected to be the Steuerarten type, whose CLR type declares the Konten
        /// collection property.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The null-forgiving operators assume that SteuerartID exists on Konten and that the
            // principal has an ID property with a key over it, so both Create methods must have
            // run first. ClientSetNull means that when a Steuerart is deleted, EF sets SteuerartID
            // to null only on Konten it is tracking; it adds no database-side cascade. No required
            // flag is passed, which matches the nullable column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SteuerartID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side (onDependent true): Konten.Steuerart
            // holds the related Steuerarten object and is accessed through its backing field.
            var steuerart = declaringEntityType.AddNavigation("Steuerart",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Steuerarten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Steuerart", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Steuerart>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Inverse collection navigation on Steuerarten, typed List of Konten. Because it uses
            // the same foreign key, EF keeps Konten.Steuerart, SteuerartID and this list
            // consistent during fix-up.
            var konten = principalEntityType.AddNavigation("Konten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Konten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Steuerarten).GetProperty("Konten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Steuerarten).GetField("<Konten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The foreign key is returned for the caller; the navigations are already attached to
            // their types and need no further handling.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for the required link from WirtschaftsjahrID to
        /// the principal's ID key. The principal is expected to be the Wirtschaftsjahre type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means that deleting a Wirtschaftsjahr also deletes its Konten. EF does this
            // for tracked rows and relies on the database for the rest. required true matches the
            // non-nullable WirtschaftsjahrID, so a Konten row cannot lose its year; it can only be
            // removed with it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("WirtschaftsjahrID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Dependent-side reference navigation Konten.Wirtschaftsjahr, read and written through
            // its backing field.
            var wirtschaftsjahr = declaringEntityType.AddNavigation("Wirtschaftsjahr",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("Wirtschaftsjahr", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<Wirtschaftsjahr>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Collection on Wirtschaftsjahre listing its Konten. The name matches the collection
            // on Steuerarten, but it is a separate navigation on a different principal type.
            var konten = principalEntityType.AddNavigation("Konten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Konten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetProperty("Konten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Wirtschaftsjahre).GetField("<Konten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Returned for the caller, as in CreateForeignKey1.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds relational and SQL Server settings once the entity type exists. The values are set
        /// directly with no checks, so calling this twice adds the same annotation names again.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null FunctionName, SqlQuery, ViewName and ViewSchema mean Konten is mapped only to a
            // table, not to a function, raw SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName below, this places the rows in table Konten of schema QCASH,
            // so generated SQL uses the schema-qualified name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Konten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // false stops EF's SQL Server provider from using an OUTPUT clause when saving. Values
            // the database generates, such as the identity ID, are then read back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested builder for the TechDaten member. It exposes only Create, which the outer Create
        /// calls, so it is not meant to be used on its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given Konten type and returns the complex property. All twelve
            /// members are defined on its ComplexType and mapped to columns of the owning table.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name "Priletra.life.data.EntityClasses.Konten.TechDaten#TechDatenType"
                // identifies this use of TechDatenType within Konten. Other entities that use the
                // same CLR type therefore get separate complex types. propertyCount 12 matches the
                // number of members added below.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Konten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Konten).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Properties are added to the complex type, not to the entity, so they are reached
                // through TechDaten while still sharing Konten's row.
                var complexType = complexProperty.ComplexType;

                // Unlike the entity's auto-properties, TechDatenType's members are backed by
                // explicitly named private fields such as _archiviert. PreferField makes EF use
                // these fields.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Without an explicit column name, EF would derive one from the complex property
                // and member names. Setting it pins the column to TechDatenArchiviert, and every
                // member below follows the same prefix pattern.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable DateTime, so null means not archived, with no sentinel.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Up to 4 characters and nullable, the same size as the other *User columns.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only non-nullable DateTime here. Its sentinel is DateTime's default (year 1,
                // month 1, day 1, midnight, Unspecified kind), which EF treats as unset.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike ArchiviertUser, GeaendertUser and GeloeschtUser, this is not marked
                // nullable, so the column requires a value of at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, like ArchiviertDatum: null means no change has been recorded.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, with up to 4 characters.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A required bool with sentinel false. Rows stay in the table; this flag is a
                // column, not a delete.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable date paired with Geloescht.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, with up to 4 characters, matching the other optional *User columns.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable text of up to 50 characters, stored as TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored as TechDatenV5ID. It has no index and no foreign key here.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    propertyAccessMode: PropertyAccessMode.PreferField);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table mapping on the complex type, schema QCASH and table
                // Konten, so its columns are resolved in the same table as the Konten row. If the
                // entity's table or schema changes in CreateAnnotations, these values must be
                // changed to match.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Konten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);


                // The complex type is already attached to the declaring entity; the return value
                // is for callers that need a direct handle to it.
                return complexProperty;
            }
        }
    }
}
