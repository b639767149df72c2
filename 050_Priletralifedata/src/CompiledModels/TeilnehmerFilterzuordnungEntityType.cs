/*
 * Builds Entity Framework Core runtime metadata for the TeilnehmerFilterzuordnung entity: five
 * integer properties, a primary key on ID, one index per reference column, and four relationships
 * to Auftraege, Mandanten, FirmenAdressen and Teilnehmerfilter. Create has to run for this entity
 * and for each principal entity before the matching CreateForeignKey method, because those methods
 * look up properties and keys by name on both sides. Three relationships are optional and cleared
 * on the client when the principal is deleted, while the Teilnehmerfilter one is required and
 * cascades. CreateAnnotations then maps the entity to table FILTER.TeilnehmerFilterzuordnung.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The EntityFrameworkInternal attribute marks this type as EF Core infrastructure, not an API
    /// for application code to call.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class TeilnehmerFilterzuordnungEntityType
    {
        /// <summary>
        /// Returns the entity type registered on the given model; baseEntityType is passed straight
        /// through, and a null value registers it as a root type. Foreign keys and table
        /// annotations are added later by the other static methods.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts must match what is added here and in the four CreateForeignKey methods:
            // five properties (ID plus four reference columns), four navigations on this type,
            // four foreign keys, four indexes without names and the single primary key.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung",
                typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false,
                derivedTypesCount: 0,
                propertyCount: 5,
                navigationCount: 4,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // PreferField makes EF Core read and write the auto-property backing field
            // "<ID>k__BackingField" instead of calling the property accessors, so turning ID into
            // a property without that backing field would break materialization.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<ID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the SQL Server provider that the column is an IDENTITY column,
            // which goes together with ValueGenerated.OnAdd and sentinel 0 above. A new entity
            // whose ID is still 0 counts as unset, so the database assigns the value. AfterSave
            // Throw makes SaveChanges fail if a saved ID is changed.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is a nullable int with no value generation, and its value can be changed
            // after saving. A null value means the row has no Auftraege record, and
            // CreateForeignKey1 builds the optional relationship over it.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("AuftragID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<AuftragID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Strategy None keeps the SQL Server provider from treating this integer column as an
            // identity, so it is stored exactly as the application sets it.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // MandantID follows the same pattern as AuftragID: nullable, never generated, and
            // updatable. It is the optional reference that CreateForeignKey2 uses for Mandanten.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("MandantID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<MandantID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // StandortID is the third nullable reference column, and CreateForeignKey3 ties it to
            // FirmenAdressen rather than to an entity named after it.
            var standortID = runtimeEntityType.AddProperty(
                "StandortID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("StandortID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<StandortID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            standortID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnehmerfilterID is the only reference column that is not nullable. That matches
            // the required relationship in CreateForeignKey4, where every row must point to an
            // existing Teilnehmerfilter. Sentinel 0 is the value EF Core reads as "not set" for
            // this column.
            var teilnehmerfilterID = runtimeEntityType.AddProperty(
                "TeilnehmerfilterID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("TeilnehmerfilterID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<TeilnehmerfilterID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                sentinel: 0);
            // As with the other reference columns, strategy None stops SQL Server identity
            // generation for this non-key int.
            teilnehmerfilterID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The primary key is ID alone, and the CreateForeignKey methods of other entities that
            // point here would find it through FindKey on "ID".
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the four AddIndex calls creates a single-column, unnamed, non-unique index
            // on one reference column, so lookups by Auftrag, Mandant, Standort or
            // Teilnehmerfilter do not scan the table.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { standortID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { teilnehmerfilterID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Precondition: Create must already have added "AuftragID" to declaringEntityType, and
        /// principalEntityType must have an "ID" property that is a key. FindProperty and FindKey
        /// look these up by name only.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The key is optional because AuftragID is nullable and required is not set. With
            // ClientSetNull, deleting an Auftraege record makes EF Core set AuftragID to null only
            // on rows it is already tracking, and the database itself is not asked to cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // The Auftrag navigation on the dependent side is typed as Auftraege and read through
            // its backing field. It is not included in queries by default (eagerLoaded false) and
            // may be loaded lazily when a lazy loader is configured.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("Auftrag", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<Auftrag>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse navigation lives on Auftraege as a List of TeilnehmerFilterzuordnung,
            // which makes the relationship one Auftraege to many assignments. Both navigations
            // share runtimeForeignKey, so fixup keeps them in step.
            var teilnehmerFilterzuordnung = principalEntityType.AddNavigation("TeilnehmerFilterzuordnung",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetProperty("TeilnehmerFilterzuordnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Auftraege).GetField("<TeilnehmerFilterzuordnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same structure as CreateForeignKey1, but over MandantID and the Mandanten principal, so
        /// the same ordering preconditions on Create apply.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // ClientSetNull with an optional key: tracked assignments of a deleted Mandanten
            // record get MandantID set to null on SaveChanges.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // The dependent navigation Mandant and the collection TeilnehmerFilterzuordnung on
            // Mandanten below form the two ends of this one-to-many relationship.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("Mandant", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<Mandant>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var teilnehmerFilterzuordnung = principalEntityType.AddNavigation("TeilnehmerFilterzuordnung",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("TeilnehmerFilterzuordnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<TeilnehmerFilterzuordnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links StandortID to the FirmenAdressen principal through its "ID" key, following the
        /// same pattern as the other optional relationships.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Like the Auftrag and Mandant relationships, this is optional and uses ClientSetNull,
            // so deleting an address clears StandortID only on tracked rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StandortID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // The navigation is named Standort but is typed FirmenAdressen, and its inverse
            // collection is the TeilnehmerFilterzuordnung list on FirmenAdressen.
            var standort = declaringEntityType.AddNavigation("Standort",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenAdressen),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("Standort", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<Standort>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            var teilnehmerFilterzuordnung = principalEntityType.AddNavigation("TeilnehmerFilterzuordnung",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenAdressen).GetProperty("TeilnehmerFilterzuordnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenAdressen).GetField("<TeilnehmerFilterzuordnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// This is the only relationship here that is required and cascades, which fits the
        /// non-nullable TeilnehmerfilterID column.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // With Cascade and required true, deleting a Teilnehmerfilter also deletes its
            // assignment rows. Tracked rows are marked Deleted by EF Core, and the database schema
            // is expected to cascade as well. An assignment cannot be saved without a valid
            // TeilnehmerfilterID.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerfilterID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The dependent-side navigation Teilnehmerfilter has the same type name as its
            // principal entity.
            var teilnehmerfilter = declaringEntityType.AddNavigation("Teilnehmerfilter",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetProperty("Teilnehmerfilter", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung).GetField("<Teilnehmerfilter>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // On the principal, the inverse collection is named Filterzuordnung rather than
            // TeilnehmerFilterzuordnung, unlike the other three principals. Code that navigates
            // from Teilnehmerfilter must use this name.
            var filterzuordnung = principalEntityType.AddNavigation("Filterzuordnung",
                runtimeForeignKey,
                onDependent: false,
                typeof(System.Collections.Generic.List<Priletra.life.data.EntityClasses.TeilnehmerFilterzuordnung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter).GetProperty("Filterzuordnung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnehmerfilter).GetField("<Filterzuordnung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping that places this entity in a plain table. It is called
        /// separately from Create, so the entity type must already exist on the model.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query, view name and view schema mean the entity is not mapped to
            // a table-valued function, a raw SQL query or a view. Queries and saves go to the
            // table named below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The table lives in schema FILTER, not in the default schema, so SQL that EF Core
            // builds qualifies it as FILTER.TeilnehmerFilterzuordnung.
            runtimeEntityType.AddAnnotation("Relational:Schema", "FILTER");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerFilterzuordnung");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use an OUTPUT clause in INSERT and
            // UPDATE statements. It reads the identity value for ID back another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
    }
}
