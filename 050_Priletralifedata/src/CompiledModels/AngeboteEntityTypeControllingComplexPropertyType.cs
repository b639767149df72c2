/*
 * Builds the runtime metadata for the Controlling value of Angebote, a complex type nested two
 * levels deep. Controlling has no scalar properties of its own. It holds two complex properties,
 * L1 and L2, which share the CLR type ControllingLevelType and each carry the same six nullable
 * scalars. Every scalar is bound by reflection to its public property and private field and gets
 * its own column name. Every complex type at every level is annotated with the table
 * QBASE.Angebote. Because all three levels are stored in the owning entity's row, the L1 and L2
 * prefixes in the column names are the only thing that keeps the twelve level columns apart.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    public partial class AngeboteEntityType
    {
        /// <summary>
        /// Holds no state of its own. Each Create method adds metadata to the object it is handed
        /// and returns what it added, so the nested factories only work once this outer one has
        /// built the Controlling complex type.
        /// </summary>
        public static class ControllingComplexProperty
        {
            /// <summary>
            /// Adds Controlling to the given Angebote entity type, builds both levels beneath it,
            /// sets the table mapping and returns the new complex property. It expects an entity
            /// type that has no Controlling property yet.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The string is the complex type's unique name: entity, property path, then the
                // CLR type after the hash. L1 and L2 extend this path, which is how two uses of
                // ControllingLevelType become two distinct complex types. The counts 0 and 2 match
                // what follows: no scalars and two nested levels. GetProperty and GetField return
                // null when a member is renamed, so these names must keep pace with Angebote. The
                // field is the backing field of the auto-implemented Controlling property.
                var controlling = declaringType.AddComplexProperty(
                    "Controlling",
                    typeof(ControllingType),
                    "Priletra.life.data.EntityClasses.Angebote.Controlling#ControllingType",
                    typeof(ControllingType),
                    propertyInfo: typeof(Angebote).GetProperty("Controlling", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Angebote).GetField("<Controlling>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 0,
                    complexPropertyCount: 2);

                // The levels are attached to this complex type, not to the entity type, so their
                // paths read Controlling.L1 and Controlling.L2.
                var complexType = controlling.ComplexType;
                // Each call adds one level together with its six column mappings. The return
                // values are not kept because the levels stay reachable through complexType.
                L1ComplexProperty.Create(complexType);
                L2ComplexProperty.Create(complexType);
                // Null function, SQL query, view and view schema leave the table as the only store
                // object, so Controlling is read and written only through QBASE.Angebote.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                // Schema and table repeat the owner's mapping because complex properties are
                // stored as columns of the owner's row, not in a table of their own.
                complexType.AddAnnotation("Relational:TableName", "Angebote");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // By this point both levels and all twelve column mappings are attached, so the
                // caller receives a complete property.
                return controlling;
            }

            /// <summary>
            /// Builds the first level. It differs from L2ComplexProperty only in the name L1, its
            /// unique name, the field _l1 and the ControllingL1 column prefix, so any change to
            /// ControllingLevelType must be made in both.
            /// </summary>
            public static class L1ComplexProperty
            {
                /// <summary>
                /// Takes the Controlling complex type rather than the entity type, and returns the
                /// L1 property once its six scalars and table annotations are in place.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // propertyCount 6 matches the six AddProperty calls below, so it must change
                    // when a scalar is added or removed. _l1 is looked up as a non-public instance
                    // field declared on ControllingType itself, not inherited.
                    var l1 = declaringType.AddComplexProperty(
                        "L1",
                        typeof(ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Angebote.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(ControllingLevelType),
                        propertyInfo: typeof(ControllingType).GetProperty("L1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingType).GetField("_l1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 6);

                    // The scalars go on the ControllingLevelType instance reached through
                    // Controlling.L1.
                    var complexType = l1.ComplexType;
                    // PreferField makes EF read and write _benutzer directly rather than through
                    // the Benutzer accessors, so any logic in those accessors is bypassed when
                    // rows are loaded or saved. The property is nullable, never generated, and
                    // sent on both insert and update. The other five scalars use the same settings
                    // and differ only in CLR type and column.
                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_benutzer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    // Without the L1 prefix this column would clash with L2's Benutzer, since both
                    // are columns of the same Angebote row.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    // None means SQL Server supplies no identity value here; the column always
                    // takes the value held on the object.
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // A DateTime? lets a missing date be stored as NULL; no sentinel is given
                    // because null already marks the unset state.
                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // No precision or range is set on this double?, so the mapping passes any
                    // value through and stores null as NULL.
                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusProzent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusProzent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // No maxLength is set, unlike the user fields in TechDaten, so this mapping
                    // imposes no length limit on StatusText.
                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusText", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // An int? that maps null to NULL; nothing here constrains which values are
                    // allowed.
                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusWert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusWert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Termin is the sixth and last scalar, which matches the count given when L1
                    // was created.
                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Termin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_termin", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Each level repeats its parent's table annotations. A level mapped to a
                    // different table or schema would no longer match the row its owner is stored
                    // in.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Angebote");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    // Returned so that Controlling's factory could keep a reference to it; at this
                    // point the level is already attached to declaringType.
                    return l1;
                }
            }

            /// <summary>
            /// Builds the second level with the same six scalars as L1, but under the name L2, the
            /// field _l2 and the ControllingL2 column prefix.
            /// </summary>
            public static class L2ComplexProperty
            {
                /// <summary>
                /// Must be given the same Controlling complex type that L1 was added to, so that
                /// both levels sit side by side under one parent.
                /// </summary>
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The unique name ends in L2#ControllingLevelType. Reusing L1's name here
                    // would make the two levels collide, even though their CLR type is the same.
                    var l2 = declaringType.AddComplexProperty(
                        "L2",
                        typeof(ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Angebote.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(ControllingLevelType),
                        propertyInfo: typeof(ControllingType).GetProperty("L2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingType).GetField("_l2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyCount: 6);

                    // Scalars added here belong only to the L2 level; L1 has its own copies.
                    var complexType = l2.ComplexType;
                    // Same field, access mode and save settings as L1's Benutzer; only the column
                    // name below differs.
                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_benutzer", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    // The ControllingL2 prefix separates this column from ControllingL1Benutzer in
                    // the shared row.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    // Each of L2's column names mirrors L1's with the level number swapped. For
                    // example, StatusDatum maps to ControllingL2StatusDatum here and to
                    // ControllingL1StatusDatum there.
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusProzent", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusProzent", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusText", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("StatusWert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_statusWert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(ControllingLevelType).GetProperty("Termin", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ControllingLevelType).GetField("_termin", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true,
                        valueGenerated: ValueGenerated.Never,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        afterSaveBehavior: PropertySaveBehavior.Save);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Same table-only mapping as the parent and as L1, keeping every level in
                    // QBASE.Angebote.
                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QBASE");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Angebote");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    // Returns L2 with its six properties and annotations already attached to the
                    // Controlling complex type.
                    return l2;
                }
            }
        }
    }
}
