/*
 * Registers the PriletraAktivierungsnummern entity with an Entity Framework Core RuntimeModel:
 * nine scalar columns, two complex properties flattened into prefixed columns of the same table,
 * an identity primary key, and a non-unique index over the contract reference. Create has to run
 * before CreateForeignKey1, because CreateForeignKey1 finds the dependent's properties by name on
 * the entity type that Create returned. CreateAnnotations then puts table and schema mapping on
 * that same entity type. Each complex-property builder repeats that table and schema on its own
 * complex type, so every column ends up in one table. The builders keep no state of their own;
 * they only change the model objects passed in.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static-only container; every member works on the RuntimeModel or RuntimeEntityType it
    /// receives, so nothing here carries state between calls or between models.
    /// </summary>
    [EntityFrameworkInternal]
    public class PriletraAktivierungsnummernEntityType
    {
        /// <summary>
        /// Builds the runtime metadata for PriletraAktivierungsnummern, one row per activation
        /// number. Properties, complex properties, key and index are added here; the foreign key to
        /// Verträge is added separately in CreateForeignKey1 once both entity types exist.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts state how many members the following calls will add. propertyCount 9
            // matches the nine AddProperty calls below, and complexPropertyCount 2 matches the two
            // complex-property builders called further down. Adding or removing a property or
            // complex property means changing these numbers too. baseEntityType stays null unless
            // the caller passes a parent type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.PriletraAktivierungsnummern",
                typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern),
                baseEntityType,
                propertyCount: 9,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // Each property binds by reflection to both the declared public or non-public property
            // and its auto-property backing field "<Name>k__BackingField", so EF can write the
            // field directly without calling the setter. If a property is renamed, or stops being
            // an auto-property, GetField returns null for that name. The name strings here must
            // also match the ones CreateForeignKey1 looks up.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Together with ValueGenerated.OnAdd and sentinel 0, this makes ID a SQL Server
            // identity column. Trace: a new entity with ID 0 counts as unset, so the database
            // assigns the value and EF reads it back after the insert. A non-zero ID set before
            // saving is sent as given, because beforeSaveBehavior is Save. Changing ID once the
            // row is saved throws, because afterSaveBehavior is Throw.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional string, capped at 50 characters for the column's store type.
            var aktivierungsSec = runtimeEntityType.AddProperty(
                "AktivierungsSec",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("AktivierungsSec", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<AktivierungsSec>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            // Every non-key property is marked with ValueGenerationStrategy.None, so ID stays the
            // only identity column in the table. Copy this line when adding a scalar property.
            aktivierungsSec.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so this string is required (NOT NULL). maxLength 10
            // limits the column to ten characters.
            var aktivierungsnummer = runtimeEntityType.AddProperty(
                "Aktivierungsnummer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("Aktivierungsnummer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<Aktivierungsnummer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 10);
            aktivierungsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable with no maxLength, so the column is not length-limited. On SQL Server that
            // maps to an nvarchar(max)-style type rather than a sized one.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel false equals the CLR default of bool. An entity created without setting
            // Sperre is therefore saved with false.
            var sperre = runtimeEntityType.AddProperty(
                "Sperre",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("Sperre", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<Sperre>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            sperre.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional, unbounded text, mapped the same way as Bemerkungen.
            var sperreGrund = runtimeEntityType.AddProperty(
                "SperreGrund",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("SperreGrund", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<SperreGrund>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sperreGrund.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional, unbounded text, mapped like SperreGrund.
            var sperreKundeninfo = runtimeEntityType.AddProperty(
                "SperreKundeninfo",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("SperreKundeninfo", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<SperreKundeninfo>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sperreKundeninfo.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int. It is the second column of both the contract index and the foreign
            // key, paired with the principal's Version. With sentinel 0, an unset value is stored
            // as 0.
            var vertragVersion = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("VertragVersion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<VertragVersion>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            vertragVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The only nullable part of the composite contract reference. A row with VertragsNr
            // null does not point to any Verträge row, whatever VertragVersion holds.
            // CreateForeignKey1 also passes no required flag, so the relationship is optional.
            var vertragsNr = runtimeEntityType.AddProperty(
                "VertragsNr",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("VertragsNr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<VertragsNr>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar properties and before the key, on
            // the same entity type. Their returned RuntimeComplexProperty values are not kept
            // here; they stay reachable through runtimeEntityType.
            AktivierungszeitraumComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Marking this key as primary lets other keys or indexes coexist without being taken
            // for the row identity.
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index; AddIndex gets no unique flag. Its column order, VertragsNr and
            // then VertragVersion, matches the foreign key's order, so a lookup of all activation
            // rows for one contract version can use it. Several rows may share the same pair.
            var index = runtimeEntityType.AddIndex(
                new[] { vertragsNr, vertragVersion });

            // The caller needs this instance later to pass it as declaringEntityType to
            // CreateForeignKey1 and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links each activation number to its contract version and adds both navigations: Vertrag
        /// on the dependent and the PriletraAktivierungsnummern list on Verträge. The principal
        /// entity type must already have its key over VertragsNr and Version defined before this
        /// runs.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Dependent and principal properties pair up by position: VertragsNr with VertragsNr,
            // and VertragVersion with Version. Example: a row with VertragsNr 1234 and
            // VertragVersion 2 refers to the Verträge row whose key is (1234, 2). The ! operators
            // do no runtime check, so all four name strings must match properties that already
            // exist.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(
                new[] { (RuntimeProperty)declaringEntityType.FindProperty("VertragsNr")!, (RuntimeProperty)declaringEntityType.FindProperty("VertragVersion")! },
                principalEntityType.FindKey(new[] { (RuntimeProperty)principalEntityType.FindProperty("VertragsNr")!, (RuntimeProperty)principalEntityType.FindProperty("Version")! })!,
                principalEntityType);

            // onDependent true puts this reference navigation on PriletraAktivierungsnummern. It
            // is bound to the Vertrag auto-property and its backing field, so EF can set it when
            // it loads the related Verträge row.
            var vertrag = declaringEntityType.AddNavigation("Vertrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Verträge),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("Vertrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<Vertrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // onDependent false puts the inverse collection on Verträge, typed as List of
            // PriletraAktivierungsnummern. Both navigations share runtimeForeignKey, so EF keeps
            // them in step when it loads related entities.
            var priletraAktivierungsnummern = principalEntityType.AddNavigation("PriletraAktivierungsnummern",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetProperty("PriletraAktivierungsnummern", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Verträge).GetField("<PriletraAktivierungsnummern>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The returned key is also stored on declaringEntityType, so callers need the return
            // value only for further setup.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity type to a relational table. The null annotations for FunctionName,
        /// SqlQuery, ViewName and ViewSchema record that it is not mapped to a table-valued
        /// function, a raw SQL query or a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // SELTANIA is the schema the table is looked up in. The complex types below repeat the
            // same value and have to be changed along with it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "SELTANIA");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity's CLR name. Both complex-property builders repeat
            // this value.
            runtimeEntityType.AddAnnotation("Relational:TableName", "PriletraAktivierungsnummern");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With this set to false, EF Core's SQL Server provider saves without an OUTPUT clause
            // and reads the identity ID back another way. Setting it to true would change the SQL
            // that every SaveChanges sends for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Maps the Aktivierungszeitraum value of type ZeitraumType into two columns of the owner's
        /// table instead of a separate table.
        /// </summary>
        public static class AktivierungszeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name string, ending in "#ZeitraumType", identifies this complex type within
                // the model by owner, property and type. The same type name can therefore be
                // mapped separately under other owners. propertyCount 2 matches the two
                // AddProperty calls that follow.
                var aktivierungszeitraum = declaringType.AddComplexProperty("Aktivierungszeitraum", typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType), "Priletra.life.data.EntityClasses.PriletraAktivierungsnummern.Aktivierungszeitraum#ZeitraumType", 
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("Aktivierungszeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<Aktivierungszeitraum>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // The members are added to the complex type, not to the entity type. Bis and Von
                // are therefore reached through Aktivierungszeitraum.
                var complexType = aktivierungszeitraum.ComplexType;

                // This binds to the plain field "bis" rather than an auto-property backing field,
                // so EF reads and writes that field directly. Renaming the field means changing
                // this string.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                // An explicit column name prefixes the member with the property name. Bis is
                // stored as AktivierungszeitraumBis, so it cannot clash with other columns in the
                // shared table.
                bis.AddAnnotation("Relational:ColumnName", "AktivierungszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von uses the same nullable DateTime mapping as Bis and binds to the field "von".
                // A null in either column means that end of the period is unset.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "AktivierungszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The complex type repeats the owner's table mapping, with schema SELTANIA and
                // table PriletraAktivierungsnummern, so its columns are read from and written to
                // the same row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "SELTANIA");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PriletraAktivierungsnummern");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return aktivierungszeitraum;
            }
        }

        /// <summary>
        /// Maps the TechDaten value of type TechDatenType into twelve TechDaten-prefixed columns of
        /// the owner's table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. Adding a member to
                // TechDatenType means updating this count as well as adding its AddProperty call.
                var techDaten = declaringType.AddComplexProperty("TechDaten", typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType), "Priletra.life.data.EntityClasses.PriletraAktivierungsnummern.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PriletraAktivierungsnummern).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                var complexType = techDaten.ComplexType;

                // These members bind to underscore-prefixed private fields such as _archiviert. EF
                // writes those fields directly, and each field name string must follow any rename
                // in TechDatenType.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Every TechDaten member gets an explicit column name with the TechDaten prefix,
                // as the Aktivierungszeitraum members do.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, so a row that is not archived can keep this column NULL. Nothing here
                // ties its value to Archiviert.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, with at most four characters in the column.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime. Its sentinel is default(DateTime), midnight on 1 January of
                // year 1 with Unspecified kind. The property has no value generation, so a value
                // left unset is sent as that date instead of being filled in by the database.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, this one is required: no nullable argument is
                // passed. It keeps the same four-character limit.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp, mapped like ArchiviertDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional, four characters at most, like ArchiviertUser.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false, mapped like Archiviert.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp, stored in TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional, four characters at most, like the other nullable user columns.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string, capped at 50 characters.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int. It has no value generation, so it stays NULL unless it is set
                // explicitly.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The complex type repeats the owner's table and schema here, just as
                // Aktivierungszeitraum does, so all twelve columns belong to the
                // PriletraAktivierungsnummern row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "SELTANIA");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "PriletraAktivierungsnummern");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property is ignored by Create. It stays reachable through
                // the entity type's complex properties.
                return techDaten;
            }
        }
    }
}
