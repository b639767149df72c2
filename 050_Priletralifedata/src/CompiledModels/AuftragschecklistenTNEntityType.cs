/*
 * Builds the EF Core runtime metadata for the AuftragschecklistenTN entity. That covers its three
 * int columns, two complex properties flattened into explicitly named columns, its primary key, an
 * index, and a required cascade relationship to Auftragschecklisten. Create must run first because
 * it registers the entity type on the RuntimeModel. CreateForeignKey1 runs after both entity types
 * exist, since it looks up properties and the principal key by name. CreateAnnotations then adds
 * the table mapping. The nested static classes each add one complex property; Create calls them so
 * that every value in Controlling.L1, Controlling.L2 and TechDaten becomes a column of the same
 * QBASE table. Property and field names are looked up by reflection, so renaming a member in the
 * entity or value classes must be mirrored in these strings.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders and no state, so each call acts only on the model objects passed
    /// in. The attribute marks it as EF Core infrastructure rather than application API.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftragschecklistenTNEntityType
    {
        /// <summary>
        /// Registers the entity type and returns it, so the caller can later pass it to
        /// CreateForeignKey1 and CreateAnnotations. With baseEntityType left null, the type has no
        /// base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts describe what this method and CreateForeignKey1 add. There are 3
            // properties (Id, AuftragschecklistenId, TeilnahmeverlaufId) and 2 complex properties
            // (Controlling, TechDaten). The single key is on Id, the single index on
            // AuftragschecklistenId, and the foreign key comes with its dependent-side navigation.
            // They presize the type's collections, so adding a member means raising the matching
            // count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftragschecklistenTN",
                typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN),
                baseEntityType,
                propertyCount: 3,
                complexPropertyCount: 2,
                navigationCount: 1,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // With OnAdd and sentinel 0, a new entity whose Id is still 0 counts as having no key
            // yet: the insert omits the column and the database value is copied back. A new entity
            // with Id 7 keeps 7. PropertySaveBehavior.Throw makes SaveChanges fail if Id is
            // modified on an already saved entity. The backing field lets EF Core set Id without
            // calling the setter.
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("Id", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes the values come from SQL Server's IDENTITY counter rather than
            // from EF Core.
            Id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // This is the foreign key column for the relationship built in CreateForeignKey1.
            // Never means its value comes from the entity itself or from relationship fixup when a
            // navigation is assigned; 0 is the unset value.
            var AuftragschecklistenId = runtimeEntityType.AddProperty(
                "AuftragschecklistenId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("AuftragschecklistenId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<AuftragschecklistenId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int as an identity column. Every
            // later scalar property carries the same annotation.
            AuftragschecklistenId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int for which this class sets up no key, index or relationship, so the
            // model itself places no restriction on its value.
            var TeilnahmeverlaufId = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufId",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("TeilnahmeverlaufId", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<TeilnahmeverlaufId>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            TeilnahmeverlaufId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds Controlling and its nested L1 and L2 columns. The returned property is not
            // needed here because it is already registered on runtimeEntityType.
            ControllingComplexProperty.Create(runtimeEntityType);

            // Adds the twelve TechDaten columns in the same way.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key can only be built from properties already added, which is why it comes after
            // them; Id alone identifies a row.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            // AddKey only registers the key; SetPrimaryKey makes it the key that change tracking
            // uses to tell instances apart.
            runtimeEntityType.SetPrimaryKey(key);

            // Index on the foreign key column, so that looking up all rows of one
            // Auftragschecklisten, or cascading its delete, does not need a full scan of the
            // table.
            var index = runtimeEntityType.AddIndex(
                new[] { AuftragschecklistenId });

            // At this point the type has its own members only; the relationship and table mapping
            // are added later by CreateForeignKey1 and CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links this dependent type to its principal and adds navigations on both sides. The
        /// principal's Create must have run first, because this finds AuftragschecklistenId on
        /// declaringEntityType and the key over Id on principalEntityType by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade means deleting an Auftragschecklisten also deletes its AuftragschecklistenTN
            // rows. Required means a dependent whose link is severed in the context is deleted
            // rather than left orphaned. With unique set to false, one principal owns many rows;
            // for example, checklist 3 owns every row whose AuftragschecklistenId is 3.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragschecklistenId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Reference navigation on the dependent, written through its auto-property backing
            // field.
            var Auftragschecklisten = declaringEntityType.AddNavigation("Auftragschecklisten",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftragschecklisten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("Auftragschecklisten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<Auftragschecklisten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // Collection navigation on the principal, typed as List, into which EF Core adds the
            // loaded dependents. The property and field are looked up on Auftragschecklisten, not
            // on this entity.
            var AuftragschecklistenTN = principalEntityType.AddNavigation("AuftragschecklistenTN",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.AuftragschecklistenTN>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftragschecklisten).GetProperty("AuftragschecklistenTN", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftragschecklisten).GetField("<AuftragschecklistenTN>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping: the table AuftragschecklistenTN in schema QBASE. The null
        /// function, SQL query and view entries mean the type is mapped to that table alone.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftragschecklistenTN");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider cannot use OUTPUT on this
            // table when saving. It has to read database-generated values such as Id back in
            // another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Builds the Controlling complex property. It holds no columns of its own, only two nested
        /// complex properties that share the CLR type ControllingLevelType.
        /// </summary>
        public static class ControllingComplexProperty
        {
            /// <summary>
            /// Adds Controlling to the entity, then L1 and L2, then the table mapping of the
            /// complex type, and returns the new complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 0 and complexPropertyCount 2 match the body, which adds only L1
                // and L2. The string is the complex type's name in the model, built from entity,
                // property path and CLR type. That keeps L1 and L2 distinct despite their shared
                // CLR type.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Controlling",
                    typeof(Priletra.life.data.ValueTypeClasses.ControllingType),
                    "Priletra.life.data.EntityClasses.AuftragschecklistenTN.Controlling#ControllingType",
                    typeof(Priletra.life.data.ValueTypeClasses.ControllingType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("Controlling", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<Controlling>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 0,
                    complexPropertyCount: 2);
                // The nested properties are added to this ComplexType, which becomes their
                // declaring type.
                var complexType = runtimeComplexProperty.ComplexType;
                L1ComplexProperty.Create(complexType);
                L2ComplexProperty.Create(complexType);
                // The complex type repeats the entity's table and schema, so its columns are
                // stored in the AuftragschecklistenTN rows rather than in a table of their own.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftragschecklistenTN");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
            /// <summary>
            /// Builds Controlling.L1, whose six nullable columns all begin with ControllingL1.
            /// </summary>
            public static class L1ComplexProperty
            {
                /// <summary>
                /// declaringType is Controlling's complex type, so it has to come from
                /// ControllingComplexProperty.Create.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // _l1 is a named field, not an auto-property backing field, so EF Core reads
                    // and writes L1 through that field on ControllingType. propertyCount 6 equals
                    // the six AddProperty calls below.
                    var runtimeComplexProperty = declaringType.AddComplexProperty(
                        "L1",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.AuftragschecklistenTN.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L1", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l1", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        propertyCount: 6,
                        complexPropertyCount: 0);
                    var complexType = runtimeComplexProperty.ComplexType;

                    // Each L1 member is nullable with a null sentinel, so a level with no data is
                    // stored as six NULL columns. Benutzer sets no maxLength, so its string column
                    // size is left to the provider default.
                    var Benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    // The explicit name keeps L1.Benutzer and L2.Benutzer (the same member on the
                    // same CLR type) in separate columns: ControllingL1Benutzer here,
                    // ControllingL2Benutzer in L2.
                    Benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    Benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    StatusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // A nullable double, so fractional values such as 62.5 keep their decimals.
                    var StatusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    StatusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    StatusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // An int?, so only whole numbers fit; null leaves ControllingL1StatusWert as
                    // NULL.
                    var StatusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    StatusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var Termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    Termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    Termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    // The nested level carries the same table and schema entries as Controlling,
                    // which keeps its columns in the entity's own row.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "AuftragschecklistenTN");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexProperty;
                }
            }
            /// <summary>
            /// Mirrors L1ComplexProperty member by member. Only the name L2, the field _l2, the
            /// type name and the ControllingL2 prefix differ, so a change to ControllingLevelType
            /// has to be made in both classes.
            /// </summary>
            public static class L2ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // Same CLR type as L1, but AddComplexProperty creates a separate
                    // RuntimeComplexType, so the two levels have their own metadata.
                    var runtimeComplexProperty = declaringType.AddComplexProperty(
                        "L2",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.AuftragschecklistenTN.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L2", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l2", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        propertyCount: 6,
                        complexPropertyCount: 0);
                    var complexType = runtimeComplexProperty.ComplexType;

                    var Benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    Benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    Benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    StatusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    StatusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    StatusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var StatusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    StatusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    StatusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var Termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                        nullable: true,
                        sentinel: null);
                    Termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    Termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "AuftragschecklistenTN");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexProperty;
                }
            }
        }
        /// <summary>
        /// Builds TechDaten: the Archiviert, Erstellt, Geaendert and Geloescht groups of flag, date
        /// and user columns, plus V5DbName and V5ID, all prefixed TechDaten.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Unlike Controlling, this adds scalar columns directly and nests nothing.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. TechDaten itself is
                // reached through the entity's auto-property backing field, while its members use
                // named fields.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftragschecklistenTN.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.AuftragschecklistenTN).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 12,
                    complexPropertyCount: 0);
                var complexType = runtimeComplexProperty.ComplexType;

                // A non-nullable bool, so the column is required. Sentinel false is the CLR
                // default; with no value generation configured, an unset flag is saved as false.
                var Archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: false);
                Archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                Archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var ArchiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    sentinel: null);
                ArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                ArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // With maxLength 4 the model sizes the column to four characters, so a longer user
                // value does not fit. ArchiviertUser, GeaendertUser and GeloeschtUser are
                // nullable.
                var ArchiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                ArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                ArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A required DateTime whose sentinel is default(DateTime), the value of a new
                // instance until code sets it. No generation is configured, so an unset value is
                // saved as given rather than replaced.
                var ErstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                ErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                ErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has maxLength 4 but no nullable flag, so unlike the other three
                // user columns the model does not allow null here.
                var ErstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    maxLength: 4,
                    sentinel: null);
                ErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                ErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    sentinel: null);
                GeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                GeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                GeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                GeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool beside its nullable date and user columns, the same
                // layout as the Archiviert group.
                var Geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    sentinel: false);
                Geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                Geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    sentinel: null);
                GeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                GeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4,
                    sentinel: null);
                GeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                GeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, the only TechDaten string with a limit
                // above four.
                var V5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 50,
                    sentinel: null);
                V5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                V5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The model defines no key or unique index here, so it does not forbid duplicate
                // values or nulls.
                var V5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    nullable: true,
                    sentinel: null);
                V5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                V5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // As with Controlling, the complex type maps into the entity's table, so all
                // twelve TechDaten columns sit beside Id in each row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "AuftragschecklistenTN");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The outer Create ignores this return value and relies on the registration made
                // by AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
    }
}
