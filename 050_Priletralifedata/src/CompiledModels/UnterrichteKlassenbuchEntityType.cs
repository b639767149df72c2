/*
 * Builds the Entity Framework Core runtime metadata for the UnterrichteKlassenbuch entity directly
 * through the runtime model API. Create registers ten scalar properties, the TechDaten and
 * Zeitraum complex properties, the primary key on ID and one non-unique index per foreign-key
 * column. The three CreateForeignKey methods then link InhalteBezugID, LehrkraftID and
 * UnterrichtID to the ID keys of UnterrichteInhalte, PersonenBase and Unterrichte, adding
 * navigations on both ends, and CreateAnnotations maps the entity to its SQL Server table. Order
 * matters: Create must already have run for this type and for each principal before the
 * foreign-key methods, because those look up properties and keys by name. Every mapping here
 * depends on reflection against exact member names in the entity and value classes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Stateless holder for this entity's metadata; each method works only on the RuntimeModel or
    /// RuntimeEntityType objects passed in, so the caller decides the order in which they run.
    /// </summary>
    [EntityFrameworkInternal]
    public class UnterrichteKlassenbuchEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in everything that belongs to it alone, then
        /// returns the type so later steps can attach foreign keys and annotations to it; a null
        /// baseEntityType registers it with no inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts state up front how many members will be added to the type: ten
            // AddProperty calls, two complex properties, three foreign keys, three indexes and one
            // key. Keep these numbers in step whenever a member is added or removed below.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.UnterrichteKlassenbuch",
                typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 2,
                navigationCount: 5,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is the store-generated key. OnAdd with sentinel 0 tells EF that a new entity
            // whose ID is still 0 has no key yet, so the insert leaves the column to SQL Server
            // and the assigned number is written back into the entity after SaveChanges. With
            // afterSaveBehavior Throw, changing ID on an entity that is already saved raises an
            // exception instead of being sent to the database.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Marks the column as an IDENTITY column, which is the database side that actually
            // supplies the values ValueGenerated.OnAdd expects.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // The field names follow the "<Name>k__BackingField" pattern of auto-properties; if a
            // property is renamed in the entity class without updating both strings, the
            // reflection lookups here return null.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Bemerkungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            // None says the database produces no value for this column; every non-key property
            // repeats it, so ID stays the only identity column.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eintrag = runtimeEntityType.AddProperty(
                "Eintrag",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Eintrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Eintrag>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            eintrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // InhalteBezugID is a nullable int, so an entry may exist without a linked
            // UnterrichteInhalte; CreateForeignKey1 finds this property by its name string and
            // needs it to have been added here.
            var inhalteBezugID = runtimeEntityType.AddProperty(
                "InhalteBezugID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("InhalteBezugID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<InhalteBezugID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            inhalteBezugID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable like InhalteBezugID, so the link to PersonenBase is optional;
            // CreateForeignKey2 looks this property up by name.
            var lehrkraftID = runtimeEntityType.AddProperty(
                "LehrkraftID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("LehrkraftID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<LehrkraftID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            lehrkraftID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a non-nullable int, so the column is required and an entry whose Status
            // was never set is stored as 0 rather than NULL.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var thema = runtimeEntityType.AddProperty(
                "Thema",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Thema", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Thema>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            thema.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UE is a nullable double, so a missing value stays NULL in the column rather than
            // turning into 0.
            var uE = runtimeEntityType.AddProperty(
                "UE",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("UE", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<UE>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                nullable: true);
            uE.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // UnterrichtID is a non-nullable int, which fits the required foreign key built in
            // CreateForeignKey3: every entry has to point at an Unterrichte.
            var unterrichtID = runtimeEntityType.AddProperty(
                "UnterrichtID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("UnterrichtID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<UnterrichtID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                sentinel: 0);
            unterrichtID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties come after the scalar ones and before the key; their members
            // end up as extra columns of this entity's own table, as the table annotations inside
            // each nested Create show.
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The key has to exist before any foreign key names this type as its principal,
            // because FindKey on ID would otherwise return null.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One index per foreign-key column lets the database find all entries for a given
            // UnterrichteInhalte, PersonenBase or Unterrichte without a scan; unique is false
            // because many entries share the same value.
            var iX_UnterrichteKlassenbuch_InhalteBezugID = runtimeEntityType.AddIndex(
                new[] { inhalteBezugID },
                unique: false);

            var iX_UnterrichteKlassenbuch_LehrkraftID = runtimeEntityType.AddIndex(
                new[] { lehrkraftID },
                unique: false);

            var iX_UnterrichteKlassenbuch_UnterrichtID = runtimeEntityType.AddIndex(
                new[] { unterrichtID },
                unique: false);

            // Returned to the caller, which passes it on to the CreateForeignKey methods and to
            // CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Makes this entity the dependent and UnterrichteInhalte the principal through
        /// InhalteBezugID, then adds a reference navigation on this side and a collection on the
        /// other. Both types must have been built by their Create methods first, or the
        /// FindProperty and FindKey lookups return null.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull on an optional key: when a tracked UnterrichteInhalte is deleted, EF
            // sets InhalteBezugID to null on the tracked entries that point at it instead of
            // deleting those entries, and no cascade is asked of the database.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("InhalteBezugID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // onDependent true places InhalteBezug on UnterrichteKlassenbuch as a single reference
            // typed UnterrichteInhalte.
            var inhalteBezug = declaringEntityType.AddNavigation("InhalteBezug",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.UnterrichteInhalte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("InhalteBezug", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<InhalteBezug>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // The inverse collection is declared as a List of UnterrichteKlassenbuch and is looked
            // up on UnterrichteInhalte, so a rename of that member in UnterrichteInhalte must be
            // mirrored in these strings.
            var unterrichteKlassenbuch = principalEntityType.AddNavigation("UnterrichteKlassenbuch",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteInhalte).GetProperty("UnterrichteKlassenbuch", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteInhalte).GetField("<UnterrichteKlassenbuch>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1: LehrkraftID refers to PersonenBase.ID, the link is
        /// optional, and deleting a tracked PersonenBase clears LehrkraftID on its tracked entries
        /// instead of removing them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LehrkraftID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation Lehrkraft on the dependent side, typed PersonenBase rather than
            // a more specific class.
            var lehrkraft = declaringEntityType.AddNavigation("Lehrkraft",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Lehrkraft", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Lehrkraft>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // CreateForeignKey1 and this method both add a collection named
            // UnterrichteKlassenbuch, but on different principal types, so the two names do not
            // collide.
            var unterrichteKlassenbuch = principalEntityType.AddNavigation("UnterrichteKlassenbuch",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("UnterrichteKlassenbuch", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<UnterrichteKlassenbuch>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only required relationship of this entity: UnterrichtID must hold the ID of an
        /// existing Unterrichte.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade together with required true: deleting a tracked Unterrichte makes EF delete
            // its tracked entries in the same SaveChanges, for example three loaded entries
            // disappear along with their Unterrichte, and an entry cannot be saved without a
            // UnterrichtID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UnterrichtID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation Unterricht on the dependent side, typed Unterrichte.
            var unterricht = declaringEntityType.AddNavigation("Unterricht",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Unterrichte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Unterricht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Unterricht>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!);

            // On Unterrichte the inverse collection is named Klassenbuch, unlike the
            // UnterrichteKlassenbuch collections on the other two principals, so these reflection
            // strings differ from the ones above.
            var klassenbuch = principalEntityType.AddNavigation("Klassenbuch",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Unterrichte).GetProperty("Klassenbuch", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Unterrichte).GetField("<Klassenbuch>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level annotations, applied after the model is fully built. The entity maps to
        /// table ZALLELIO.UnterrichteKlassenbuch and not to a view, function or raw SQL query. The
        /// explicit nulls state that those alternatives are unused.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "UnterrichteKlassenbuch");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, EF writes inserts and updates for this table
            // without OUTPUT and reads back generated values such as ID by another statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Maps the TechDaten value object as a complex property: its twelve members become columns
        /// in the same row as the entity, each renamed with a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Creates the complex property and all its members in one pass and returns it; called
            /// only from the entity's Create, after the scalar properties.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type from entity, property and type name
                // joined with "." and "#"; propertyCount 12 matches the twelve AddProperty calls
                // below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.UnterrichteKlassenbuch.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 12);

                // Members are added to this ComplexType, not to the entity type, so they do not
                // count towards the entity's propertyCount of 10.
                var techDatenType = techDaten.ComplexType;

                // TechDatenType keeps explicit underscore-prefixed fields instead of auto-property
                // backing fields, so each field string must follow any renaming of those fields.
                var archiviert = techDatenType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                // ColumnName flattens the member into the entity table; for example Archiviert
                // inside TechDaten is read from and written to column TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime, so the column holds NULL until a date is set.
                var archiviertDatum = techDatenType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 gives a schema built from this model four-character columns for the
                // user strings, so SQL Server refuses to store a five-character value in them.
                var archiviertUser = techDatenType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is non-nullable with the default DateTime as sentinel, so an entry
                // whose ErstelltDatum was never set is still written, carrying the date
                // 0001-01-01.
                var erstelltDatum = techDatenType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Without nullable: true, ErstelltUser is required, unlike the other user strings
                // of this group, so a null value cannot be stored; it is also limited to four
                // characters.
                var erstelltUser = techDatenType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = techDatenType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = techDatenType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool with sentinel false, so the column always holds a value and an
                // entry that was never flagged is stored as false.
                var geloescht = techDatenType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = techDatenType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = techDatenType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, the only string in this group wider than
                // four.
                var v5DbName = techDatenType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, stored as NULL when no value is present.
                var v5ID = techDatenType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table name so its columns stay
                // in ZALLELIO.UnterrichteKlassenbuch; these strings must change together with
                // those in CreateAnnotations.
                techDatenType.AddAnnotation("Relational:FunctionName", null);
                techDatenType.AddAnnotation("Relational:Schema", "ZALLELIO");
                techDatenType.AddAnnotation("Relational:SqlQuery", null);
                techDatenType.AddAnnotation("Relational:TableName", "UnterrichteKlassenbuch");
                techDatenType.AddAnnotation("Relational:ViewName", null);
                techDatenType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Maps the Zeitraum value object as a complex property with two nullable date columns,
        /// ZeitraumVon and ZeitraumBis, in the entity's own row.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            /// <summary>
            /// Same sequence as TechDatenComplexProperty.Create: add the complex property, then its
            /// members with their column names, then the table annotations.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.UnterrichteKlassenbuch.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.UnterrichteKlassenbuch).GetField("<Zeitraum>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    propertyCount: 2);

                var zeitraumType = zeitraum.ComplexType;

                // ZeitraumType uses plain lowercase fields bis and von, a different naming style
                // from TechDatenType, so the field strings follow that style here.
                var bis = zeitraumType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = zeitraumType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Kept identical to the entity's table annotations, as with TechDaten, so both
                // date columns belong to the same table.
                zeitraumType.AddAnnotation("Relational:FunctionName", null);
                zeitraumType.AddAnnotation("Relational:Schema", "ZALLELIO");
                zeitraumType.AddAnnotation("Relational:SqlQuery", null);
                zeitraumType.AddAnnotation("Relational:TableName", "UnterrichteKlassenbuch");
                zeitraumType.AddAnnotation("Relational:ViewName", null);
                zeitraumType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to the entity's Create, which does not keep the value and goes on to
                // add the primary key.
                return zeitraum;
            }
        }
    }
}
