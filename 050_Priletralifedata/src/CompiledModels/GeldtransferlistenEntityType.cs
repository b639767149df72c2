/*
 * Describes, as EF Core runtime metadata, how the Geldtransferlisten class maps to a SQL Server
 * table. Create registers the seven scalar columns, the primary key on ID and one index per
 * foreign-key column. It also adds three complex properties: Controlling with its nested L1 and
 * L2, TechDaten, and Zeitraum. Their members are flattened into columns of the same table under
 * prefixed column names. The three CreateForeignKey methods link AuftragID, MandantID and ProfilID
 * to the ID keys of Auftraege, Mandanten and GeldtransferlistenProfile and add navigations on both
 * sides, and CreateAnnotations places the type in table Geldtransferlisten of schema QCASH. Create
 * has to run on this type and on each principal type before the matching foreign-key method,
 * because those methods resolve properties and keys by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Internal;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal metadata surface. The class
    /// holds only static factory methods. Each one takes the runtime objects it extends and returns
    /// what it added, so the code that assembles the RuntimeModel can keep wiring members onto the
    /// result.
    /// </summary>
    [EntityFrameworkInternal]
    public class GeldtransferlistenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it. baseEntityType stays null unless the
        /// caller passes a base type for inheritance. Scalar properties are added first because
        /// AddKey and AddIndex take the property objects held in the locals iD, auftragID,
        /// mandantID and profilID. Calling Create twice on the same model would try to register the
        /// same entity type name a second time.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType false binds the CLR class to this one entity type, and
            // indexerPropertyInfo null means no member is reached through an indexer. The counts
            // tell the runtime type how many members of each kind to expect. The seven scalar
            // properties, three complex properties, three foreign keys, three unnamed indexes and
            // one key match what this class adds, so keep each count in step when a member of that
            // kind is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Geldtransferlisten",
                typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 7,
                complexPropertyCount: 3,
                navigationCount: 5,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is the int key. With PreferField, EF reads and writes the auto-property backing
            // field <ID>k__BackingField directly instead of going through the property accessors.
            // Every member in this file uses that pattern with the same binding flags, so the
            // property and field name strings must match the entity class exactly; reflection
            // returns null for a name it cannot find. ValueGenerated.OnAdd with sentinel 0 means a
            // new entity whose ID is still 0 gets its value from the database. afterSaveBehavior
            // Throw makes EF throw if the ID of a saved entity is later changed.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<ID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy declares the column as SQL Server IDENTITY, so the
            // server produces the number on insert and EF reads it back. For example, two new rows
            // both added with ID 0 do not collide: each is tracked as new, and each receives its
            // own server value when SaveChanges runs.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is an optional int, so a row may exist with no link to Auftraege.
            // CreateForeignKey1 later binds this column to Auftraege.ID by looking the property up
            // through the name string used here.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("AuftragID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<AuftragID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // The strategy None, used on every non-key column in this file, states that no value
            // generation applies. EF therefore sends whatever value the entity holds and does not
            // expect the database to supply one.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung has no nullable argument, so AddProperty leaves it non-nullable and the
            // column is required. maxLength 400 sets the length of the column.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Bezeichnung", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Bezeichnung>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                maxLength: 400);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften is nullable and carries no maxLength, so unlike Bezeichnung the model
            // places no length limit on it.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Eigenschaften", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Eigenschaften>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is a required int. Its sentinel 0 is the value EF treats as not set.
            // CreateForeignKey2 makes it a required link to Mandanten.ID, so every row must
            // reference an existing Mandanten row.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("MandantID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<MandantID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ProfilID follows the same rules as MandantID: it is a required int with sentinel 0,
            // and CreateForeignKey3 binds it to GeldtransferlistenProfile.ID.
            var profilID = runtimeEntityType.AddProperty(
                "ProfilID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("ProfilID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<ProfilID>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            profilID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a plain required int. The model gives it no converter and no range, so any
            // int value is stored unchanged.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Status", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Status>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Each nested helper adds one complex property to this entity type and maps its
            // members to columns of the same table. Controlling also builds its own L1 and L2
            // children, so these three calls cover the complexPropertyCount of 3 declared above.
            ControllingComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key is the single ID column. It is built only after the properties exist
            // because AddKey takes the property object rather than a name.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey makes the key just added the primary one. The CreateForeignKey methods
            // find a principal's key the same way, through FindKey on its ID property, so each
            // principal's Create must likewise have finished before they run.
            runtimeEntityType.SetPrimaryKey(key);

            // Each foreign-key column gets its own unnamed index: AuftragID here, then MandantID
            // and ProfilID. AddIndex is called without a uniqueness flag, so several rows may
            // share the same value, as many rows may point at one principal.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });
            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });
            var index1 = runtimeEntityType.AddIndex(
                new[] { profilID });

            // The returned type has its properties, complex properties, key and indexes. It has no
            // foreign keys, navigations or table annotations yet; the other static methods add
            // those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the ID key of the Auftraege type passed as principalEntityType and
        /// returns the new foreign key. FindProperty and FindKey resolve by name and return null
        /// when the member is missing, so both Create methods must have run first.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // No required argument is passed, so the relationship is optional, which matches the
            // nullable AuftragID. ClientSetNull means that when a tracked Auftraege is deleted, EF
            // sets AuftragID to null on the dependents it is tracking instead of deleting them.
            // For example, deleting Auftraege 7 while two of its Geldtransferlisten are loaded
            // leaves both rows with AuftragID null after SaveChanges.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // This is the reference navigation Auftrag on the dependent side. eagerLoaded false
            // keeps it out of query results unless a query includes it. lazyLoadingEnabled true
            // lets lazy loading, when it is configured, fill it on first access.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Auftrag", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Auftrag>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the collection Auftraege.Geldtransferlisten, typed List<Geldtransferlisten>,
            // holding the loaded rows whose AuftragID points at that Auftraege. Its property and
            // backing field live on Auftraege, so a rename in that class needs these strings
            // changed too.
            var geldtransferlisten = principalEntityType.AddNavigation("Geldtransferlisten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Geldtransferlisten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Geldtransferlisten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Geldtransferlisten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            // The caller receives the foreign key, which now carries navigations on both sides.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Works like CreateForeignKey1 but links MandantID to Mandanten.ID. It has the same
        /// precondition: Create must already have run on both types.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required true together with Cascade means every row must point at an existing
            // Mandanten. Deleting a tracked Mandanten also marks its tracked Geldtransferlisten as
            // deleted. For example, removing a Mandanten with three loaded dependents deletes all
            // four rows on SaveChanges.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation Mandant on Geldtransferlisten. Like Auftrag, it is
            // not eagerly loaded and may be lazy loaded.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Mandant", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Mandant>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The collection is also named Geldtransferlisten, as on Auftraege and
            // GeldtransferlistenProfile. Each of the three lives on a different principal type, so
            // the names do not clash.
            var geldtransferlisten = principalEntityType.AddNavigation("Geldtransferlisten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Geldtransferlisten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetProperty("Geldtransferlisten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Mandanten).GetField("<Geldtransferlisten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links ProfilID to GeldtransferlistenProfile.ID in the same way, again after both Create
        /// methods have run.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The relationship is required with Cascade, as for Mandanten, so deleting a tracked
            // GeldtransferlistenProfile also deletes the tracked rows that reference it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ProfilID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // This is the reference navigation Profil, typed GeldtransferlistenProfile, on the
            // dependent side.
            var profil = declaringEntityType.AddNavigation("Profil",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenProfile),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Profil", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Profil>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // This is the collection GeldtransferlistenProfile.Geldtransferlisten, backed by that
            // class's auto-property field.
            var geldtransferlisten = principalEntityType.AddNavigation("Geldtransferlisten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Geldtransferlisten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenProfile).GetProperty("Geldtransferlisten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.GeldtransferlistenProfile).GetField("<Geldtransferlisten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations for the entity type. It needs only the type that
        /// Create returned and does not depend on the foreign keys.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null FunctionName, SqlQuery, ViewName and ViewSchema values record that the type
            // is mapped to no function, raw SQL query or view. Queries and saves therefore both
            // target the table.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Together with TableName below, the schema places the entity in table
            // QCASH.Geldtransferlisten.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not use an OUTPUT clause
            // when saving to this table. It reads store-generated values such as the identity ID
            // back by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds Controlling. Its ControllingType has no scalar properties of its own
        /// (propertyCount 0); all of its columns come from the two complex children, L1 and L2.
        /// </summary>
        public static class ControllingComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument names the complex type by its path from the entity, with the
                // CLR type after '#'. nullable false means Controlling must not be null on an
                // entity.
                var controlling = declaringType.AddComplexProperty("Controlling",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType),
                    "Priletra.life.data.EntityClasses.Geldtransferlisten.Controlling#ControllingType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Controlling", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Controlling>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 0,
                    complexPropertyCount: 2);
                // complexType is the object the children attach to. L1 and L2 are therefore
                // members of Controlling and not of the entity itself.
                var complexType = controlling.ComplexType;

                // L1 and L2 share the CLR class ControllingLevelType. They still become two
                // separate complex types because their path-based names differ.
                L1ComplexProperty.Create(complexType);
                L2ComplexProperty.Create(complexType);

                // Each complex type repeats the entity's table and schema annotations, which keeps
                // its columns in Geldtransferlisten instead of a table of its own.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return controlling;
            }

            /// <summary>
            /// Builds L1, the first ControllingLevelType inside Controlling, with six nullable
            /// scalar properties.
            /// </summary>
            public static class L1ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The backing field is the explicitly named _l1 rather than an auto-property
                    // field. Through PreferField, EF reads and writes ControllingType._l1
                    // directly, so that field name must exist on the class.
                    var l1 = declaringType.AddComplexProperty("L1",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Geldtransferlisten.Controlling#ControllingType.L1#ControllingLevelType",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L1", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l1", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: false,
                        propertyCount: 6,
                        complexPropertyCount: 0);
                    var complexType = l1.ComplexType;

                    // Benutzer is a nullable string with no maxLength. Its backing field _benutzer
                    // is declared on ControllingLevelType and shared by L1 and L2.
                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // The ColumnName prefix keeps the levels apart inside one table. Benutzer maps
                    // to ControllingL1Benutzer under L1 and to ControllingL2Benutzer under L2, so
                    // the identical property names never collide.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL1Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // StatusDatum is an optional DateTime stored in ControllingL1StatusDatum.
                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL1StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // StatusProzent is an optional double. The model sets no range, so any double
                    // value the entity holds is written unchanged.
                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL1StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // StatusText is a nullable string without maxLength, so it is not
                    // length-limited in the model.
                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL1StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // StatusWert is an optional int mapped to ControllingL1StatusWert.
                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL1StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    // Termin is the sixth property, which brings L1 to the propertyCount of 6
                    // declared above.
                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL1Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QCASH");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    // Returns the L1 property; ControllingComplexProperty.Create ignores the
                    // result and relies on the complex type already holding it.
                    return l1;
                }
            }

            /// <summary>
            /// Builds L2, which mirrors L1 line for line except for the property name, the backing
            /// field _l2 and the ControllingL2 column prefix. Both levels use ControllingLevelType,
            /// so a property added to that class needs mapping in both builders.
            /// </summary>
            public static class L2ComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The type name ends in L2#ControllingLevelType, which separates it from the
                    // L1 complex type that has the same CLR class.
                    var l2 = declaringType.AddComplexProperty("L2",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        "Priletra.life.data.EntityClasses.Geldtransferlisten.Controlling#ControllingType.L2#ControllingLevelType",
                        typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetProperty("L2", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingType).GetField("_l2", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: false,
                        propertyCount: 6,
                        complexPropertyCount: 0);
                    var complexType = l2.ComplexType;

                    var benutzer = complexType.AddProperty(
                        "Benutzer",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_benutzer", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    // All six L2 columns use the ControllingL2 prefix, so they sit beside the L1
                    // columns in the same row without clashing.
                    benutzer.AddAnnotation("Relational:ColumnName", "ControllingL2Benutzer");
                    benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusDatum = complexType.AddProperty(
                        "StatusDatum",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusDatum.AddAnnotation("Relational:ColumnName", "ControllingL2StatusDatum");
                    statusDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusProzent = complexType.AddProperty(
                        "StatusProzent",
                        typeof(double?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusProzent", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusProzent.AddAnnotation("Relational:ColumnName", "ControllingL2StatusProzent");
                    statusProzent.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusText = complexType.AddProperty(
                        "StatusText",
                        typeof(string),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusText", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusText.AddAnnotation("Relational:ColumnName", "ControllingL2StatusText");
                    statusText.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var statusWert = complexType.AddProperty(
                        "StatusWert",
                        typeof(int?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("StatusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_statusWert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    statusWert.AddAnnotation("Relational:ColumnName", "ControllingL2StatusWert");
                    statusWert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var termin = complexType.AddProperty(
                        "Termin",
                        typeof(DateTime?),
                        propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetProperty("Termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ControllingLevelType).GetField("_termin", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                        propertyAccessMode: PropertyAccessMode.PreferField,
                        nullable: true);
                    termin.AddAnnotation("Relational:ColumnName", "ControllingL2Termin");
                    termin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    complexType.AddAnnotation("Relational:FunctionName", null);
                    complexType.AddAnnotation("Relational:Schema", "QCASH");
                    complexType.AddAnnotation("Relational:SqlQuery", null);
                    complexType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
                    complexType.AddAnnotation("Relational:ViewName", null);
                    complexType.AddAnnotation("Relational:ViewSchema", null);

                    // Returns the L2 property once its six members and its table annotations are
                    // in place.
                    return l2;
                }
            }
        }

        /// <summary>
        /// Builds TechDaten, a non-nullable complex property whose twelve scalar members all map to
        /// TechDaten-prefixed columns of the entity's table.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. The backing field
                // is the entity's auto-property field for TechDaten.
                var techDaten = declaringType.AddComplexProperty("TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Geldtransferlisten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("TechDaten", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<TechDaten>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 12,
                    complexPropertyCount: 0);
                var complexType = techDaten.ComplexType;

                // Archiviert is a required bool. Its sentinel false is the CLR default, so a new
                // entity that never sets it stores false.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is an optional DateTime, separate from the Archiviert flag; the
                // model does not tie the two together.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser is an optional string limited to 4 characters. The same limit
                // applies to ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable DateTime here. Its sentinel is
                // default(DateTime), 0001-01-01 with unspecified kind. No value generation is
                // configured, so EF sends whatever date the entity holds, including that default.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is required, because no nullable argument is given, while the other
                // three user columns in this type are optional.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is optional and maps to TechDatenGeaendertDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool with sentinel false, like Archiviert. The model
                // attaches no query filter or other rule to it.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum is an optional DateTime, set independently of the Geloescht flag.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string limited to 50 characters, the only TechDaten
                // string with a limit other than 4.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int. It has no foreign key or index in this model.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These are the same table and schema annotations as on the entity, so the twelve
                // TechDaten columns live in Geldtransferlisten.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Builds Zeitraum, a non-nullable complex property with the two optional DateTime members
        /// Bis and Von.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                var zeitraum = declaringType.AddComplexProperty("Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Geldtransferlisten.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetProperty("Zeitraum", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Geldtransferlisten).GetField("<Zeitraum>k__BackingField", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    propertyCount: 2,
                    complexPropertyCount: 0);
                var complexType = zeitraum.ComplexType;

                // The backing fields here are the lowercase bis and von, with no underscore
                // prefix, so the strings must match the field names on ZeitraumType exactly.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                // Bis maps to ZeitraumBis. The model sets no ordering rule between Bis and Von, so
                // either may be null or come before the other.
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von maps to ZeitraumVon and, like Bis, has no value generation.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The table annotations keep Zeitraum's two columns in Geldtransferlisten
                // alongside the other flattened complex members.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Geldtransferlisten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the Zeitraum property; Create ignores it because the entity type already
                // holds the complex property.
                return zeitraum;
            }
        }
    }
}
