/*
 * Builds the runtime Entity Framework Core metadata for the ZielvereinbarungenAufgaben entity.
 * Create registers the entity type with its nine scalar properties, the TechDaten complex
 * property, a primary key on ID and two single-column indexes. CreateForeignKey1 and
 * CreateForeignKey2 then connect it to Kompetenzen and Zielvereinbarungen, and CreateAnnotations
 * maps it to the ZALLELIO.ZielvereinbarungenAufgaben table. The foreign-key methods look up
 * columns by name with FindProperty on both entity types, so Create must already have run for the
 * declaring type and for the principal type before either of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.DependencyInjection;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static members and keeps no state between calls, so each method works solely on
    /// the runtime model objects passed in.
    /// </summary>
    [EntityFrameworkInternal]
    public class ZielvereinbarungenAufgabenEntityType
    {
        /// <summary>
        /// Registers the entity type in the model and returns it, so the caller can pass it to
        /// CreateForeignKey1, CreateForeignKey2 and CreateAnnotations. Pass baseEntityType only
        /// when the entity derives from another mapped type; null keeps it a root type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // These counts state how many members the type will hold, and they match what this
            // class adds. There are nine AddProperty calls below, one TechDaten complex property
            // and one key (ID). There are two unnamed indexes, and the two foreign keys come from
            // CreateForeignKey1/2, each of which adds one dependent-side navigation. If a member
            // is added or removed, the matching count must change with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben",
                typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben),
                baseEntityType,
                propertyCount: 9,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1);

            // ID is generated by the store on insert. With sentinel 0, an entity whose ID is still
            // 0 counts as having no key yet, so the insert leaves the value to the database. Throw
            // as the after-save behavior makes EF reject a change to ID once the row is saved,
            // which keeps the key stable for the relationships that reference it.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn ties the OnAdd generation above to a SQL Server IDENTITY column.
            // Every other property in this class is annotated None, so ID is the only column the
            // database fills in.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Nullable and never generated, so the value always comes from the application, and
            // null is stored as a database NULL.
            var alternativeID = runtimeEntityType.AddProperty(
                "AlternativeID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("AlternativeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<AlternativeID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            alternativeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string with no maxLength given, so this model puts no length limit on the
            // column. The same holds for Ergebnis further down.
            var aufgabe = runtimeEntityType.AddProperty(
                "Aufgabe",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Aufgabe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Aufgabe>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            aufgabe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable int that passes no valueGenerated argument, unlike the nullable
            // properties. Sentinel 0 is the value the model treats as not set.
            var ausfuehrender = runtimeEntityType.AddProperty(
                "Ausfuehrender",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Ausfuehrender", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Ausfuehrender>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            ausfuehrender.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign-key column for the optional link to Kompetenzen that
            // CreateForeignKey1 creates. A null here means the task has no Basiskompetenz.
            var basiskompetenzID = runtimeEntityType.AddProperty(
                "BasiskompetenzID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("BasiskompetenzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<BasiskompetenzID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            basiskompetenzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string that the application always supplies, with no length limit in this
            // model.
            var ergebnis = runtimeEntityType.AddProperty(
                "Ergebnis",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Ergebnis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Ergebnis>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            ergebnis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required int with sentinel 0. The model itself sets no range or uniqueness rule on
            // it, because neither index covers this column.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Reihenfolge>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, never generated. A null means the row has no status value.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Status>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: true);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign-key column for the link to Zielvereinbarungen built in
            // CreateForeignKey2. Because it is a non-nullable int, every task must reference
            // exactly one Zielvereinbarungen row.
            var zielvereinbarungID = runtimeEntityType.AddProperty(
                "ZielvereinbarungID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("ZielvereinbarungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<ZielvereinbarungID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            zielvereinbarungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property and its twelve columns. They are stored in this
            // entity's own table under TechDaten-prefixed column names, so no join is needed to
            // read them.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has only one column, ID. Setting it as the primary key is what makes ID the
            // identity EF uses to track instances and to match foreign keys on other types.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // An unnamed index on the optional foreign key BasiskompetenzID. It covers lookups of
            // the tasks that belong to one Kompetenzen row.
            var index = runtimeEntityType.AddIndex(
                new[] { basiskompetenzID });

            // The second unnamed index, on the required foreign key ZielvereinbarungID. Together
            // with the index above it accounts for unnamedIndexCount: 2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { zielvereinbarungID });

            // Returns the partially built type. Navigations and table annotations are still
            // missing until the other static methods run on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BasiskompetenzID on this type to the ID key of the principal, which the navigation
        /// types show is Kompetenzen. The key is not marked as required, which matches the nullable
        /// column. With ClientSetNull, deleting a Kompetenzen row makes EF set BasiskompetenzID to
        /// null on the tracked dependents instead of deleting them. Example: a tracked task whose
        /// BasiskompetenzID is 7 gets BasiskompetenzID null when Kompetenzen 7 is deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BasiskompetenzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // The reference navigation on the dependent side (onDependent: true). It lets a task
            // reach its Kompetenzen row through the foreign key just created.
            var basiskompetenz = declaringEntityType.AddNavigation("Basiskompetenz",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Kompetenzen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Basiskompetenz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Basiskompetenz>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // The inverse collection on Kompetenzen, typed as List of ZielvereinbarungenAufgaben.
            // Because both navigations share runtimeForeignKey, EF keeps the reference and the
            // collection in step when it fixes up relationships.
            var zielvereinbarungenAufgaben = principalEntityType.AddNavigation("ZielvereinbarungenAufgaben",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetProperty("ZielvereinbarungenAufgaben", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Kompetenzen).GetField("<ZielvereinbarungenAufgaben>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep or inspect it. The navigations are
            // already attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the required ZielvereinbarungID to the ID key of Zielvereinbarungen. With required
        /// set and Cascade as the delete behavior, deleting a Zielvereinbarungen row also deletes
        /// every task that belongs to it, rather than leaving tasks without a parent.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZielvereinbarungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation from a task to its owning Zielvereinbarungen row, held on
            // the dependent side.
            var zielvereinbarung = declaringEntityType.AddNavigation("Zielvereinbarung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("Zielvereinbarung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<Zielvereinbarung>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // The collection navigation Aufgaben on Zielvereinbarungen. It lists all tasks whose
            // ZielvereinbarungID equals that row's ID.
            var aufgaben = principalEntityType.AddNavigation("Aufgaben",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetProperty("Aufgaben", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Zielvereinbarungen).GetField("<Aufgaben>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to the table ZALLELIO.ZielvereinbarungenAufgaben. The null function, query
        /// and view annotations state that it is read from the table directly.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "ZielvereinbarungenAufgaben");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Turns off the OUTPUT clause for this table. The SQL Server provider therefore reads
            // back store-generated values, such as the IDENTITY value of ID after an insert,
            // without using OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property for the entity type that Create passes in. It is
        /// reached only through that call, inside Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of type TechDatenType. Its twelve inner
            /// properties match propertyCount: 12. The targetTypeName combines the entity type
            /// name, the property name and the type name, which keeps this complex type distinct
            /// from any other use of TechDatenType.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var runtimeComplexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    targetTypeName: "Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben.TechDaten#TechDatenType",
                    targetType: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.ZielvereinbarungenAufgaben).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Each inner property binds to an explicitly declared underscore-prefixed field of
                // TechDatenType, such as _archiviert, rather than to a compiler backing field. EF
                // therefore reads and writes those fields directly.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // A required bool with sentinel false. Its column name puts the TechDaten prefix
                // before the property name, so Archiviert becomes TechDatenArchiviert; that keeps
                // complex-type columns from clashing with entity columns in the shared table.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime. A null means the row carries no archive date, regardless of
                // the Archiviert flag, because the model does not link the two.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable string limited to 4 characters by maxLength. A value longer than four
                // characters does not fit the column.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only non-nullable date in TechDaten. The sentinel is DateTime.MinValue
                // (0001-01-01, Unspecified kind), so a value left at that default counts as not
                // set.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Limited to 4 characters like the other user columns, but this one passes no
                // nullable argument, so it is the only required string in TechDaten.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime mapped to TechDatenGeaendertDatum, in the same pattern as
                // ArchiviertDatum.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string, at most 4 characters, mapped to TechDatenGeaendertUser.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A required bool with sentinel false, like Archiviert, mapped to
                // TechDatenGeloescht. The model adds no query filter on it, so rows flagged this
                // way are still returned by queries.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime mapped to TechDatenGeloeschtDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string, at most 4 characters, mapped to TechDatenGeloeschtUser.
                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4,
                    nullable: true);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // A nullable string with a wider limit of 50 characters, unlike the 4-character
                // user columns. It is mapped to TechDatenV5DbName.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 50,
                    nullable: true);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, never filled in by the database, mapped to TechDatenV5ID. It is
                // not part of the key and no index covers it.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the ZALLELIO schema and table name of the owning entity,
                // because its columns live in that same table. If the entity's table or schema
                // changes, these must change with it.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "ZielvereinbarungenAufgaben");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create ignores the return value and finds
                // TechDaten later through the entity type itself.
                return runtimeComplexProperty;
            }
        }
    }
}
