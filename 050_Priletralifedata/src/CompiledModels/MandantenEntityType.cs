/*
 * Describes to Entity Framework Core how the Mandanten entity class maps onto the SQL Server table
 * QBASE.Mandanten. Create registers the entity type on a RuntimeModel with ten scalar properties
 * and the Freistellungszeitraum complex property, whose Von and Bis values are stored in two
 * columns of the same table. CreateForeignKey1 links the entity's ID to the ID key of a principal
 * entity type as a one-to-one link with cascading delete, and CreateAnnotations sets the table,
 * schema and save options. Both later methods work on the RuntimeEntityType that Create returns,
 * so Create has to run first for this type.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks the class as infrastructure that EF Core reads while building
    /// the model, not as an API for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class MandantenEntityType
    {
        /// <summary>
        /// Builds the runtime entity type and fills it with its properties and its complex
        /// property. A null baseEntityType leaves the type without a base; a non-null one makes
        /// Mandanten derive from it in the model. The caller passes the returned object on to
        /// CreateForeignKey1 and CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // Snapshot change tracking means EF copies the original values when it starts tracking
            // an entity and later compares current values against that copy, so the entity class
            // does not have to raise change notifications itself.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Mandanten",
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                "Mandanten",
                0,
                11,
                1,
                73,
                0,
                0,
                1,
                0,
                0,
                0,
                0);

            // Each AddProperty binds a model property to the public property and to the
            // auto-property's backing field, both found by reflection under exact names, so
            // renaming a property on Mandanten also means changing both strings here. PreferField
            // makes EF read and write the field directly instead of going through the property
            // accessors, for example when it fills an entity from a query. maxLength 11 caps the
            // column length for this nullable string.
            var gültigkeitsart = runtimeEntityType.AddProperty(
                "FreistellungGültigkeitsart",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("FreistellungGültigkeitsart", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<FreistellungGültigkeitsart>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 11);
            // The None strategy keeps SQL Server from using an identity column or a sequence here,
            // which matches ValueGenerated.Never: the value saved is the one set on the entity.
            gültigkeitsart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // As a bool?, this column can hold null as a third state, separate from true and
            // false.
            var freistellungsbescheid = runtimeEntityType.AddProperty(
                "Freistellungsbescheid",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Freistellungsbescheid", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Freistellungsbescheid>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            freistellungsbescheid.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date, so a Mandanten row can be saved without a notice date.
            var freistellungsbescheidDatum = runtimeEntityType.AddProperty(
                "FreistellungsbescheidDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("FreistellungsbescheidDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<FreistellungsbescheidDatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            freistellungsbescheidDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 200 characters, the same limit Registergericht uses below.
            var geschäftszweck = runtimeEntityType.AddProperty(
                "Geschäftszweck",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Geschäftszweck", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Geschäftszweck>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            geschäftszweck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date; the Save behaviours before and after saving let updates overwrite a
            // stored value.
            var gründungsdatum = runtimeEntityType.AddProperty(
                "Gründungsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Gründungsdatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Gründungsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            gründungsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // IstBg is the first property that is not nullable, so every row needs a value. The
            // sentinel false is the CLR default that EF treats as unset, and because
            // ValueGenerated.Never stops any generated value from replacing it, false is written
            // as it stands.
            var istBg = runtimeEntityType.AddProperty(
                "IstBg",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("IstBg", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<IstBg>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            istBg.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Configured the same way as IstBg: a required bool with false as its sentinel and no
            // value generation.
            var istInterneBg = runtimeEntityType.AddProperty(
                "IstInterneBg",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("IstInterneBg", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<IstInterneBg>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                sentinel: false);
            istInterneBg.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so null means no number is stored; EF does not generate a value for
            // it.
            var seltaniaDbNr = runtimeEntityType.AddProperty(
                "SeltaniaDBNr",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("SeltaniaDBNr", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<SeltaniaDBNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            seltaniaDbNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Configured the same way as SeltaniaDBNr, as a nullable int the application supplies.
            var seltaniaKundenNr = runtimeEntityType.AddProperty(
                "SeltaniaKundenNr",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("SeltaniaKundenNr", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<SeltaniaKundenNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            seltaniaKundenNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text limited to 200 characters.
            var registergericht = runtimeEntityType.AddProperty(
                "Registergericht",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Registergericht", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Registergericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 200);
            registergericht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text with the shortest limit among these strings after
            // FreistellungGültigkeitsart: 50 characters.
            var registernummer = runtimeEntityType.AddProperty(
                "Registernummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Registernummer", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Registernummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: 50);
            registernummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex property is added after the scalar ones and puts its two values into the
            // same Mandanten row.
            FreistellungszeitraumComplexProperty.Create(runtimeEntityType);

            // The returned type still has no foreign key and no table annotations;
            // CreateForeignKey1 and CreateAnnotations add those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Declares Mandanten as the dependent side of a link whose foreign key is its own ID
        /// column. Create adds no ID property, so ID has to be reachable on both types before this
        /// runs, as does a key on the principal's ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key reuses the dependent's ID as the key column, and unique: true makes
            // the link one-to-one. required: true means each Mandanten row must point at an
            // existing principal row. requiredDependent: false lets a principal exist without a
            // Mandanten row. With Cascade, deleting the principal also deletes the matching
            // Mandanten row.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false);

            // Returned so the caller can go on configuring the link, for example by adding
            // navigations.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping of the entity type; it only adds annotations and needs the
        /// object that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, SQL query and view annotations here and below leave the type
            // mapped to its table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns of the type resolve inside the QBASE schema.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name matches the one that the complex type's annotations give further
            // down, so all columns end up in one table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Mandanten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read values back, and EF
            // uses a different statement form instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the mapping of the Freistellungszeitraum property, whose type is the ZeitraumType
        /// value class.
        /// </summary>
        public static class FreistellungszeitraumComplexProperty
        {
            /// <summary>
            /// Called only from Create, after the scalar properties are registered, and adds the
            /// complex property to the given entity type.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the name of the complex type in the model, made from the
                // entity property path and the value type. propertyCount 2 matches the two
                // properties, Bis and Von, added below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Freistellungszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Mandanten.Freistellungszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Freistellungszeitraum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Freistellungszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // Bis and Von belong to the complex type, not to the entity type, so they are
                // added through this object.
                var complexType = runtimeComplexProperty.ComplexType;

                // Unlike the entity properties, Bis is backed by the named private field bis of
                // ZeitraumType, and PreferField makes EF read and write that field directly.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Gives the value its own column in the Mandanten table, named with the
                // Freistellungszeitraum prefix so that it stays apart from the entity's other
                // columns.
                bis.AddAnnotation("Relational:ColumnName", "FreistellungszeitraumBis");
                // As with the entity columns, no database-side value generation.
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Mirrors Bis: a nullable DateTime read and written through the private field von.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(System.Nullable<System.DateTime>),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance)!,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
                // Together with the Bis column, one Mandanten row holds both ends of the period,
                // and either end may be null.
                von.AddAnnotation("Relational:ColumnName", "FreistellungszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping so that its columns resolve
                // to QBASE.Mandanten.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Mandanten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value; it is used only by callers that go on to
                // configure the complex property.
                return runtimeComplexProperty;
            }
        }
    }
}
