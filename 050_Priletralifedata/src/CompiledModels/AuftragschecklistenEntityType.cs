/*
 * Builds the EF Core runtime metadata for the Auftragschecklisten entity. It covers seven scalar
 * properties, a primary key on Id, a non-unique index and a required foreign key to Auftraege,
 * plus two complex properties whose members are flattened into columns of the same
 * QBASE.Auftragschecklisten table. Create registers the entity type and its members on a
 * RuntimeModel. CreateForeignKey1 links it to the principal entity type and adds a navigation on
 * each side, and CreateAnnotations attaches the table mapping. The nested static classes each
 * build one complex property, and Controlling in turn nests L1 and L2, which share the
 * ControllingLevelType CLR type but map to differently prefixed columns. CreateForeignKey1 finds
 * AuftraegeId and the principal's ID by name, so Create must have run for both entity types before
 * it is called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Stateless holder of static factories: every method works only on the model or entity types
    /// passed in. The EntityFrameworkInternal attribute marks it as EF Core internal API surface,
    /// which EF's analyzer reports when such API is referenced from ordinary application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class AuftragschecklistenEntityType
    {
        /// <summary>
        /// Adds the entity type to model and fills it in a fixed order: scalar properties, then the
        /// two complex properties, then the primary key and the index. The key and index calls take
        /// the property objects returned by the earlier AddProperty calls, so they must stay after
        /// the properties they reference. The returned entity type is what the caller hands to
        /// CreateForeignKey1 and CreateAnnotations. baseEntityType is passed straight through, and
        /// null means the entity has no base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string is the full CLR type name and identifies this entity type inside the
            // model. The count arguments tell the runtime type how many members of each kind to
            // expect from the calls below and from CreateForeignKey1.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Auftragschecklisten",
                typeof(Auftragschecklisten),
                baseEntityType,
                propertyCount: 7,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // OnAdd means the key is produced when the row is inserted. With sentinel 0, a new
            // entity whose Id is still 0 counts as unset and the value is left to the database,
            // while a non-zero Id is included in the INSERT as given. afterSaveBehavior Throw
            // makes SaveChanges throw if Id is changed on an already saved entity instead of
            // issuing an update. The property and its auto-property backing field are both
            // supplied, so EF can access the value through the field.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(int),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("Id", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<Id>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks Id as a SQL Server IDENTITY column, so the provider reads the generated value
            // back after the insert and writes it into the entity. Id is the only property in this
            // file with this strategy; every other column is annotated with None.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftraegeId is never generated. It becomes the dependent side of the foreign key in
            // CreateForeignKey1 and the column of the index below. Its value is either set by the
            // application or copied by EF's fixup from the principal's ID when the Auftrag
            // navigation is assigned.
            var auftraegeId = runtimeEntityType.AddProperty(
                "AuftraegeId",
                typeof(int),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("AuftraegeId", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<AuftraegeId>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // The None strategy keeps the SQL Server provider from applying identity or any other
            // store generation to this column.
            auftraegeId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Passing nullable: true lets Bemerkungen hold null. No maxLength is given, so the
            // model sets no length limit for this string.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("Bemerkungen", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<Bemerkungen>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No nullable argument is passed, so Bezeichnung is non-nullable in the model, unlike
            // Bemerkungen just above.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("Bezeichnung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<Bezeichnung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // For each non-nullable property the sentinel is the CLR default (0 for int, false for
            // bool), which is the value EF treats as "not set". For properties that are never
            // generated, it has no effect on what is written.
            var checklistenArt = runtimeEntityType.AddProperty(
                "ChecklistenArt",
                typeof(int),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("ChecklistenArt", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<ChecklistenArt>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            checklistenArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // JederTn is a non-nullable bool, so every row carries true or false and never null.
            var jederTn = runtimeEntityType.AddProperty(
                "JederTn",
                typeof(bool),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("JederTn", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<JederTn>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);
            jederTn.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime, so leaving ZuErledigenBisDatum unset stores NULL rather than a
            // default date.
            var zuErledigenBisDatum = runtimeEntityType.AddProperty(
                "ZuErledigenBisDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("ZuErledigenBisDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<ZuErledigenBisDatum>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                nullable: true);
            zuErledigenBisDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Complex properties have no key of their own. Their members are stored as extra
            // columns of this entity's row, named by the ColumnName annotations in the nested
            // builder classes.
            ControllingComplexProperty.Create(runtimeEntityType);

            // TechDaten is added after Controlling. Neither builder reads anything the other
            // creates, so their order does not affect the result.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // AddKey only registers a key over Id. SetPrimaryKey is what makes it the key EF uses
            // for identity resolution and change tracking of Auftragschecklisten instances.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // The index over AuftraegeId is created without a unique flag, so several checklists
            // may share one AuftraegeId. That matches the one-to-many relationship that
            // CreateForeignKey1 declares on this same column.
            var index = runtimeEntityType.AddIndex(
                new[] { auftraegeId });

            // The table, schema and SQL Server options are not set here; CreateAnnotations adds
            // them separately.
            return runtimeEntityType;
        }

        /// <summary>
        /// Declares the required one-to-many link from this entity's AuftraegeId to the principal's
        /// key on its ID property, and adds a navigation on each end. Both lookups are by exact
        /// name: FindProperty needs AuftraegeId to have been added by Create, and FindKey needs a
        /// key on exactly the principal's ID property. If either is missing, the foreign key has
        /// nothing to attach to. Note the spelling: the principal's key property is "ID", while
        /// this entity's own key is "Id".
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // DeleteBehavior.Cascade makes EF delete tracked checklists when their Auftrag is
            // deleted. Because required is true, a checklist cannot exist without an Auftrag, so
            // removing it from the principal's collection also marks it for deletion rather than
            // setting AuftraegeId to null.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftraegeId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side (onDependent: true), typed Auftraege.
            // When a checklist's Auftrag is set, EF's fixup copies the principal's ID into
            // AuftraegeId on save.
            var parent = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(Auftragschecklisten).GetProperty("Auftrag", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftragschecklisten).GetField("<Auftrag>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));

            // Collection navigation on the principal side, declared as List<Auftragschecklisten>.
            // EF adds and removes entries here during fixup. The property and backing-field
            // lookups use typeof(Auftraege), so these names must exist on that type exactly as
            // written.
            var collection = principalEntityType.AddNavigation("Checklisten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Auftragschecklisten>),
                propertyInfo: typeof(Auftraege).GetProperty("Checklisten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(Auftraege).GetField("<Checklisten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));

            // Returns the foreign key. Both navigations stay reachable through it and through the
            // two entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity type to the table Auftragschecklisten in schema QBASE. The null
        /// FunctionName, SqlQuery, ViewName and ViewSchema entries record that no function, raw SQL
        /// or view mapping applies, so both queries and saves target the table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The same schema and table name are repeated on every complex type further down, so
            // this file contains five places that name the table. A rename has to be made in all
            // of them.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Auftragschecklisten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not put an OUTPUT clause
            // into the statements it issues when saving this table. It reads generated values such
            // as the identity Id back another way. This form also works on tables that have
            // triggers, where SQL Server rejects a plain OUTPUT clause.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Controlling complex property. Its type has no scalar columns of its own, only
        /// two nested ControllingLevelType members, L1 and L2. Create adds the property, delegates
        /// to the two nested builders, and then repeats the table annotations.
        /// </summary>
        public static class ControllingComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name in the model, built from the
                // entity name, the property path and, after each '#', the CLR type. L1 and L2
                // below extend this path, which keeps their two ControllingLevelType complex types
                // distinct even though the CLR type is the same. complexPropertyCount 2 matches
                // those two nested builders.
                var complexProperty = declaringType.AddComplexProperty(
                    "Controlling",
                    typeof(ControllingType),
                    "Priletra.life.data.EntityClasses.Auftragschecklisten.Controlling#ControllingType",
                    typeof(ControllingType),
                    propertyInfo: typeof(Auftragschecklisten).GetProperty("Controlling", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Auftragschecklisten).GetField("<Controlling>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    complexPropertyCount: 2);
                // The nested builders receive the complex type, not the complex property, because
                // members are declared on the type.
                var complexType = complexProperty.ComplexType;

                // L1 and L2 each build their members independently, so swapping these two calls
                // would produce the same members.
                L1ComplexProperty.Create(complexType);

                L2ComplexProperty.Create(complexType);

                // Repeats the entity's table and schema annotations so this complex type resolves
                // to the owning entity's table rather than to a separate one.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Auftragschecklisten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }

            /// <summary>
            /// Builds Controlling.L1: a ControllingLevelType with six nullable members, each mapped
            /// to a column prefixed ControllingL1. The CLR type is shared with L2, so only the
            /// column names set here keep the two sets of values apart within one row.
            /// </summary>
            public static class L1ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // Here the backing field is the explicitly declared _l1 on ControllingType,
                    // not an auto-property field, so EF reads and writes the L1 value through that
                    // field. propertyCount 6 matches the six AddProperty calls below.
                    var complexProperty = declaringType.AddComplexProperty(
                        "L1",
                        typeof(ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Auftragschecklisten.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(ControllingLevelType),
                        propertyInfo: typeof(ControllingType).GetProperty("L1", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingType).GetField("_l1", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyCount: 6);
                    var complexType = complexProperty.ComplexType;

                    // Benutzer is a nullable string without maxLength, unlike the four-character
                    // user columns in TechDaten.
                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    // The explicit column name flattens the path Controlling.L1.Benutzer into a
                    // single column name. L2 maps the same member under the ControllingL2 prefix,
                    // so these prefixes are what stop the two levels from landing in one column.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Every member of a ControllingLevelType is nullable, so a row can leave all
                    // six L1 columns NULL.
                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // A nullable double with no precision given maps to SQL Server float by
                    // default, so StatusProzent is stored as a floating-point value and not as a
                    // fixed decimal.
                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // StatusWert is a nullable int, separate from the text and percentage members
                    // above.
                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Termin is the last of the six members, which brings the count to the
                    // propertyCount declared on the complex property.
                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Table annotations for L1, identical to those of Controlling and of the
                    // entity, so the L1 columns belong to QBASE.Auftragschecklisten.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Auftragschecklisten");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return complexProperty;
                }
            }

            /// <summary>
            /// Builds Controlling.L2. It differs from L1ComplexProperty only in the _l2 backing
            /// field, the complex type name ending in L2#ControllingLevelType, and the
            /// ControllingL2 column prefix.
            /// </summary>
            public static class L2ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The name path here ends in L2, distinguishing this complex type in the model
                    // from the L1 one, which has the same CLR type.
                    var complexProperty = declaringType.AddComplexProperty(
                        "L2",
                        typeof(ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Auftragschecklisten.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(ControllingLevelType),
                        propertyInfo: typeof(ControllingType).GetProperty("L2", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingType).GetField("_l2", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyCount: 6);
                    var complexType = complexProperty.ComplexType;

                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    // This prefix has to stay different from L1's. If two members of the same
                    // entity mapped to one column name in one table, they would share a column.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(ControllingLevelType).GetField("_termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        nullable: true);
                    // The sixth L2 member, matching propertyCount 6 as in L1.
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Same table annotations as every other block here, so the L2 columns also
                    // belong to QBASE.Auftragschecklisten.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Auftragschecklisten");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    return complexProperty;
                }
            }
        }

        /// <summary>
        /// Builds TechDaten, a flat complex type of twelve members mapped to TechDaten-prefixed
        /// columns. The Archiviert and Geloescht groups each have a non-nullable bool, a nullable
        /// date and a nullable user string. The Erstellt group has a non-nullable date and a
        /// non-nullable user string, and the Geaendert group has a nullable date and a nullable
        /// user string. Two V5 members follow at the end.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls in this method. TechDaten
                // is reached through the auto-property backing field on Auftragschecklisten, while
                // its members use explicit underscore fields on TechDatenType.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Auftragschecklisten.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Auftragschecklisten).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(Auftragschecklisten).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyCount: 12);
                var complexType = complexProperty.ComplexType;

                // A non-nullable bool with sentinel false, so every row stores an explicit
                // Archiviert flag.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits ArchiviertUser to four characters in the model. The SQL
                // Server provider maps such a string to nvarchar(4), so a five-character value
                // does not fit that column type.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is DateTime.MinValue,
                // the CLR default. An entity saved without setting it stores that minimum value
                // rather than NULL.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // No nullable argument is given, so ErstelltUser is non-nullable in the model,
                // unlike the other three user strings. It still shares their four-character limit.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable, so a row can carry no change date, unlike
                // ErstelltDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a non-nullable bool with sentinel false, built the same way as
                // Archiviert.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Another nullable four-character user string, matching ArchiviertUser and
                // GeaendertUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is the only string in this file with a 50-character limit, so it maps
                // to nvarchar(50) instead of nvarchar(4).
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int, so rows that have no value in it store NULL.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Table annotations for TechDaten, the last of the five places in this file that
                // name QBASE.Auftragschecklisten.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Auftragschecklisten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }
    }
}
