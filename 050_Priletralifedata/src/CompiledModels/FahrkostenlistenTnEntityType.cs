/*
 * Describes the FahrkostenlistenTn entity to an Entity Framework Core RuntimeModel. It covers
 * eleven scalar properties, two complex properties stored as prefixed columns of the same table, a
 * primary key on ID, one index per foreign-key column, three foreign keys with navigations on both
 * ends, and the mapping to table QCASH.FahrkostenlistenTn. Create must run first, because the
 * three CreateForeignKey methods look up FahrkostenlisteID, PersonID and TeilnahmeverlaufID by
 * name. Each foreign-key method also needs its principal entity type already built with a key on
 * its ID property. CreateAnnotations then adds table-level annotations to the type Create
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static holder for the metadata-building methods of FahrkostenlistenTn. The attribute marks
    /// it as Entity Framework internal API, so application code is not meant to call it directly.
    /// </summary>
    [EntityFrameworkInternal]
    public class FahrkostenlistenTnEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and returns it, so the caller can hand it to the
        /// foreign-key and annotation methods. baseEntityType stays null unless the entity is part
        /// of an inheritance hierarchy.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Most of these counts can be checked against this class: eleven AddProperty calls
            // below, two complex properties, three indexes, one key, and three foreign keys in the
            // CreateForeignKey methods. Adding or removing a member means keeping these numbers in
            // step.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.FahrkostenlistenTn",
                typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn),
                baseEntityType,
                indexerPropertyInfo: null,
                propertyCount: 11,
                complexPropertyCount: 2,
                navigationCount: 5,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // Each property is bound both to the public CLR property and to its auto-property
            // backing field, here <ID>k__BackingField. DeclaredOnly restricts the lookup to
            // members declared on FahrkostenlistenTn itself, not inherited ones. The
            // null-forgiving operator only silences the warning: a renamed property yields null
            // here rather than an exception at this line.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn lets SQL Server assign ID on insert. With ValueGenerated.OnAdd and
            // sentinel 0 above, an entity added with ID 0 gets its key from the database, while a
            // non-zero ID is sent as is. Because afterSaveBehavior is Throw, changing ID on an
            // already saved entity makes SaveChanges throw.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // AnzahlArbeitstage is a required int with no value generation, so whatever the entity
            // holds, including 0, is written to the column unchanged.
            var anzahlArbeitstage = runtimeEntityType.AddProperty(
                "AnzahlArbeitstage",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("AnzahlArbeitstage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<AnzahlArbeitstage>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Strategy None keeps SQL Server from treating this int column as an identity column.
            // The same annotation on every property below has the same meaning.
            anzahlArbeitstage.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bemerkungen is optional text with no maximum length, so the SQL Server provider maps
            // it to nvarchar(max) by default.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften has the same shape as Bemerkungen: nullable and unbounded.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FahrkostenlisteID is required and is the dependent column of the foreign key built
            // in CreateForeignKey1. It must hold the ID of a Fahrkostenlisten row, or be filled in
            // by EF when the Fahrkostenliste navigation is set to a tracked list.
            var fahrkostenlisteID = runtimeEntityType.AddProperty(
                "FahrkostenlisteID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("FahrkostenlisteID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<FahrkostenlisteID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            fahrkostenlisteID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The property name contains a non-ASCII letter. The reflection lookups, any
            // FindProperty call and the default column name all have to use exactly this spelling.
            var fehlzeitBegründung = runtimeEntityType.AddProperty(
                "FehlzeitBegründung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("FehlzeitBegründung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<FehlzeitBegründung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            fehlzeitBegründung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GesamtFahrkosten is an optional decimal, so null (no amount stored) stays distinct
            // from 0.
            var gesamtFahrkosten = runtimeEntityType.AddProperty(
                "GesamtFahrkosten",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("GesamtFahrkosten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<GesamtFahrkosten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // decimal(18,2) keeps two places after the point and at most sixteen digits before it
            // (18 minus 2). For example, 12.345 cannot be stored with its third decimal digit.
            gesamtFahrkosten.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            gesamtFahrkosten.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GesamtVerpflKosten uses the same nullable decimal(18,2) mapping as GesamtFahrkosten.
            var gesamtVerpflKosten = runtimeEntityType.AddProperty(
                "GesamtVerpflKosten",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("GesamtVerpflKosten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<GesamtVerpflKosten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            gesamtVerpflKosten.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            gesamtVerpflKosten.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Gesamtsumme is a column of its own. This mapping does not derive it from the two
            // amounts above, so its value is whatever the entity holds when saved.
            var gesamtsumme = runtimeEntityType.AddProperty(
                "Gesamtsumme",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Gesamtsumme", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Gesamtsumme>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            gesamtsumme.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            gesamtsumme.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // PersonID is required and is the dependent column of the PersonenBase foreign key
            // created in CreateForeignKey2.
            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is int?, so a row can exist without a Teilnahmeverlauf. This
            // nullability matches the optional foreign key in CreateForeignKey3.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar ones and before the key. Their
            // members become extra columns of this same table, not separate entities with keys of
            // their own.
            TechDatenComplexProperty.Create(runtimeEntityType);
            // Zeitraum contributes the ZeitraumVon and ZeitraumBis columns.
            ZeitraumComplexProperty.Create(runtimeEntityType);

            // The primary key is ID alone. The local iD variable is used instead of a name lookup
            // because the property was created just above.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index per foreign-key column, so filtering by FahrkostenlisteID,
            // PersonID or TeilnahmeverlaufID is indexed. These are the three indexes announced in
            // AddEntityType.
            var index = runtimeEntityType.AddIndex(
                new[] { fahrkostenlisteID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { personID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The returned type still has no foreign keys or table annotations. Those are added by
            // the other methods of this class.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links FahrkostenlisteID to the ID key of the Fahrkostenlisten type passed as principal,
        /// and adds a navigation on each end. The foreign key itself is returned to the caller.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade with required true means deleting a Fahrkostenlisten row also deletes all of
            // its FahrkostenlistenTn rows. Both lookups use the null-forgiving operator, so they
            // expect Create and the principal's own key setup to have already run.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("FahrkostenlisteID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // onDependent true puts this reference navigation on FahrkostenlistenTn, giving each
            // row its single parent list.
            var fahrkostenliste = declaringEntityType.AddNavigation("Fahrkostenliste",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Fahrkostenlisten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Fahrkostenliste", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Fahrkostenliste>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse collection on Fahrkostenlisten is named Personen but holds
            // FahrkostenlistenTn items. Its declared type List<FahrkostenlistenTn> is what EF
            // fills with the loaded dependents of that list.
            var personen = principalEntityType.AddNavigation("Personen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FahrkostenlistenTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Fahrkostenlisten).GetProperty("Personen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Fahrkostenlisten).GetField("<Personen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, here for PersonID against the ID key of PersonenBase.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Cascade and required: deleting a PersonenBase row removes every FahrkostenlistenTn
            // row that refers to it, across all lists.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PersonID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // The reference navigation Person is typed PersonenBase, matching the principal type
            // this method expects.
            var person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Person", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Person>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // PersonenBase exposes the inverse collection as FahrkostenlistenTn. Teilnahmeverlauf
            // uses the same navigation name in CreateForeignKey3, which is allowed because each
            // belongs to a different principal type.
            var fahrkostenlistenTn = principalEntityType.AddNavigation("FahrkostenlistenTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FahrkostenlistenTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("FahrkostenlistenTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<FahrkostenlistenTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only optional relationship of the three: it links the nullable TeilnahmeverlaufID to
        /// the ID key of Teilnahmeverlauf.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull with required false: deleting a tracked Teilnahmeverlauf makes EF set
            // TeilnahmeverlaufID to null on the dependents it tracks, rather than deleting them.
            // The database is given no cascade action, so dependent rows EF does not track can
            // make that delete fail.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: false);

            // Reference navigation from FahrkostenlistenTn. It stays null for rows whose
            // TeilnahmeverlaufID is null.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Teilnahmeverlauf, typed like the other two collections as
            // List<FahrkostenlistenTn>.
            var fahrkostenlistenTn = principalEntityType.AddNavigation("FahrkostenlistenTn",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.FahrkostenlistenTn>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("FahrkostenlistenTn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<FahrkostenlistenTn>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table FahrkostenlistenTn in schema QCASH. The null function, SQL
        /// query and view annotations mean reads and writes go straight to that table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "QCASH");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "FahrkostenlistenTn");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause disabled, the SQL Server provider reads back store-generated
            // values, such as the identity ID, without using OUTPUT in the insert or update
            // statement.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve members stored as columns of the entity's
        /// own table, each with a TechDaten prefix.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// declaringType has to be the FahrkostenlistenTn entity type, because the property and
            /// its backing field are looked up on that CLR type. Returns the complex property once
            /// all its members and annotations are in place.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable false marks the TechDaten object itself as required. The name with the
                // # suffix identifies this complex type in the model, and propertyCount 12 matches
                // the AddProperty calls below.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.FahrkostenlistenTn.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                // Members are added to the complex type, not to the entity, so they do not count
                // toward the entity's eleven properties.
                var runtimeComplexType = techDaten.ComplexType;

                // Unlike the entity's own properties, these members bind to explicitly declared
                // private fields such as _archiviert, not to auto-property backing fields.
                // Renaming such a field makes GetField return null.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Explicit column names add the TechDaten prefix: for example, Archiviert is
                // stored in TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum may be null independently of Archiviert. Nothing in this mapping
                // ties the flag and the date together.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits the column to four characters, so a five-character value does
                // not fit. ErstelltUser, GeaendertUser and GeloeschtUser have the same limit.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a required DateTime whose sentinel is default(DateTime). With
                // no value generation configured, that default value is written as is if the
                // entity never sets it.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only one of the four user columns marked as required
                // (nullable false).
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is optional, like the other two nullable dates in this group.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool. Its sentinel false is also the CLR default, so an
                // unset flag is stored as false.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum may be null independently of Geloescht, in the same way as
                // ArchiviertDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, unlike the four-character user columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int with no identity strategy, stored in TechDatenV5ID.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type carries the same schema and table annotations as the entity, so
                // its columns belong to QCASH.FahrkostenlistenTn rather than to a table of their
                // own.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FahrkostenlistenTn");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return techDaten;
            }
        }

        /// <summary>
        /// Builds the Zeitraum complex property: two optional dates stored as ZeitraumVon and
        /// ZeitraumBis on the entity's table.
        /// </summary>
        public static class ZeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The Zeitraum object is non-nullable while both of its members may be null. An
                // open or empty period is therefore shown by null dates, not by a null Zeitraum.
                var zeitraum = declaringType.AddComplexProperty(
                    "Zeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.FahrkostenlistenTn.Zeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetProperty("Zeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FahrkostenlistenTn).GetField("<Zeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 2);

                var runtimeComplexType = zeitraum.ComplexType;

                // Bis binds to the private field bis. Nothing in this mapping checks that Von does
                // not fall after Bis.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                bis.AddAnnotation("Relational:ColumnName", "ZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Von binds to the private field von and, like Bis, maps to a nullable datetime
                // column.
                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "ZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table annotations as TechDaten, keeping both Zeitraum columns in
                // QCASH.FahrkostenlistenTn.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "QCASH");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "FahrkostenlistenTn");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property. Create ignores the return value because the
                // property is already attached to the entity type.
                return zeitraum;
            }
        }
    }
}
