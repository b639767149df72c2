/*
 * Builds the Entity Framework Core runtime metadata for RechnungenZahlungen rows: seven scalar
 * properties, the TechDaten complex property, a primary key on ID, two indexes, two foreign keys
 * with navigations on both ends, and the table mapping. Create must run first, because
 * CreateForeignKey1 and CreateForeignKey2 look up KontoumsatzID and RechnungID by name on the type
 * it returns. Each foreign-key method also needs a principal type that already has a key on its ID
 * property. That principal must be BankverbindungenUmsätze or Rechnungen, since the inverse
 * navigations are found by reflection on those classes. CreateAnnotations maps the type to table
 * RechnungenZahlungen in schema QCASH, and TechDatenComplexProperty places its twelve values in
 * prefixed columns of that same table.
 */
namespace Priletra.life.data.CompiledModels
{
    using System.Reflection;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.Versioning;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Metadata.Internal;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;

    /// <summary>
    /// Keeps no state of its own: every method works only on the RuntimeModel or RuntimeEntityType
    /// instances passed in, so the caller decides the call order.
    /// </summary>
    [EntityFrameworkInternal]
    public class RechnungenZahlungenEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and adds its scalar properties, complex property,
        /// key and indexes, but no foreign keys or navigations. baseEntityType is null unless the
        /// caller passes one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections in advance and match what is added: seven
            // scalar properties below, two navigations and two foreign keys from the
            // CreateForeignKey methods, two indexes, one key and the single complex property
            // TechDaten. When a member is added or removed, the matching count should be changed
            // with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.RechnungenZahlungen",
                typeof(RechnungenZahlungen),
                baseEntityType,
                propertyCount: 7,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                keyCount: 1,
                complexPropertyCount: 1);

            // ID is filled by the database on insert. Sentinel 0 means an ID of 0 counts as not
            // set, so a new entity with ID 0 leaves the value to the identity column, while a
            // nonzero ID is included in the insert as given. After saving, changing ID throws
            // because afterSaveBehavior is Throw.
            var id = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // Maps ID to a SQL Server IDENTITY column, which is where the OnAdd value comes from
            // and is read back after insert.
            id.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Bemerkungen is an optional string. PreferField makes EF Core read and write the
            // auto-property backing field directly, so any logic in the property accessors is
            // skipped when entities are loaded or tracked.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            // Strategy None keeps SQL Server from generating values for this column. Every other
            // scalar and complex member below carries the same annotation with the same effect.
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Betrag is a required decimal. Its sentinel 0.0m only marks the CLR default, because
            // the value is never generated.
            var betrag = runtimeEntityType.AddProperty(
                "Betrag",
                typeof(decimal),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Betrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0.0m);
            // The column type allows 18 digits, 2 of them after the point, so the largest storable
            // magnitude is 9999999999999999.99, and a value such as 12.345 cannot keep its third
            // decimal in this column.
            betrag.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Datum is a non-nullable DateTime whose sentinel is the default DateTime value. An
            // entity saved without setting Datum therefore writes that default rather than NULL.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Datum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable, so a row can exist with no linked BankverbindungenUmsätze. This is the
            // column behind the optional foreign key built in CreateForeignKey1.
            var kontoumsatzID = runtimeEntityType.AddProperty(
                "KontoumsatzID",
                typeof(int?),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("KontoumsatzID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<KontoumsatzID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            kontoumsatzID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable int that backs the required foreign key in CreateForeignKey2, so every
            // row must point at an existing Rechnungen row when saved.
            var rechnungID = runtimeEntityType.AddProperty(
                "RechnungID",
                typeof(int),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("RechnungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<RechnungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            rechnungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Stored as a plain int column. No value converter is attached here, so whatever the
            // property holds is written as its integer value.
            var zahlungsweise = runtimeEntityType.AddProperty(
                "Zahlungsweise",
                typeof(int),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Zahlungsweise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Zahlungsweise>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            zahlungsweise.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property while the type is being built. The returned
            // object is not kept, because it stays reachable through the entity type.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key must be created after ID exists, since it takes the property object itself.
            // The FindKey calls in other entity types' foreign-key methods resolve against this
            // key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            // Both indexes are unnamed and non-unique, one for each foreign-key column, so many
            // payments may share a KontoumsatzID or a RechnungID.
            var index = runtimeEntityType.AddIndex(
                new[] { kontoumsatzID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { rechnungID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links KontoumsatzID to the ID key of the BankverbindungenUmsätze type passed as
        /// principalEntityType, then adds the navigations on both ends. It must run after Create
        /// and after the principal's key exists, or the FindProperty and FindKey lookups have
        /// nothing to find.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Not marked required, which matches the nullable KontoumsatzID. With ClientSetNull,
            // deleting a tracked principal makes EF Core set KontoumsatzID to null on tracked
            // dependents in memory, while the database relationship itself is given no set-null
            // action.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontoumsatzID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side. The lookup flags include NonPublic, so a
            // non-public Kontoumsatz property or backing field is also found.
            var kontoumsatz = declaringEntityType.AddNavigation("Kontoumsatz",
                runtimeForeignKey,
                onDependent: true,
                typeof(BankverbindungenUmsätze),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Kontoumsatz", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Kontoumsatz>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // Inverse collection on BankverbindungenUmsätze, typed as List of RechnungenZahlungen.
            // Together with Kontoumsatz it forms one relationship, so fixing up one side updates
            // the other for tracked entities.
            var rechnungenZahlungen = principalEntityType.AddNavigation("RechnungenZahlungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<RechnungenZahlungen>),
                propertyInfo: typeof(BankverbindungenUmsätze).GetProperty("RechnungenZahlungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BankverbindungenUmsätze).GetField("<RechnungenZahlungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // Returned so the caller can keep the foreign key. The navigations are already
            // attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, for RechnungID against the ID key of the Rechnungen
        /// type passed as principalEntityType, with Rechnung and Zahlungen as the navigation pair.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true agrees with the non-nullable RechnungID. With Cascade, deleting a
            // Rechnungen row also deletes its RechnungenZahlungen rows, so a payment never
            // outlives the row it points to.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("RechnungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from each payment to its Rechnungen entity, stored through its
            // backing field because of PreferField.
            var rechnung = declaringEntityType.AddNavigation("Rechnung",
                runtimeForeignKey,
                onDependent: true,
                typeof(Rechnungen),
                propertyInfo: typeof(RechnungenZahlungen).GetProperty("Rechnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(RechnungenZahlungen).GetField("<Rechnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            // Collection of payments on Rechnungen. It is declared as List of RechnungenZahlungen,
            // so the Zahlungen property on Rechnungen must be compatible with that type.
            var zahlungen = principalEntityType.AddNavigation("Zahlungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<RechnungenZahlungen>),
                propertyInfo: typeof(Rechnungen).GetProperty("Zahlungen", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Zahlungen>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        ///     The annotations on the <see cref="RuntimeEntityType" />.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Each null annotation states that the type is mapped to neither a function, a SQL
            // query nor a view, leaving the table below as the only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "RechnungenZahlungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause turned off, the SQL Server provider reads back
            // store-generated values such as ID on insert without using OUTPUT.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Holds the builder for the TechDaten complex property. It is called from Create before
        /// the key is added.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten and its twelve properties to the entity type, then returns the
            /// complex property. No columns or tables are created for it outside the entity's
            /// table.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. The complex type's
                // name joins the owning property path with the CLR type after the # sign, which
                // keeps it distinct from TechDatenType used in other entities.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.RechnungenZahlungen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(RechnungenZahlungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(RechnungenZahlungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);
                // Every member of TechDaten is added to this complex type, not to the entity type,
                // so none of them count toward the entity's propertyCount of 7.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Unlike the auto-properties of the entity, TechDatenType members use explicitly
                // named private fields such as _archiviert. No propertyAccessMode is given here,
                // so Archiviert uses the model's default access mode.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                // The TechDaten prefix keeps complex-type columns apart from entity columns in the
                // shared table. Renaming a member still leaves this explicit column name
                // unchanged.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date that pairs with Archiviert. The shown code does not require it to
                // be set when Archiviert is true.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits the column to four characters, so a five-character user value
                // cannot be stored. The same limit applies to every *User member here.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime like Datum on the entity. Its sentinel is the default DateTime
                // value, so an unset value is written as that default.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only User member without nullable: true, so ErstelltUser is required and,
                // like the others, limited to four characters.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional, like ArchiviertDatum. A row that has never been changed can keep NULL
                // here.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Configured like Archiviert: non-nullable bool with sentinel false and no
                // explicit access mode. Setting it to true only writes the column and does not
                // delete the row.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date that pairs with Geloescht, with no link to Geloescht enforced in
                // this metadata.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only string here with a limit of 50 characters rather than 4. It is
                // optional.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int with no generation strategy, so the value is written exactly as the
                // entity holds it.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Repeats the entity's table mapping on the complex type, so its columns resolve
                // to table RechnungenZahlungen in schema QCASH. If the entity's table or schema is
                // changed in CreateAnnotations, these values must be changed too.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "RechnungenZahlungen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned for callers that need it; Create ignores the result because the complex
                // property is already attached to declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
