/*
 * Builds the Entity Framework Core runtime metadata for the Teilnehmerprofil entity, so the model
 * does not have to be discovered by convention at startup. Create registers the type, its thirteen
 * scalar properties, the TechDaten complex property with its twelve columns, the primary key and
 * the DokumentID index. CreateForeignKey1 and CreateForeignKey2 then wire the relationships to
 * Dokumente and Teilnahmeverlauf, and CreateAnnotations maps the type to the EMAW.Teilnehmerprofil
 * table. The foreign-key methods look up properties and keys by name, so Create must already have
 * run on this type and on each principal type before they are called. All members are static and
 * share no state; each call changes the RuntimeModel or RuntimeEntityType passed in.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

#pragma warning disable 219, 612

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Static factory for one entity type's metadata. It holds no instance state and is marked as
    /// internal to Entity Framework.
    /// </summary>
    [EntityFrameworkInternal]
    public class TeilnehmerprofilEntityType
    {
        /// <summary>
        /// Adds Teilnehmerprofil to the model and returns the new entity type, which is the value
        /// the foreign-key and annotation methods expect as their entity type. baseEntityType stays
        /// null unless the entity sits in an inheritance hierarchy, and derivedTypesCount of 0
        /// means nothing derives from it.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts announce up front how many members will be added, and they have to agree
            // with the calls below. propertyCount 13 matches the thirteen AddProperty calls,
            // complexPropertyCount 1 matches TechDaten, foreignKeyCount 2 matches the two
            // CreateForeignKey methods, and keyCount 1 and unnamedIndexCount 1 match AddKey and
            // AddIndex. Adding or removing a member means updating its count.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Teilnehmerprofil",
                typeof(Teilnehmerprofil),
                baseEntityType,
                derivedTypesCount: 0,
                propertyCount: 13,
                complexPropertyCount: 1,
                navigationCount: 6,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // This property is the primary key, and through CreateForeignKey2 it is also the
            // foreign key to Teilnahmeverlauf, so a profile shares its key value with its
            // Teilnahmeverlauf. With sentinel 0, a value of 0 counts as not set.
            // PropertySaveBehavior.Throw makes EF raise an error if the key is changed after the
            // row was saved. PreferField makes EF read and write the auto-property's
            // compiler-generated backing field instead of the accessors.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("TeilnahmeverlaufID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<TeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // No identity or sequence strategy is set, so the database does not generate this key.
            // The value comes from the related Teilnahmeverlauf, because EF copies the principal's
            // ID through the relationship. For example, a profile attached to Teilnahmeverlauf 42
            // is inserted with TeilnahmeverlaufID 42.
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Non-nullable bool with sentinel false. Because false is also the CLR default, an
            // explicitly stored false cannot be told apart from a value that was never set.
            var anBAGesendet = runtimeEntityType.AddProperty(
                "AnBAGesendet",
                typeof(bool),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("AnBAGesendet", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<AnBAGesendet>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            // Every scalar property of the entity and of TechDaten gets ValueGenerationStrategy
            // None, so SQL Server value generation is off for all of them, not only for the key.
            anBAGesendet.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with a maxLength of 100. EF uses that length for the column size and
            // for parameter sizes.
            var bildungsabschluss = runtimeEntityType.AddProperty(
                "Bildungsabschluss",
                typeof(string),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Bildungsabschluss", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Bildungsabschluss>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 100);
            bildungsabschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to Dokumente, configured in CreateForeignKey1. A null value
            // means the profile has no document attached. It is also the only column of the
            // unnamed index added near the end of Create.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int?),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("DokumentID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<DokumentID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike Bildungsabschluss, this string has no maxLength, so no length limit is
            // recorded in the metadata.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable DateTime, so null stands for a missing date and no sentinel is needed,
            // unlike the non-nullable bool properties.
            var eintrittstermin = runtimeEntityType.AddProperty(
                "Eintrittstermin",
                typeof(DateTime?),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Eintrittstermin", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Eintrittstermin>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eintrittstermin.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, so a missing value is stored as NULL rather than as 0.
            var entfernung = runtimeEntityType.AddProperty(
                "Entfernung",
                typeof(int?),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Entfernung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Entfernung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            entfernung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eveBelehrung = runtimeEntityType.AddProperty(
                "EveBelehrung",
                typeof(string),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("EveBelehrung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<EveBelehrung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eveBelehrung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional date that sits next to the optional EveBelehrung string. Each of the two
            // can be null on its own.
            var eveBelehrungDatum = runtimeEntityType.AddProperty(
                "EveBelehrungDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("EveBelehrungDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<EveBelehrungDatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            eveBelehrungDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // EveLiegtVor is a required bool with sentinel false, like AnBAGesendet, Fahrzeug and
            // Fuehrerschein. These columns always hold true or false, never null.
            var eveLiegtVor = runtimeEntityType.AddProperty(
                "EveLiegtVor",
                typeof(bool),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("EveLiegtVor", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<EveLiegtVor>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            eveLiegtVor.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var fahrzeug = runtimeEntityType.AddProperty(
                "Fahrzeug",
                typeof(bool),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Fahrzeug", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Fahrzeug>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            fahrzeug.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var fuehrerschein = runtimeEntityType.AddProperty(
                "Fuehrerschein",
                typeof(bool),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Fuehrerschein", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Fuehrerschein>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false);
            fuehrerschein.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string without a length limit, like Eigenschaften and EveBelehrung.
            var nachfrageTyp = runtimeEntityType.AddProperty(
                "NachfrageTyp",
                typeof(string),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("NachfrageTyp", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<NachfrageTyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            nachfrageTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten as a complex property. Its twelve values are stored as extra columns
            // in the same row, not as a separate entity with its own key. The returned property is
            // not kept here because it is already attached to the entity type.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The key has a single column, TeilnahmeverlaufID. The unique one-to-one relationship
            // in CreateForeignKey2 relies on this key.
            var key = runtimeEntityType.AddKey(
                new[] { teilnahmeverlaufID });
            // Marks that key as the primary key. Without this call the entity type would have a
            // key but no primary key.
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on the DokumentID foreign-key column, counted by
            // unnamedIndexCount 1. It is not unique, which matches the many profiles per document
            // that CreateForeignKey1 allows.
            var index = runtimeEntityType.AddIndex(
                new[] { dokumentID });

            // The type is returned without relationships; the foreign keys and navigations come
            // only from the separate CreateForeignKey methods.
            return runtimeEntityType;
        }

        /// <summary>
        /// Wires the optional many-to-one link from Teilnehmerprofil.DokumentID to Dokumente.ID and
        /// adds a navigation at each end. declaringEntityType must be the Teilnehmerprofil type and
        /// principalEntityType the Dokumente type. Both must already hold their properties and
        /// keys, because the properties and the principal key are looked up by name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a document makes EF set DokumentID to null on the
            // profiles it is tracking, but no cascade is configured for the database. unique false
            // lets many profiles point at one document. required false matches the nullable
            // DokumentID, and ownership false keeps the profile an independent entity.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                unique: false,
                required: false,
                requiredDependent: false,
                ownership: false);

            // Reference navigation on the dependent side: Teilnehmerprofil.Dokument holds the
            // single document the profile points at.
            var dokument = declaringEntityType.AddNavigation("Dokument",
                runtimeForeignKey,
                onDependent: true,
                typeof(Dokumente),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Dokument", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Dokument>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // Collection navigation on the principal side, typed as List<Teilnehmerprofil>. EF
            // fills it with the tracked profiles whose DokumentID matches the document's ID. For
            // example, three profiles with DokumentID 7 all appear in document 7's list.
            var teilnehmerprofil = principalEntityType.AddNavigation("Teilnehmerprofil",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Teilnehmerprofil>),
                propertyInfo: typeof(Dokumente).GetProperty("Teilnehmerprofil", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Dokumente).GetField("<Teilnehmerprofil>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The navigations are registered on the two entity types, so only the foreign key
            // itself is returned.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Wires the mandatory one-to-one link in which the profile's own primary key,
        /// TeilnahmeverlaufID, also points at Teilnahmeverlauf.ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique true makes the link one-to-one, so each Teilnahmeverlauf has at most one
            // profile. required true means a profile needs its Teilnahmeverlauf, and Cascade
            // deletes the profile along with it. requiredDependent false allows a Teilnahmeverlauf
            // with no profile. Example: deleting Teilnahmeverlauf 42 also deletes the profile with
            // TeilnahmeverlaufID 42.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: false);

            // Reference from the profile to the Teilnahmeverlauf whose ID it shares.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Teilnahmeverlauf),
                propertyInfo: typeof(Teilnehmerprofil).GetProperty("Teilnahmeverlauf", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnehmerprofil).GetField("<Teilnahmeverlauf>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            // The reverse navigation on Teilnahmeverlauf is typed as a single Teilnehmerprofil,
            // not a list, because the foreign key is unique. This differs from the list navigation
            // in CreateForeignKey1.
            var teilnehmerprofil = principalEntityType.AddNavigation("Teilnehmerprofil",
                runtimeForeignKey,
                onDependent: false,
                typeof(Teilnehmerprofil),
                propertyInfo: typeof(Teilnahmeverlauf).GetProperty("Teilnehmerprofil", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Teilnahmeverlauf).GetField("<Teilnehmerprofil>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping annotations to the entity type that Create returned.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null annotations for function, SQL query, view name and view schema mean the
            // entity is mapped only to a table, not to a function, raw query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema and table name together give EMAW.Teilnehmerprofil. The TechDaten complex
            // type repeats both values so that its columns land in the same table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Teilnehmerprofil");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, EF Core on SQL Server saves changes for this table
            // without using an OUTPUT clause in its statements.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the metadata for the TechDaten complex property. The outer Create calls its
        /// Create once, passing the entity type it is building.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten and its twelve columns to declaringType, sets the complex type's
            /// table annotations and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The long string is the complex type's name in the model, which ties it to this
                // owning property. propertyCount 12 matches the twelve AddProperty calls below.
                // complexPropertyCount 0 means TechDatenType contains no nested complex
                // properties.
                var techDaten = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Teilnehmerprofil.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Teilnehmerprofil).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Teilnehmerprofil).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The columns are added to the complex type, not to the entity type, so they are
                // reached through techDaten.ComplexType, yet they are still stored in the owning
                // row.
                var runtimeComplexType = techDaten.ComplexType;
                // TechDatenType uses named private fields such as _archiviert instead of
                // compiler-generated backing fields, and PreferField reads and writes those fields
                // directly.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                // Each column name is fixed as TechDaten plus the property name, so Archiviert is
                // stored in TechDatenArchiviert. Renaming the CLR property does not change the
                // column unless this annotation changes too.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Every user field of TechDaten is limited to 4 characters. ArchiviertUser,
                // GeaendertUser and GeloeschtUser may be null.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime whose sentinel is default(DateTime), 0001-01-01 00:00 with
                // kind Unspecified. An ErstelltDatum that was never assigned therefore looks like
                // the CLR default to EF.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only string in TechDaten without nullable: true, so the
                // model marks it as non-nullable and its column does not accept null.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool with sentinel false, like Archiviert. Its date and user fields
                // below are nullable, so they can stay empty while the flag is false.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName, up to 50 characters, and V5ID are both optional, so a row may leave
                // either one empty.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's mapping annotations, schema EMAW and table
                // Teilnehmerprofil. This puts its twelve columns in the owning entity's table.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Teilnehmerprofil");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // The outer Create discards this return value, since the property is already
                // attached to declaringType.
                return techDaten;
            }
        }
    }
}
