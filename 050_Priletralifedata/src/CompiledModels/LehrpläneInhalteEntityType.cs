/*
 * Describes the LehrpläneInhalte entity to Entity Framework Core as a runtime model. Create
 * registers the type, its twelve scalar properties, two complex properties, the primary key on ID
 * and two indexes. CreateForeignKey1 and CreateForeignKey2 then link the entity to Kompetenzen and
 * Lehrpläne and add navigations on both ends, and CreateAnnotations maps it to the
 * ZALLELIO.LehrpläneInhalte table. The nested TechDatenComplexProperty and ZeitraumComplexProperty
 * classes add the columns of the TechDatenType and RelativerZeitraumType values, which are stored
 * inline in the same row. The foreign-key methods look up properties and keys by name, so Create
 * must already have run for this type and for the principal type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as Entity Framework Core infrastructure rather than
    /// application API. The class holds no state and only offers static builder methods that work
    /// on the model objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class LehrpläneInhalteEntityType
    {
        /// <summary>
        /// Builds the entity type inside the given model and returns it, so the same object can
        /// later be passed to CreateForeignKey1, CreateForeignKey2 and CreateAnnotations.
        /// baseEntityType stays null unless the entity is mapped as derived from another entity
        /// type. Each scalar property is bound both to its public property and to its auto-property
        /// backing field, and the property objects kept in locals are reused for the key and the
        /// indexes at the end.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot change tracking means EF keeps a copy of the original values of each
            // tracked entity and finds changes by comparing against that copy at SaveChanges. The
            // entity class therefore needs no change notifications of its own.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.LehrpläneInhalte",
                typeof(LehrpläneInhalte),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                12,
                2,
                5,
                0,
                0,
                2,
                2,
                0,
                1,
                0);

            // GetProperty and GetField return null when LehrpläneInhalte itself declares no member
            // with that exact name (DeclaredOnly excludes inherited members). Renaming a property,
            // or giving it a hand-written field, therefore leaves its binding here without a
            // member.
            var resolverPropertyInfo = typeof(LehrpläneInhalte).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // ID is filled by the database on insert. With sentinel 0, an entity whose ID is still
            // 0 counts as having no key yet, so EF leaves the column out of the INSERT and reads
            // the identity value back. Because afterSaveBehavior is Throw, SaveChanges throws if
            // ID is changed on an entity that has already been saved.
            var ID = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: resolverPropertyInfo,
                fieldInfo: typeof(LehrpläneInhalte).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that ID is an IDENTITY column. Every
            // other property in this file, including those of the complex types, carries None, so
            // the database generates no value for them.
            ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // PreferField makes EF read and write the backing field directly when it materializes
            // and tracks entities, which bypasses any logic in the getter or setter. maxLength 20
            // bounds the column size, so longer values fail when the database receives them at
            // save time.
            var Abschnitt = runtimeEntityType.AddProperty(
                "Abschnitt",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Abschnitt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Abschnitt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 20);
            Abschnitt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable and bounded to 200 characters. Like the other nullable strings here, null
            // is stored as a database NULL.
            var Abschnittsname = runtimeEntityType.AddProperty(
                "Abschnittsname",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Abschnittsname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Abschnittsname>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            Abschnittsname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BezugARP and the following BezugRLP share the same limit of 100 characters.
            var BezugARP = runtimeEntityType.AddProperty(
                "BezugARP",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("BezugARP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<BezugARP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            BezugARP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var BezugRLP = runtimeEntityType.AddProperty(
                "BezugRLP",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("BezugRLP", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<BezugRLP>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            BezugRLP.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // There is no maxLength, so Eigenschaften maps to an unbounded string column; Thema
            // below is configured the same way.
            var Eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            Eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Kategorie = runtimeEntityType.AddProperty(
                "Kategorie",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Kategorie", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Kategorie>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            Kategorie.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KompetenzID is a nullable int because it is the dependent column of the optional
            // relationship built in CreateForeignKey1. An item with KompetenzID null simply has no
            // Kompetenz.
            var KompetenzID = runtimeEntityType.AddProperty(
                "KompetenzID",
                typeof(int?),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("KompetenzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<KompetenzID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            KompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LehrplanID is a non-nullable int because CreateForeignKey2 makes the Lehrplan
            // relationship required. Sentinel 0 marks an unset value, and EF fills the column from
            // the Lehrplan navigation when that navigation refers to a tracked Lehrplan.
            var LehrplanID = runtimeEntityType.AddProperty(
                "LehrplanID",
                typeof(int),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("LehrplanID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<LehrplanID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            LehrplanID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Methode = runtimeEntityType.AddProperty(
                "Methode",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Methode", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Methode>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 500);
            Methode.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Reihenfolge is an ordinary int column with no value generation, so a value of 0 is
            // stored exactly as given.
            var Reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            Reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var Thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(LehrpläneInhalte).GetProperty("Thema", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(LehrpläneInhalte).GetField("<Thema>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            Thema.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
            // Complex properties are added after the scalar properties and before the key. Their
            // columns live in this entity's own row rather than in a separate table.
            TechDatenComplexProperty.Create(runtimeEntityType);

            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key consists only of the ID property object created above. SetPrimaryKey makes
            // it the key EF uses to identify and track each LehrpläneInhalte instance.
            var key = runtimeEntityType.AddKey(
                new[] { ID });
            runtimeEntityType.SetPrimaryKey(key);

            // There is one unnamed index on each foreign-key column. They let the database find
            // all items of one Kompetenz, or of one Lehrplan, without scanning the whole table.
            var index = runtimeEntityType.AddIndex(
                new[] { KompetenzID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { LehrplanID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links KompetenzID to the key on ID of principalEntityType, which must be the Kompetenzen
        /// type built beforehand by its own Create. FindKey returns null if that key does not exist
        /// yet. The relationship is optional because no required flag is passed. With
        /// ClientSetNull, deleting a Kompetenz makes EF set KompetenzID to null on dependents it is
        /// tracking, while the database is not told to cascade.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KompetenzID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation LehrpläneInhalte.Kompetenz on the dependent side. eagerLoaded
            // false means queries do not include it automatically, and lazyLoadingEnabled true
            // lets it load on first access when lazy loading is switched on for the context.
            var KompetenzenDiesesInhaltsElements = declaringEntityType.AddNavigation("Kompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(Kompetenzen),
                typeof(LehrpläneInhalte).GetProperty("Kompetenz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(LehrpläneInhalte).GetField("<Kompetenz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Inverse collection Kompetenzen.LehrpläneInhalte, typed as List. Both navigations
            // share runtimeForeignKey, so EF keeps them in step during fix-up. For example,
            // setting item.Kompetenz = k puts item into k.LehrpläneInhalte once both are tracked.
            var LehrpläneInhaltemitdiesemKompetenz = principalEntityType.AddNavigation("LehrpläneInhalte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LehrpläneInhalte>),
                typeof(Kompetenzen).GetProperty("LehrpläneInhalte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(Kompetenzen).GetField("<LehrpläneInhalte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// A required relationship from LehrplanID to the ID key of the Lehrpläne type. With
        /// Cascade, deleting a Lehrplan also deletes the tracked LehrpläneInhalte that point to it.
        /// Because the relationship is required, an item cut off from its Lehrplan cannot keep a
        /// null LehrplanID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrplanID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation LehrpläneInhalte.Lehrplan, with the same loading settings as
            // the Kompetenz navigation.
            var InhalteDiesesLehrplans = declaringEntityType.AddNavigation("Lehrplan",
                runtimeForeignKey,
                onDependent: true,
                typeof(Lehrpläne),
                typeof(LehrpläneInhalte).GetProperty("Lehrplan", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(LehrpläneInhalte).GetField("<Lehrplan>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // Inverse collection Lehrpläne.Inhalte. It holds every item whose LehrplanID equals
            // that Lehrplan's ID once they are loaded or tracked.
            var LehrplanInhaltemitdiesemLehrplan = principalEntityType.AddNavigation("Inhalte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<LehrpläneInhalte>),
                typeof(Lehrpläne).GetProperty("Inhalte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(Lehrpläne).GetField("<Inhalte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table mapping: ZALLELIO.LehrpläneInhalte as a plain table, with no function, SQL query or
        /// view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema and table name set here are repeated on both complex types below. Moving
            // the table means changing all three places together.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "LehrpläneInhalte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider reads back the generated
            // ID on save without using OUTPUT. This is the mode EF Core needs for tables that have
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds TechDaten, a TechDatenType value whose twelve properties become columns of the
        /// entity's row, each prefixed with TechDaten.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. The name string
                // joins the owner, the property and the CLR type, so this use of TechDatenType
                // gets its own complex type within the model.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.LehrpläneInhalte.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(LehrpläneInhalte).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(LehrpläneInhalte).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                var complexType = runtimeComplexProperty.ComplexType;
                // Unlike the entity's own properties, the TechDatenType members are bound to
                // explicit fields such as _archiviert. The property and its field must therefore
                // keep exactly these names.
                var Archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // The explicit column names add the TechDaten prefix, which keeps these columns
                // distinct from the entity's own columns in the shared row.
                Archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                Archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var ArchiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                ArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                ArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var ArchiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                ArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                ArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is default(DateTime).
                // Because no value is generated, an unset ErstelltDatum is written exactly as it
                // stands.
                var ErstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                ErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                ErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the one string in TechDaten that is not nullable, so its column
                // is NOT NULL and saving a null value fails at the database. Like the other user
                // columns, it holds at most 4 characters.
                var ErstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                ErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                ErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                GeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                GeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                GeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                GeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, like Archiviert, is a plain bool with sentinel false. A row therefore
                // counts as not deleted unless the flag was set.
                var Geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                Geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                Geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                GeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                GeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var GeloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                GeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                GeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName and V5ID are both optional, so rows without these values store NULL.
                var V5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                V5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                V5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var V5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                V5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                V5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the table mapping of its owner because its properties
                // share the ZALLELIO.LehrpläneInhalte table. A different table name here would not
                // match the entity.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "LehrpläneInhalte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Adds Zeitraum, a RelativerZeitraumType whose two nullable properties become the
        /// ZeitraumEinheit and ZeitraumWert columns of the same row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 2 matches the two AddProperty calls below, for Einheit and Wert.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(RelativerZeitraumType),
                    "Priletra.life.data.EntityClasses.LehrpläneInhalte.Zeitraum#RelativerZeitraumType",
                    typeof(RelativerZeitraumType),
                    propertyInfo: typeof(LehrpläneInhalte).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(LehrpläneInhalte).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 2);

                var complexType = runtimeComplexProperty.ComplexType;
                var Einheit = complexType.AddProperty(
                    "Einheit",
                    typeof(int?),
                    propertyInfo: typeof(RelativerZeitraumType).GetProperty("Einheit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RelativerZeitraumType).GetField("_einheit", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 20);
                Einheit.AddAnnotation("Relational:ColumnName", "ZeitraumEinheit");
                Einheit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Wert is a nullable double, so a Zeitraum can be stored with no value at all.
                var Wert = complexType.AddProperty(
                    "Wert",
                    typeof(double?),
                    propertyInfo: typeof(RelativerZeitraumType).GetProperty("Wert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RelativerZeitraumType).GetField("_wert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                Wert.AddAnnotation("Relational:ColumnName", "ZeitraumWert");
                Wert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This repeats the same table mapping as for TechDaten, so Zeitraum's columns also
                // land in ZALLELIO.LehrpläneInhalte.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "LehrpläneInhalte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
