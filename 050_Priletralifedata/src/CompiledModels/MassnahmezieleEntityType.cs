/*
 * Builds the Entity Framework Core runtime metadata for the Massnahmeziele entity on a
 * RuntimeModel. Create registers the entity type, adds its six scalar properties, and calls
 * TechDatenComplexProperty.Create to add twelve more columns that live in the same table; it then
 * makes TeilnahmeverlaufID the primary key. CreateForeignKey1 reuses that same key column as a
 * unique, required foreign key to a principal entity's ID, which gives a one-to-one link with a
 * navigation on each side. Because it looks properties and keys up by name, Create must already
 * have run on both entity types. CreateAnnotations maps the type to its table. The class holds no
 * fields; all state goes into the model objects passed in.
 */
using System;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class with EF Core's internal-API attribute. It exists to fill in model metadata,
    /// not to be used as a general application type.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class MassnahmezieleEntityType
    {
        /// <summary>
        /// Registers the entity type on the given model and returns it, with properties, the
        /// TechDaten complex property and the primary key in place. Navigations and the foreign key
        /// are not added here; CreateForeignKey1 adds them later and needs the returned type. With
        /// the default null baseEntityType the entity has no base type, which matches the null
        /// discriminator below.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The counts size the entity's member storage and should stay in step with what is
            // added. Six scalar properties follow: TeilnahmeverlaufID, Eigenschaften,
            // Foerderbedarf, HSAvorgesehen, KomplexerFoerderbedarf and Ziel. The one complex
            // property is TechDaten. The one navigation is Teilnahmeverlauf, added by
            // CreateForeignKey1. The reverse navigation is counted on the principal, not here.
            // Adding or removing a member means changing the matching count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Massnahmeziele",
                typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                discriminatorProperty: null,
                discriminatorValue: null,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 1,
                foreignKeyCount: 1,
                keyCount: 1);

            // The primary key, and later also the foreign key. It is non-nullable and never
            // generated, so the value must be supplied, typically taken from the related
            // Teilnahmeverlauf's ID when the navigation is set. A value of 0 is the sentinel EF
            // Core treats as unset. After a save, a changed value throws instead of being written,
            // so a row can't be moved to another Teilnahmeverlauf by editing the key. PreferField
            // means EF Core reads and writes the compiler-named auto-property backing field, and
            // the property and field are found by string name. Renaming the property therefore
            // breaks these lookups without a compile error.
            var tEILNAHMEVERLAUFID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int key as an IDENTITY column. An
            // identity value would clash with the rule that the key equals the principal's ID.
            tEILNAHMEVERLAUFID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string with no maxLength, so its column width is the provider's default
            // for unbounded strings. The same pattern, without a length, repeats for
            // Foerderbedarf.
            var eIGENSCHAFTEN = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            eIGENSCHAFTEN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var fOERDERBEDARF = runtimeEntityType.AddProperty(
                "Foerderbedarf",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("Foerderbedarf", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<Foerderbedarf>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            fOERDERBEDARF.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable bool, so the column holds three states: true, false, or null when nothing
            // was recorded. KomplexerFoerderbedarf below follows the same rule.
            var hSAVORGESEHEN = runtimeEntityType.AddProperty(
                "HSAvorgesehen",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("HSAvorgesehen", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<HSAvorgesehen>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            hSAVORGESEHEN.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var kOMPLEXEROFOERDERBEDARF = runtimeEntityType.AddProperty(
                "KomplexerFoerderbedarf",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("KomplexerFoerderbedarf", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<KomplexerFoerderbedarf>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            kOMPLEXEROFOERDERBEDARF.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only entity column with a length limit. With maxLength 255, a 256-character
            // value does not fit the column, and the database rejects it at save time; nothing
            // here trims it.
            var ziel = runtimeEntityType.AddProperty(
                "Ziel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("Ziel", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<Ziel>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 255,
                concurrencyToken: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Like the annotations above, this sets no value generation. All scalar properties of
            // this entity are written exactly as the application sets them.
            ziel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds TechDaten's twelve properties as columns of this same table. This is done
            // before the key so that all of the entity's columns exist by the time the model is
            // used. The returned complex property is not needed here, so it is discarded.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has a single column. The same property object is reused in CreateForeignKey1
            // through FindProperty, which is why the entity needs no separate foreign key column.
            var key = runtimeEntityType.AddKey(
                new[] { tEILNAHMEVERLAUFID });
            // Promotes the key to primary key. Without this, the entity would have a key but no
            // primary key for tracking and for SQL generation.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links Massnahmeziele (the dependent) to the principal type through its ID property and
        /// adds a navigation on both sides. It returns the new foreign key. The null-forgiving
        /// operators assume that Create has already added TeilnahmeverlaufID here, and that the
        /// principal has an ID property that is the sole column of one of its keys. Calling this
        /// method before both types are built breaks that assumption.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The foreign key column is the primary key column, and unique is true, so each
            // Teilnahmeverlauf has at most one Massnahmeziele row. For example, principal ID 7
            // matches only the row whose TeilnahmeverlaufID is 7. Required means every
            // Massnahmeziele row must point to an existing principal. requiredDependent false lets
            // a Teilnahmeverlauf exist without one. Cascade deletes the Massnahmeziele row when
            // its Teilnahmeverlauf is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false);

            // The dependent-side navigation from Massnahmeziele to its Teilnahmeverlauf.
            // onDependent true places it on the declaring type, and it is the one navigation
            // counted in Create. Its backing field is the auto-property field, found by string
            // name.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // The principal-side navigation on Teilnahmeverlauf. Because the foreign key is
            // unique, its target type is the single Massnahmeziele, not a collection. It shares
            // the foreign key object with the navigation above, so EF Core can fix up both sides
            // when either one is set.
            var massnahmeziele = principalEntityType.AddNavigation("Massnahmeziele",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Massnahmeziele", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Massnahmeziele>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);

            // Returned so the caller holds the foreign key object. Both navigations are already
            // attached to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table Massnahmeziele in schema ZALLELIO. The null function, query and
        /// view entries mean it is read from and written to the plain table only.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Massnahmeziele");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the SQL Server OUTPUT clause in the statements EF Core sends when saving
            // this table. The provider then uses a different way to read back values after INSERT
            // and UPDATE.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the builder for the TechDaten complex property, so its column mappings sit apart
        /// from the entity's own properties. It holds no state.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to the given entity type, fills its complex type with twelve
            /// properties, and gives each property a fixed column name with the TechDaten prefix.
            /// It repeats the table mapping so those columns land in the entity's table. It returns
            /// the complex property, not the inner complex type.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The complex type's name combines the entity, the property and the CLR type. This
                // ties the metadata to this entity's TechDaten property, so other uses of
                // TechDatenType get their own metadata. propertyCount 12 matches the properties
                // added below, from Archiviert through V5ID, and must change with them.
                var tECHDATENType = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Massnahmeziele.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetProperty("TechDaten", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Massnahmeziele).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // Inner properties are added to this ComplexType, not to the entity. Adding them
                // to declaringType instead would turn them into ordinary entity properties with
                // different ownership.
                var runtimeComplexType = tECHDATENType.ComplexType;

                // A non-nullable bool with sentinel false. Unlike the entity's auto-properties,
                // each TechDatenType property is backed by a named private field such as
                // _archiviert. PreferField makes EF Core use that field directly, bypassing any
                // logic in the property setter. Renaming a field breaks its string lookup.
                var aRCHIVIERT = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                // Fixes the exact column name as the prefix TechDaten plus the property name:
                // Archiviert maps to TechDatenArchiviert. Each of the twelve properties follows
                // this rule, and the name must match the real table column.
                aRCHIVIERT.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                aRCHIVIERT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable DateTime, so the column can stay null. The same holds for
                // GeaendertDatum and GeloeschtDatum.
                var aRCHIVIERTDATUM = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                aRCHIVIERTDATUM.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                aRCHIVIERTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable string limited to 4 characters. A 5-character value does not fit the
                // column. GeaendertUser and GeloeschtUser use the same limit.
                var aRCHIVIERTUSER = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                aRCHIVIERTUSER.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                aRCHIVIERTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable, and never generated. Its sentinel, DateTime(1, 1, 1, …), equals
                // default(DateTime), so a field that was never assigned holds exactly the
                // sentinel. Nothing in this metadata fills the value in, so whatever the field
                // holds is what gets written.
                var eRSTELLTDATUM = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                eRSTELLTDATUM.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                eRSTELLTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The only non-nullable string in TechDaten, still limited to 4 characters. A null
                // value breaks the not-null rule, and a 5-character value breaks the length rule.
                var eRSTELLTUSER = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    maxLength: 4,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                eRSTELLTUSER.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                eRSTELLTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable like ArchiviertDatum. It has no sentinel, since null already marks the
                // value as unset.
                var gEAENDERTDATUM = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                gEAENDERTDATUM.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                gEAENDERTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same shape as ArchiviertUser: nullable, at most 4 characters.
                var gEAENDERTUSER = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                gEAENDERTUSER.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                gEAENDERTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A non-nullable bool with sentinel false. This metadata only maps it as a column;
                // nothing here excludes rows where it is true from queries.
                var gELOESCHT = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    sentinel: false);
                gELOESCHT.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                gELOESCHT.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, mapped to TechDatenGeloeschtDatum.
                var gELOESCHTDATUM = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                gELOESCHTDATUM.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                gELOESCHTDATUM.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, at most 4 characters, like the other user columns except ErstelltUser.
                var gELOESCHTUSER = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                gELOESCHTUSER.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                gELOESCHTUSER.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable string with the widest limit in TechDaten, 50 characters. A
                // 51-character value does not fit.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable int. Like every property here, its value generation is Never, so null
                // is stored whenever the field holds null.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.DeclaredOnly | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    concurrencyToken: false,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // These repeat the entity's schema and table for the complex type. That places the
                // TechDaten columns in ZALLELIO.Massnahmeziele next to the entity's own columns. If
                // the entity is remapped in CreateAnnotations, these must change as well, or the
                // model describes two different tables.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Massnahmeziele");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property that owns runtimeComplexType. The caller in the
                // outer Create ignores it, since the property is already attached to the entity
                // type.
                return tECHDATENType;
            }
        }
    }
}
