/*
 * Builds the Entity Framework Core runtime description of the BuchungslistenBuchungen entity. It
 * covers 13 scalar properties, the TechDaten complex property with its 12 columns, the primary key
 * on ID, 3 non-unique indexes, 3 foreign keys with navigations on both sides, and the table
 * mapping. Create must run for this type first, because the CreateForeignKey methods look up
 * BuchungslisteID, LeistungsartID and LeistungsfaktorID by name on the type Create registered.
 * Those methods also need each principal type to already have a key on ID. The methods share no
 * state of their own: each one writes into the RuntimeModel or RuntimeEntityType passed in, and
 * each property is bound to both its public CLR property and a field found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The class has only static members and keeps nothing between calls, so everything it builds
    /// lives in the model objects handed to its methods.
    /// </summary>
    [EntityFrameworkInternal]
    public class BuchungslistenBuchungenEntityType
    {
        /// <summary>
        /// Registers the entity type with its scalar properties, complex property, key and indexes,
        /// then returns it so the caller can later pass it to the CreateForeignKey methods and
        /// CreateAnnotations. baseEntityType defaults to null, so the type has no inheritance
        /// parent unless the caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts presize the type and must stay in step with what is added. There are 13
            // AddProperty calls below, 1 complex property and 3 indexes. There are 3 foreign keys
            // with 3 navigations on this side (Buchungsliste, Leistungsart, Leistungsfaktor) and 1
            // key. Adding or removing a member means updating the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.BuchungslistenBuchungen",
                typeof(BuchungslistenBuchungen),
                baseEntityType,
                propertyCount: 13,
                complexPropertyCount: 1,
                navigationCount: 3,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID is assigned on insert. With sentinel 0, an added entity whose ID is still 0 gets
            // its value from the database, while a nonzero ID is sent as given. afterSaveBehavior
            // Throw makes EF raise an error if ID is changed on an entity that has already been
            // saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<ID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy is where the insert-time value of ID comes from; ID is
            // also the only column of the primary key set further down.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Anzahl is a non-nullable double whose sentinel 0.0 is the CLR default, the value EF
            // treats as unset; ValueGenerated.Never leaves it entirely to the application.
            var anzahl = runtimeEntityType.AddProperty(
                "Anzahl",
                typeof(double),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Anzahl", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Anzahl>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            // The None strategy recurs on every plain column: it tells the SQL Server provider to
            // apply no identity or sequence generation to that column.
            anzahl.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Betrag follows the same rules as Anzahl: a required double with sentinel 0.0.
            var betrag = runtimeEntityType.AddProperty(
                "Betrag",
                typeof(double),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Betrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Betrag>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0.0);
            betrag.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BezugLfdNr is an int? with nullable true and no sentinel argument, so null is both
            // allowed in the column and the unset value; unlike LfdNr it may be missing on a row.
            var bezugLfdNr = runtimeEntityType.AddProperty(
                "BezugLfdNr",
                typeof(int?),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("BezugLfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<BezugLfdNr>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never);
            bezugLfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // BuchungslisteID is the column behind CreateForeignKey1, whose FindProperty lookup
            // uses this exact name string. As a non-nullable int it ties every row to one
            // Buchungslisten row.
            var buchungslisteID = runtimeEntityType.AddProperty(
                "BuchungslisteID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("BuchungslisteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<BuchungslisteID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            buchungslisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Buchungstext may be null and has no maxLength, so this model puts no length limit on
            // it.
            var buchungstext = runtimeEntityType.AddProperty(
                "Buchungstext",
                typeof(string),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Buchungstext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Buchungstext>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            buchungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The sentinel 1/1/0001 00:00 equals default(DateTime), so a Datum never assigned in
            // code matches the sentinel; the property itself is non-nullable.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(DateTime),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Datum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Datum>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Gegenkonto is a plain required int with no foreign key or index in this model,
            // unlike the three ID columns.
            var gegenkonto = runtimeEntityType.AddProperty(
                "Gegenkonto",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Gegenkonto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Gegenkonto>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            gegenkonto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LeistungsartID is the foreign-key column for CreateForeignKey2 and is indexed by
            // index0 below.
            var leistungsartID = runtimeEntityType.AddProperty(
                "LeistungsartID",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("LeistungsartID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<LeistungsartID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Property and column names differ here: LeistungsartID is stored in column
            // KostenartID, so raw SQL must use the column name while LINQ queries use the property
            // name.
            leistungsartID.AddAnnotation("Relational:ColumnName", "KostenartID");
            leistungsartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // LeistungsfaktorID is nullable, which makes the third relationship optional; a row
            // with null here has no Leistungsfaktor.
            var leistungsfaktorID = runtimeEntityType.AddProperty(
                "LeistungsfaktorID",
                typeof(int?),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("LeistungsfaktorID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<LeistungsfaktorID>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                sentinel: null);
            // Stored in column KostenfaktorID rather than LeistungsfaktorID, the same
            // property-to-column split as with LeistungsartID above.
            leistungsfaktorID.AddAnnotation("Relational:ColumnName", "KostenfaktorID");
            leistungsfaktorID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No key or index in this model covers LfdNr, so the model itself puts no uniqueness
            // rule on it.
            var lfdNr = runtimeEntityType.AddProperty(
                "LfdNr",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<LfdNr>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SH has no nullable flag, so the model describes it as a required string of at most
            // one character (maxLength 1).
            var sH = runtimeEntityType.AddProperty(
                "SH",
                typeof(string),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("SH", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<SH>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                maxLength: 1);
            sH.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Status is a plain int with sentinel 0; no value converter is attached, so the number
            // is stored as it is.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Status>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds the TechDaten complex property, whose twelve properties become columns of this
            // same table rather than a separate entity. It counts as the single complex property
            // declared in AddEntityType, not toward the thirteen scalar ones.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the iD object returned above, so it has to come after the
            // properties. The CreateForeignKey methods find principal keys the same way, through
            // FindKey on an ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // Making this key primary is what lets EF track and identify each row by ID.
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on BuchungslisteID, the column behind the first foreign key.
            // index0 and index1 below cover the other two foreign-key columns in the same way.
            var index = runtimeEntityType.AddIndex(
                new[] { buchungslisteID },
                unique: false);

            // Index on LeistungsartID, the column behind CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { leistungsartID },
                unique: false);

            // Index on the nullable LeistungsfaktorID, the column behind CreateForeignKey3.
            var index1 = runtimeEntityType.AddIndex(
                new[] { leistungsfaktorID },
                unique: false);

            // Returned with no foreign keys yet; the caller adds them through the CreateForeignKey
            // methods once the principal types exist in the model.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BuchungslisteID to the ID key of the principal passed in, which the navigation
        /// types show must be the Buchungslisten entity type. Cascade with required true means
        /// deleting a Buchungslisten row also deletes its BuchungslistenBuchungen rows, and a row
        /// cannot be saved without a parent.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey look up members by name. The null-forgiving operators
            // assume that Create has already added BuchungslisteID and that the principal already
            // has a key on ID, which is why call order matters.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BuchungslisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side: each BuchungslistenBuchungen points to
            // one Buchungsliste, bound to that auto-property's backing field.
            var buchungsliste = declaringEntityType.AddNavigation("Buchungsliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(Buchungslisten),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Buchungsliste", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Buchungsliste>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Inverse collection Buchungen on Buchungslisten, typed List<BuchungslistenBuchungen>;
            // EF fills it with the rows whose BuchungslisteID equals that list's ID.
            var buchungen = principalEntityType.AddNavigation("Buchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BuchungslistenBuchungen>),
                propertyInfo: typeof(Buchungslisten).GetProperty("Buchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Buchungslisten).GetField("<Buchungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, applied to LeistungsartID against the Leistungsarten
        /// key on ID. The relationship is required and cascading, so deleting a Leistungsarten row
        /// also removes every BuchungslistenBuchungen row that refers to it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The lookup uses the property name LeistungsartID, not the column name KostenartID
            // set in Create.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LeistungsartID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation from each row to its single Leistungsarten entity.
            var leistungsart = declaringEntityType.AddNavigation("Leistungsart",
                runtimeForeignKey,
                onDependent: true,
                typeof(Leistungsarten),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Leistungsart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Leistungsart>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // On Leistungsarten the inverse collection is named BuchungslistenBuchungen.
            // CreateForeignKey3 uses the same navigation name on AufträgeLeistungsfaktoren, which
            // works because the two navigations sit on different types.
            var buchungslistenBuchungen = principalEntityType.AddNavigation("BuchungslistenBuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BuchungslistenBuchungen>),
                propertyInfo: typeof(Leistungsarten).GetProperty("BuchungslistenBuchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Leistungsarten).GetField("<BuchungslistenBuchungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional relationship: there is no required flag, and LeistungsfaktorID is nullable.
        /// ClientSetNull means that when a tracked AufträgeLeistungsfaktoren is deleted, EF sets
        /// LeistungsfaktorID to null on the tracked rows that reference it instead of deleting
        /// them. Rows not loaded into the context are left to the database's own constraint.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("LeistungsfaktorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference to the AufträgeLeistungsfaktoren row; it stays null whenever
            // LeistungsfaktorID is null.
            var leistungsfaktor = declaringEntityType.AddNavigation("Leistungsfaktor",
                runtimeForeignKey,
                onDependent: true,
                typeof(AufträgeLeistungsfaktoren),
                propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("Leistungsfaktor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BuchungslistenBuchungen).GetField("<Leistungsfaktor>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Inverse collection on AufträgeLeistungsfaktoren; it holds only rows whose
            // LeistungsfaktorID is set to that entity's ID.
            var buchungslistenBuchungen = principalEntityType.AddNavigation("BuchungslistenBuchungen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<BuchungslistenBuchungen>),
                propertyInfo: typeof(AufträgeLeistungsfaktoren).GetProperty("BuchungslistenBuchungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AufträgeLeistungsfaktoren).GetField("<BuchungslistenBuchungen>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the type to table BuchungslistenBuchungen in schema QCASH. The null FunctionName,
        /// SqlQuery, ViewName and ViewSchema entries mean the type maps to that table alone, not to
        /// a function, query or view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "BuchungslistenBuchungen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause set to false, SQL Server saves do not use an OUTPUT clause
            // to read back the identity value of inserted rows, and EF fetches it by other
            // statements instead. SQL Server restricts OUTPUT without INTO on tables that have
            // triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Describes TechDaten, a TechDatenType value stored inline in each BuchungslistenBuchungen
        /// row; the outer Create calls it once per model.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Returns the complex property after adding its twelve properties to its ComplexType;
            /// propertyCount 12 must match those AddProperty calls.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's name within the model, built from the
                // entity name, the property name and, after '#', the CLR type name.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.BuchungslistenBuchungen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(BuchungslistenBuchungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(BuchungslistenBuchungen).GetField("<TechDaten>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Every property below is added to this ComplexType, not to the entity type
                // itself, so FindProperty on the entity does not return them.
                var complexType = techDaten.ComplexType;

                // Unlike the entity's own properties, these bind to explicitly named private
                // fields such as _archiviert rather than auto-property backing fields; renaming
                // such a field makes GetField return null here.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                // Each column name prefixes TechDaten to the property name, so Archiviert is
                // stored in column TechDatenArchiviert beside the entity's own columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum, GeaendertDatum and GeloeschtDatum are DateTime? and may be
                // null; only ErstelltDatum below is a non-nullable DateTime.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The four user columns hold at most four characters each; ArchiviertUser,
                // GeaendertUser and GeloeschtUser also allow null.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum uses the default(DateTime) sentinel, the same as Datum on the
                // entity.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser has no nullable flag, so unlike the other three user columns it is
                // required, still capped at four characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, stored in column TechDatenGeaendertDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, like Archiviert, is a non-nullable bool whose sentinel false is the
                // CLR default.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, stored in column TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters and may be null.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int with no sentinel, so null is its unset value.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    valueGenerated: ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats schema QCASH and table BuchungslistenBuchungen from
                // CreateAnnotations, so its columns map into the owning entity's table. A change
                // to the table or schema there must be made here too.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "BuchungslistenBuchungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }
    }
}
