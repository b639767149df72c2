/*
 * Registers the Massnahmeplanung entity with an Entity Framework Core RuntimeModel. It covers
 * eight scalar properties, two complex properties (AbsoluterZeitraum and TechDaten), a primary key
 * on ID, two indexes, two foreign keys with their navigations, and the table mapping annotations.
 * Create must run first, because CreateForeignKey1 and CreateForeignKey2 look up AuftragID and
 * KompetenzID on the returned type by name. They also call FindKey on a principal type (Auftraege
 * or Kompetenzen), which therefore needs an ID key already. The only shared state is the model and
 * the RuntimeEntityType objects passed between these static methods; each property is bound by
 * reflection to its public getter and its backing field.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders, so it is never instantiated. EntityFrameworkInternal marks it as
    /// EF Core internal surface rather than an API for application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class MassnahmeplanungEntityType
    {
        /// <summary>
        /// Adds the entity type under its full CLR name and fills in its scalar columns, complex
        /// properties, key and indexes, then returns it for the foreign-key methods. The counts
        /// passed to AddEntityType line up with the Add calls in this file: 8 AddProperty calls, 2
        /// complex properties, 2 navigations declared on this type (Auftrag and Kompetenz), 2
        /// foreign keys, 2 unnamed indexes and 1 key. A null baseEntityType registers the type with
        /// no base entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Massnahmeplanung",
                typeof(Priletra.life.data.EntityClasses.Massnahmeplanung),
                baseEntityType,
                propertyCount: 8,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is an int whose value is generated on add, with sentinel 0. A new instance whose
            // ID still equals 0 counts as having no key yet, so the database supplies one on
            // insert; for example, ID 0 before SaveChanges becomes the identity value read back
            // afterwards. PropertySaveBehavior.Throw makes EF raise an exception if a tracked,
            // already-saved entity's ID is changed and saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn tells the SQL Server provider that the database produces ID through
            // an IDENTITY column, which is why ValueGenerated.OnAdd is set above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is a non-nullable int that the application must set; it is never
            // generated. CreateForeignKey1 turns it into the required link to Auftraege, so a
            // Massnahmeplanung row cannot exist without an Auftrag. Sentinel 0 is the value EF
            // treats as "not set" for this int.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("AuftragID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<AuftragID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);

            // Strategy None states explicitly that SQL Server generates nothing for this column.
            // Every non-key column below carries the same annotation.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen is a nullable string with no maxLength, so the model records no length
            // limit for it.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Bemerkungen", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Bemerkungen>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is configured like Bemerkungen: a nullable string with no recorded
            // maximum length.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Eigenschaften", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Eigenschaften>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Inhalt is nullable and the model records a maximum of 500 characters. Raising or
            // lowering this limit changes the model's view of the column, so it has to stay in
            // step with the database column.
            var inhalt = runtimeEntityType.AddProperty(
                "Inhalt",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Inhalt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Inhalt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500,
                valueGenerated: ValueGenerated.Never);

            inhalt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KompetenzID is int?, which makes the Kompetenz relationship in CreateForeignKey2
            // optional. Null means the row has no Kompetenz.
            var kompetenzID = runtimeEntityType.AddProperty(
                "KompetenzID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("KompetenzID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<KompetenzID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            kompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // RelativerZeitraum is a plain nullable int column. No key, index or foreign key in
            // this file refers to it.
            var relativerZeitraum = runtimeEntityType.AddProperty(
                "RelativerZeitraum",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("RelativerZeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<RelativerZeitraum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);

            relativerZeitraum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Thema has no nullable: true, so the model treats it as a required string, capped at
            // 100 characters.
            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Thema", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Thema>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                maxLength: 100,
                valueGenerated: ValueGenerated.Never);

            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar ones and before the key. Their
            // inner properties go onto separate complex types, so they are not counted in the
            // propertyCount of 8 given above.
            MassnahmeplanungEntityType.AbsoluterZeitraumComplexProperty.Create(runtimeEntityType);
            MassnahmeplanungEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone; it is the only key on this type (keyCount 1).
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Promotes that key to primary key, so EF uses ID for identity resolution and change
            // tracking.
            runtimeEntityType.SetPrimaryKey(key);

            // First unnamed index, over AuftragID, the column CreateForeignKey1 uses as the
            // foreign key to Auftraege.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // Second unnamed index, over KompetenzID, the column behind the optional link in
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { kompetenzID });

            // The returned type is what the foreign-key methods receive as declaringEntityType.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Massnahmeplanung.AuftragID to the ID key of the principal Auftraege type and wires
        /// the navigations on both sides. FindProperty and FindKey look up by name, so Create must
        /// already have run for this type, and the principal must already have a key on ID. Cascade
        /// means EF deletes tracked Massnahmeplanung rows along with their Auftrag. required: true
        /// means every Massnahmeplanung must point to an Auftrag.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Auftrag is the reference navigation on the dependent side (onDependent: true), bound
            // to the public property and its auto-property backing field on Massnahmeplanung.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Auftrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Auftrag>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection navigation lives on Auftraege (onDependent: false) and is
            // typed List<Massnahmeplanung>. Both navigations share one foreign key, so EF fixes up
            // the other side when either side or AuftragID changes on tracked entities.
            var massnahmeplanung = principalEntityType.AddNavigation("Massnahmeplanung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Massnahmeplanung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("Massnahmeplanung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<Massnahmeplanung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Returning the foreign key lets a caller attach further metadata; the navigations
            // themselves are already registered.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same lookup pattern as CreateForeignKey1, but for KompetenzID against the ID key of the
        /// Kompetenzen type. Without required: true and with a nullable int? column, the
        /// relationship is optional. ClientSetNull means that when a tracked Kompetenzen entity is
        /// deleted, EF sets KompetenzID to null on loaded dependents instead of deleting them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KompetenzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Kompetenz is the single-reference navigation on Massnahmeplanung; it is null
            // whenever KompetenzID is null or the principal is not loaded.
            var kompetenz = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("Kompetenz", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<Kompetenz>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Kompetenzen has the same name, Massnahmeplanung, as the
            // one on Auftraege. They do not clash because each is declared on a different
            // principal type.
            var massnahmeplanung = principalEntityType.AddNavigation("Massnahmeplanung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Massnahmeplanung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("Massnahmeplanung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetField("<Massnahmeplanung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the optional foreign key, as CreateForeignKey1 does for the required one.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to the table ZALLELIO.Massnahmeplanung. Function, SQL query and view are
        /// explicitly null, so reads and writes go against the table only.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Massnahmeplanung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause switched off, SaveChanges for this table reads generated
            // values such as the identity ID by other means. SQL Server rejects OUTPUT without
            // INTO on tables that have triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the AbsoluterZeitraum complex property: a ZeitraumType value whose Von and Bis
        /// are stored as columns of the owning Massnahmeplanung row.
        /// </summary>
        public static class AbsoluterZeitraumComplexProperty
        {
            /// <summary>
            /// The name ending in "#ZeitraumType" identifies this particular use of ZeitraumType
            /// within the model. Another entity could embed the same CLR type under a different
            /// name and still get its own complex type. propertyCount 2 matches the two AddProperty
            /// calls below.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "AbsoluterZeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Massnahmeplanung.AbsoluterZeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("AbsoluterZeitraum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<AbsoluterZeitraum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 2);

                // Bis and Von are added to the complex type, not to the entity type, which is why
                // the entity's propertyCount does not include them.
                var complexType = runtimeComplexProperty.ComplexType;

                // Bis is a nullable DateTime bound to the plain field "bis" rather than to an
                // auto-property backing field, so EF reads and writes that field directly.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                // The explicit column name prefixes Bis with the property name. This keeps the
                // column distinct in the shared table if other complex properties also have a Bis
                // member.
                bis.AddAnnotation("Relational:ColumnName", "AbsoluterZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis: a nullable DateTime stored through the field "von".
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                // The column name AbsoluterZeitraumVon follows the same prefixing scheme as
                // AbsoluterZeitraumBis.
                von.AddAnnotation("Relational:ColumnName", "AbsoluterZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table. Its columns must resolve
                // to the same ZALLELIO.Massnahmeplanung row as the entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Massnahmeplanung");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The caller in Create ignores this return value; the property is already attached
                // to declaringType.
                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve TechDatenType members stored as columns of
        /// the Massnahmeplanung row, each renamed with a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// As with AbsoluterZeitraum, the "#TechDatenType" name scopes this complex type to
            /// Massnahmeplanung.TechDaten. propertyCount 12 matches the AddProperty calls below,
            /// from Archiviert through V5ID.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Massnahmeplanung.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Massnahmeplanung).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Every property below is registered on this complex type and bound to an
                // underscore-prefixed private field of TechDatenType, for example _archiviert.
                var complexType = runtimeComplexProperty.ComplexType;

                // Archiviert is a non-nullable bool with sentinel false, so false is the value EF
                // treats as unset for it.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);

                // Each TechDaten member gets an explicit column name formed from "TechDaten" plus
                // the member name; renaming a member means changing this string too if the column
                // stays the same.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is nullable, so a row can carry Archiviert without a date.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is a nullable string with a recorded maximum of 4 characters; the
                // other user fields below share that limit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);

                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is default(DateTime)
                // with Unspecified kind. A value still equal to that default counts as unset.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable: true, unlike the other user fields, so it is
                // required; it is also capped at 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);

                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable, matching rows that have never been changed since
                // creation.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertUser is a nullable string limited to 4 characters, the same shape as
                // ArchiviertUser.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);

                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht mirrors Archiviert: a non-nullable bool with sentinel false.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);

                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is a nullable DateTime paired with the Geloescht flag.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtUser follows the user-field pattern: nullable, at most 4 characters.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4,
                    valueGenerated: ValueGenerated.Never);

                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is a nullable string with a recorded maximum of 50 characters, the
                // longest limit in TechDaten.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50,
                    valueGenerated: ValueGenerated.Never);

                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no key, index or foreign key attached to it in this
                // model.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // As with AbsoluterZeitraum, these annotations tie the TechDaten columns to the
                // owner's ZALLELIO.Massnahmeplanung table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Massnahmeplanung");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Create ignores this return value as well; the complex property and its twelve
                // columns are already part of declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
