/*
 * Registers the AuftraegeDebitoren entity with Entity Framework Core as a prebuilt runtime model,
 * so the mapping need not be worked out from conventions at startup. Create adds the five scalar
 * properties, the TechDaten complex property (through the nested TechDatenComplexProperty class),
 * the primary key on ID and one index per foreign-key column. CreateForeignKey1, CreateForeignKey2
 * and CreateForeignKey3 then link the type to Auftraege, KontakteAnsprechpartner and Kontakte,
 * adding navigations on both ends. CreateAnnotations attaches the table and schema mapping. The
 * foreign-key methods look up properties and keys by name, so Create must already have run on this
 * type and on each principal type.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builders that act on the RuntimeModel and RuntimeEntityType objects passed
    /// in, so the class keeps no state of its own between calls.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternal]
    public class AuftraegeDebitorenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and fills in its members in a fixed order: scalar
        /// properties first, then the complex property, then the key and indexes. The key and the
        /// indexes refer to the property objects captured in the local variables, so those
        /// properties must exist before the key and indexes are added. The caller supplies
        /// baseEntityType, and Create passes it through unchanged. The returned object is the one
        /// later handed to the CreateForeignKey methods and to CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot change tracking means EF keeps a copy of each loaded row's values and finds
            // changes by comparing against that copy, so the entity class does not have to raise
            // change notifications.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AuftraegeDebitoren",
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                5,
                1,
                6,
                0,
                0,
                3,
                3,
                0,
                1,
                0);

            // ID is the only property here whose value is produced on insert. EF treats the
            // sentinel 0 as "not set": a new row with ID 0 is inserted without an ID, and the
            // value the database assigns, for example 17, is written back through the
            // auto-property backing field. PropertySaveBehavior.Throw makes a save fail if ID has
            // been changed on an entity that is already stored.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);

            // IdentityColumn tells the SQL Server provider that the database fills ID from an
            // identity column, which matches the OnAdd setting above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AuftragID is the non-nullable foreign key to Auftraege (see CreateForeignKey1).
            // ValueGenerated.Never means EF sends whatever value the object holds, including 0, so
            // the caller or navigation fix-up must set it.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("AuftragID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<AuftragID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);

            // Strategy None keeps the SQL Server provider from treating this int column as an
            // identity column. The same annotation is repeated for every other non-key property
            // below.
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DebitorAnsprechpartnerID is the only nullable foreign key on the entity, so a row
            // may exist without a contact person. A null sentinel means an unset value is simply
            // null.
            var debitorAnsprechpartnerID = runtimeEntityType.AddProperty(
                "DebitorAnsprechpartnerID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("DebitorAnsprechpartnerID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<DebitorAnsprechpartnerID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);

            debitorAnsprechpartnerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DebitorID is the required foreign key to Kontakte (see CreateForeignKey3). As a
            // non-nullable int it cannot express "no debtor", which matches required: true there.
            var debitorID = runtimeEntityType.AddProperty(
                "DebitorID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("DebitorID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<DebitorID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);

            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain bool column with false as its default and sentinel. Nothing in this mapping
            // restricts how many rows for one AuftragID may hold true.
            var istPrimaer = runtimeEntityType.AddProperty(
                "IstPrimaer",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("IstPrimaer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<IstPrimaer>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: false);

            istPrimaer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The TechDaten columns belong to the same table row as the entity, so the complex
            // property is added here, before the key, while the entity type is still being filled.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of ID alone. The foreign-key methods of other entity types that
            // point at this one find it by looking up the ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Marking the key as primary is what makes ID the row identity that EF uses for
            // tracking and for the identity-column insert behaviour set above.
            runtimeEntityType.SetPrimaryKey(key);

            // Each of the three foreign-key columns gets its own single-column index, so lookups
            // of all rows for one Auftrag, contact person or debtor can use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { debitorAnsprechpartnerID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { debitorID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links AuftragID to the ID key of Auftraege and adds navigations on both ends. It relies
        /// on Create having added AuftragID here and on the principal type already having a key on
        /// its ID property. The returned foreign key object is the same one that both navigations
        /// are attached to.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade together with required: true means a row cannot exist without its Auftrag,
            // and deleting an Auftrag also deletes its AuftraegeDebitoren rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent: true puts this reference navigation on AuftraegeDebitoren itself, so
            // each row points to exactly one Auftrag.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("Auftrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<Auftrag>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse side: each Auftraege object exposes its rows as a List named Debitoren.
            // Because both navigations share the same foreign key, EF keeps the collection, the
            // reference and AuftragID consistent during fix-up.
            var debitoren = principalEntityType.AddNavigation("Debitoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AuftraegeDebitoren>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Debitoren", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Debitoren>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the optional DebitorAnsprechpartnerID to the ID key of KontakteAnsprechpartner. It
        /// needs the same precondition as CreateForeignKey1: Create must have run on this type and
        /// on the principal type.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // There is no required flag and the column is nullable, so the relationship is
            // optional. With ClientSetNull, EF sets DebitorAnsprechpartnerID to null on tracked
            // rows when their contact person is deleted, while the database itself is not told to
            // cascade.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorAnsprechpartnerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation from the row to its contact person. It is null whenever
            // DebitorAnsprechpartnerID is null.
            var debitorAnsprechpartner = declaringEntityType.AddNavigation("DebitorAnsprechpartner",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("DebitorAnsprechpartner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<DebitorAnsprechpartner>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // A collection named AuftraegeDebitoren is placed on KontakteAnsprechpartner here and
            // on Kontakte in CreateForeignKey3. The name repeats, but each collection sits on a
            // different principal type, so the two do not collide.
            var auftraegeDebitoren = principalEntityType.AddNavigation("AuftraegeDebitoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AuftraegeDebitoren>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("AuftraegeDebitoren", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<AuftraegeDebitoren>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links DebitorID to the ID key of Kontakte. Like the other two methods, it finds every
        /// property and key by name, so the names used here must match those registered in the
        /// Create methods.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Uses the same required-and-cascade pairing as the Auftrag link: deleting a Kontakte
            // row also deletes every AuftraegeDebitoren row that references it as debtor.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from the row to its debtor contact, typed as Kontakte and
            // stored in the auto-property backing field.
            var debitor = declaringEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("Debitor", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<Debitor>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Kontakte. A Kontakte object can reach AuftraegeDebitoren rows
            // through this collection, and a KontakteAnsprechpartner object through its own
            // collection, because they are separate foreign keys.
            var auftraegeDebitoren = principalEntityType.AddNavigation("AuftraegeDebitoren",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.AuftraegeDebitoren>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("AuftraegeDebitoren", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<AuftraegeDebitoren>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to the entity type as annotations. It is kept apart from
        /// Create and takes only the entity type that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All columns, including the TechDaten ones, live in the QCASH schema. The complex
            // type below repeats the same schema and table name.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AuftraegeDebitoren");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider does not use a plain OUTPUT clause to read back
            // database-produced values such as the identity ID after an insert, and uses another
            // statement shape instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the builder for the TechDaten complex property. It is kept in a nested class so
        /// that Create can add the twelve bookkeeping columns with a single call.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of the given entity type, then adds its twelve
            /// scalar members to the resulting complex type. Each member is mapped to a column
            /// named with the TechDaten prefix in the owning table. The method returns the complex
            /// property; Create does not use the return value.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount: 12 matches the twelve AddProperty calls below (Archiviert through
                // V5ID). The name string identifies this complex type by its owning entity and
                // property path.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.AuftraegeDebitoren.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // The members are added to the complex type rather than to the entity type. That
                // is why each needs an explicit column name, so that it lands in the entity's
                // table next to the entity's own columns.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // The backing fields here are explicitly named fields such as _archiviert, not
                // auto-property fields, so EF reads and writes them directly when it materialises
                // or saves a row.
                var techDatenArchiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);

                // The TechDaten prefix keeps these column names apart from the entity's own
                // columns in the shared table; for example, Archiviert becomes
                // TechDatenArchiviert.
                techDatenArchiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                techDatenArchiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This timestamp is nullable, so a row that was never archived can keep it empty.
                // The other nullable timestamps for changes and deletions follow the same pattern.
                var techDatenArchiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);

                techDatenArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                techDatenArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns are capped at four characters. A five-character value such as
                // ABCDE therefore does not fit the column, while ABCD does.
                var techDatenArchiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);

                techDatenArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                techDatenArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable timestamp. Its sentinel is the minimum
                // DateTime (year 1, month 1, day 1), which EF treats as "not set"; with
                // ValueGenerated.Never, that value is still sent unless the caller fills it in.
                var techDatenErstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

                techDatenErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                techDatenErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns, ErstelltUser has no nullable flag, so the column
                // is mapped as required, while keeping the same four-character limit.
                var techDatenErstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);

                techDatenErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                techDatenErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable timestamp that can stay empty until the row is changed.
                var techDatenGeaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);

                techDatenGeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                techDatenGeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);

                techDatenGeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                techDatenGeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a stored bool flag with false as sentinel. Nothing in this mapping
                // filters queries on it, so rows flagged true are still returned unless a query
                // excludes them.
                var techDatenGeloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);

                techDatenGeloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                techDatenGeloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    nullable: true);

                techDatenGeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                techDatenGeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var techDatenGeloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);

                techDatenGeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                techDatenGeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null. It is the only TechDaten
                // string member whose length differs from four.
                var techDatenV5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 50);

                techDatenV5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                techDatenV5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no explicit sentinel, so null stands for "no value".
                var techDatenV5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);

                techDatenV5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                techDatenV5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations map the complex type itself to the same QCASH schema and
                // AuftraegeDebitoren table as the entity. If the entity's table name is changed,
                // this mapping has to change too, or the entity and its TechDaten columns would
                // point at different tables.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AuftraegeDebitoren");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property to the caller, which is Create in this class.
                return runtimeComplexProperty;
            }
        }
    }
}

#pragma warning restore 219, 612, 618
