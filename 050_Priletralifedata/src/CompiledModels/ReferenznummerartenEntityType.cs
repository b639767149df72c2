/*
 * Builds the Entity Framework Core runtime metadata that maps the Referenznummerarten entity onto
 * the QBASE.Referenznummerarten table on SQL Server. Create registers the scalar properties, the
 * TechDaten complex property (through the nested class), the primary key on ID and an index on
 * MandantID. CreateForeignKey1 links MandantID to the ID key of the Mandanten entity type and adds
 * a navigation on each side. CreateAnnotations sets the table, schema and provider options. No
 * fields are shared; the methods find each other's results by name on the entity types they
 * receive, so Create must run before CreateForeignKey1.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Reflection;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks this class as Entity Framework internal API, so its members are not
    /// meant to be called from ordinary application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class ReferenznummerartenEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and fills in its members, but adds no foreign
        /// keys and no table annotations, which CreateForeignKey1 and CreateAnnotations supply.
        /// baseEntityType defaults to null, which registers the type with no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts pre-size the metadata collections. propertyCount 14 matches the fourteen
            // AddProperty calls below, complexPropertyCount 1 matches TechDaten, and the key,
            // index and foreign key counts of 1 match the single key, index and foreign key added
            // for this type. Adding a member here means adjusting the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Referenznummerarten",
                type: typeof(Priletra.life.data.EntityClasses.Referenznummerarten),
                baseType: baseEntityType,
                propertyCount: 14,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is the key. With ValueGenerated.OnAdd and sentinel 0, an entity whose ID is still
            // 0 when added is treated as having no key yet, and the value comes from the database
            // on insert. A nonzero ID is sent as given. PropertySaveBehavior.Throw makes a change
            // to ID on an already saved entity fail instead of being written. PreferField makes EF
            // read and write the auto-property's backing field directly rather than going through
            // the property.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy tells the SQL Server provider that the column is an
            // IDENTITY column, so inserts leave ID out and read the new value back. The None
            // annotation on every other property means the provider generates nothing for that
            // column.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Beschreibung is nullable with no length limit set here, so null is stored as a
            // database NULL. sentinel null is simply the CLR default for a string.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<Beschreibung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is required and carries a maximum length of 100, which the relational
            // provider uses for the column's store type and for parameter sizing. Any change here
            // has to match the real column.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<Bezeichnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 100,
                sentinel: null);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is an optional string with no maximum length given, stored like
            // Beschreibung.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EnumID is a required int that is never generated. Its sentinel of 0 only marks the
            // CLR default, so an unset EnumID is saved as 0 rather than being filled by the
            // database.
            var enumID = runtimeEntityType.AddProperty(
                "EnumID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("EnumID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<EnumID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            enumID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each Ist flag is a required bool with sentinel false and no value generation, so an
            // untouched flag is written as false. The same pattern repeats for IstAuftrag,
            // IstFirma, IstGeschützt, IstLehrplan, IstPerson and IstRechnung below.
            var istAdresse = runtimeEntityType.AddProperty(
                "IstAdresse",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstAdresse", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstAdresse>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istAdresse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istAuftrag = runtimeEntityType.AddProperty(
                "IstAuftrag",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstAuftrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstAuftrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istAuftrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istFirma = runtimeEntityType.AddProperty(
                "IstFirma",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstFirma", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstFirma>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istFirma.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name contains a non-ASCII character, and the reflection lookups use
            // exactly this spelling. Renaming the entity's property without changing both strings
            // here leaves the property and field lookups empty.
            var istGeschützt = runtimeEntityType.AddProperty(
                "IstGeschützt",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstGeschützt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstGeschützt>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istGeschützt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istLehrplan = runtimeEntityType.AddProperty(
                "IstLehrplan",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstLehrplan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstLehrplan>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istLehrplan.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istPerson = runtimeEntityType.AddProperty(
                "IstPerson",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstPerson", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstPerson>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istPerson.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var istRechnung = runtimeEntityType.AddProperty(
                "IstRechnung",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("IstRechnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<IstRechnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            istRechnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kurzname is required with a maximum length of 20, the shortest limit among the
            // string columns of this entity.
            var kurzname = runtimeEntityType.AddProperty(
                "Kurzname",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("Kurzname", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<Kurzname>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.Never,
                maxLength: 20,
                sentinel: null);
            kurzname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is an int? with sentinel null. A null value means the row belongs to no
            // Mandanten entry, which is why the relationship built in CreateForeignKey1 is
            // optional.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("MandantID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<MandantID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property with its twelve columns. It must run here, while
            // runtimeEntityType is being built, because AddEntityType reserved room for exactly
            // one complex property.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key holds only the ID property, so identity in the change tracker and in the
            // database rests on that single column.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking this key as primary is what lets other entity types point at
            // Referenznummerarten by ID and lets the change tracker use it for identity
            // resolution.
            runtimeEntityType.SetPrimaryKey(key);

            // The unnamed, non-unique index on MandantID backs the foreign key column. Several
            // rows may share a MandantID, and several may have it null.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The returned type has properties, key and index but no foreign keys or annotations
            // yet. Those come from the two other methods, called with this object.
            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the many-to-one relationship from Referenznummerarten.MandantID to Mandanten.ID
        /// and returns it. Both entity types must already exist: the dependent needs its MandantID
        /// property from Create, and the principal needs a key on its ID property, because both are
        /// looked up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The ! operators only silence nullable warnings. FindProperty and FindKey must
            // succeed, so the property names here must match those registered in Create and on the
            // Mandanten type. ClientSetNull means that deleting a Mandanten entity sets MandantID
            // to null on the tracked dependents in memory, with no cascade requested from the
            // database. unique false allows many rows per Mandanten entity, and required false
            // matches the nullable int? column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false);

            // Adds the reference navigation Mandant on the dependent side (onDependent true). It
            // uses the same foreign key, so setting Mandant and setting MandantID are kept in step
            // by the change tracker.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("Mandant", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<Mandant>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Adds the inverse collection navigation on Mandanten (onDependent false), typed as
            // List of Referenznummerarten. The property and backing field are looked up on the
            // Mandanten class, so that class must declare a Referenznummerarten auto-property.
            var referenznummerarten = principalEntityType.AddNavigation("Referenznummerarten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Referenznummerarten>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Referenznummerarten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Referenznummerarten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The caller receives the foreign key so it can keep it with the rest of the model
            // being assembled.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity type. Only TableName and Schema carry values;
        /// the function, SQL query and view entries are explicitly null, so the type maps to a
        /// plain table and not to a view, function or raw query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QBASE together with the table name below gives the fully qualified table
            // QBASE.Referenznummerarten used in generated SQL.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name is the same one the TechDaten complex type declares, which is what
            // places the complex property's columns in this table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Referenznummerarten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider reads back generated values
            // such as the identity ID without an OUTPUT clause on its INSERT and UPDATE
            // statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Holds the mapping of the TechDaten value object, which is stored in the same row as the
        /// entity's other columns rather than in a table of its own.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a non-nullable complex property of declaringType and registers its
            /// twelve scalar members, each mapped to a column named with the prefix TechDaten. The
            /// complex type receives its own table annotations pointing at the same schema and
            /// table as the owning entity.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The arguments give the property name, the CLR type, a unique complex type name
                // made from the owner path and the type name, the property and its backing field,
                // and a property count of 12 that matches the AddProperty calls below. Here the
                // property lookup uses only the public flag and the field lookup only the
                // non-public flag, unlike the scalar properties. nullable false means a
                // Referenznummerarten entity must always carry a TechDaten value.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Referenznummerarten.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    typeof(Priletra.life.data.EntityClasses.Referenznummerarten).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12);

                // All following properties are added to the complex type and not to the entity
                // type itself.
                RuntimeComplexType techDaten = complexProperty.ComplexType;

                // The TechDatenType members use named private fields such as _archiviert rather
                // than auto-property backing fields. With PreferField, EF writes these fields
                // directly, so any logic in the property setters does not run while entities are
                // materialized.
                var archiviert = techDaten.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                // The explicit column name adds the TechDaten prefix, so Archiviert is stored in
                // TechDatenArchiviert. Every column of the complex type follows the same naming
                // rule.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The Datum members are nullable DateTime values with no sentinel given, so null
                // is the unset state and is stored as NULL.
                var archiviertDatum = techDaten.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The User columns are limited to a length of 4. ArchiviertUser, GeaendertUser and
                // GeloeschtUser are optional, while ErstelltUser is required.
                var archiviertUser = techDaten.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date. Its sentinel is default(DateTime),
                // year 1 with unspecified kind, so a value that is never set is written as that
                // date rather than being rejected or generated.
                var erstelltDatum = techDaten.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                // Stored in TechDatenErstelltDatum; no value generation is configured, so the
                // creation date has to be set on the object before saving.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required with maximum length 4, so a null value does not satisfy
                // the non-nullable mapping.
                var erstelltUser = techDaten.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDaten.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDaten.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false, mapped like Archiviert. It is
                // an ordinary column here, and no query filter is set up in this class.
                var geloescht = techDaten.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDaten.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDaten.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string of at most 50 characters, stored in
                // TechDatenV5DbName.
                var v5DbName = techDaten.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: ValueGenerated.Never);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no sentinel, so null is its unset state. Together
                // with V5DbName it is the last of the twelve counted members.
                var v5ID = techDaten.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the relational annotations of its owner. The function,
                // query and view entries are null, and schema and table match CreateAnnotations,
                // so these columns live in the same QBASE.Referenznummerarten row.
                techDaten.AddAnnotation("Relational:FunctionName", null);
                techDaten.AddAnnotation("Relational:Schema", "QBASE");
                techDaten.AddAnnotation("Relational:SqlQuery", null);
                // If this table name differed from the one in CreateAnnotations, the complex type
                // would no longer map to the owning entity's table.
                techDaten.AddAnnotation("Relational:TableName", "Referenznummerarten");
                techDaten.AddAnnotation("Relational:ViewName", null);
                techDaten.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property is already attached to declaringType. Create
                // ignores the return value and relies on that attachment.
                return complexProperty;
            }
        }
    }
}
