/*
 * Builds Entity Framework Core runtime metadata for the Verbleibsgruende entity. Create adds
 * twelve scalar properties, the TechDaten complex property with its own twelve members, the ID
 * primary key and four single-column indexes to a RuntimeModel, then returns the new entity type.
 * The four CreateForeignKey methods each link one nullable foreign-key column (AbschnittID,
 * AuftragID, AuftragstypID, MandantID) to the ID key of a principal type and add a navigation on
 * both sides. CreateAnnotations then maps the type to the EMAW.Verbleibsgruende table. The
 * foreign-key methods look up properties and keys by name, so Create must already have run on this
 * type and its principal must already have an ID key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Priletra.life.data.EntityClasses;

using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds no state of its own. Every method writes into the RuntimeModel or RuntimeEntityType it
    /// is passed, and the caller keeps the returned objects and passes them on.
    /// </summary>
    [EntityFrameworkInternal]
    public class VerbleibsgruendeEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and returns it, so the caller can pass it to the
        /// CreateForeignKey methods and to CreateAnnotations. baseEntityType is forwarded
        /// unchanged; the default null registers Verbleibsgruende without a base type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // These counts size the collections that follow. The scalar, complex, key and unnamed
            // index figures equal what Create adds (12, 1, 1 and 4), and foreignKeyCount equals
            // the four CreateForeignKey methods.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Verbleibsgruende",
                typeof(Verbleibsgruende),
                baseEntityType,
                propertyCount: 12,
                complexPropertyCount: 1,
                navigationCount: 6,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // GetProperty with DeclaredOnly finds only members declared on Verbleibsgruende
            // itself, so renaming ID or moving it to a base class makes this lookup return null.
            // PreferField lets EF read and write the auto-property's backing field directly
            // instead of going through the accessors. Throw after save means that changing ID on a
            // saved, tracked entity raises an exception. With OnAdd and sentinel 0, an entity
            // whose ID is still 0 counts as having no key yet.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // Maps the key to a SQL Server IDENTITY column. For example, a new entity with ID 0 is
            // inserted without an ID value and then holds the number the database assigned.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Typed int? with nullable: true, so a row does not need an Abschnitt. This column is
            // the dependent side of CreateForeignKey1 and gets its own index further down.
            var abschnittID = runtimeEntityType.AddProperty(
                "AbschnittID",
                typeof(int?),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("AbschnittID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<AbschnittID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            // None tells SQL Server to create no identity or sequence value for this column. Every
            // property except ID carries the same annotation, so only ID is database-generated
            // through an identity column.
            abschnittID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Auftraege, set up in CreateForeignKey2; a null value leaves the row
            // without an Auftrag.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int?),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to AuftraegeTypen, set up in CreateForeignKey3; it is indexed like the
            // other foreign-key columns.
            var auftragstypID = runtimeEntityType.AddProperty(
                "AuftragstypID",
                typeof(int?),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("AuftragstypID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<AuftragstypID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            auftragstypID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable text with no maxLength, so this metadata sets no length limit on the
            // column.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Without nullable: true this string maps to a non-null column, so every row needs a
            // Bezeichnung. Unlike Kuerzel, it has no length limit here.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable and unbounded like Beschreibung; the metadata gives it no further
            // constraint.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A non-nullable bool with no value generation configured, so false is written like
            // any other value rather than being left to the database.
            var istUnbestimmt = runtimeEntityType.AddProperty(
                "IstUnbestimmt",
                typeof(bool),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("IstUnbestimmt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<IstUnbestimmt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                sentinel: false);
            istUnbestimmt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required code limited to 20 characters; a 21-character value does not fit the
            // mapped column size.
            var kuerzel = runtimeEntityType.AddProperty(
                "Kuerzel",
                typeof(string),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Kuerzel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Kuerzel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                maxLength: 20);
            kuerzel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional link to Mandanten, set up in CreateForeignKey4.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // OnAdd with sentinel 0 works together with the database default added below. On
            // insert, a value of 0 counts as unset and is left to the database, while any other
            // number is sent. For example, Reihenfolge 3 is stored as 3; Reihenfolge 0 is omitted
            // and the default supplies 0, so both paths store the value the entity held.
            var reihenfolge = runtimeEntityType.AddProperty(
                "Reihenfolge",
                typeof(int),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Reihenfolge", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Reihenfolge>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // The default has to stay equal to the sentinel 0. If it were changed to 10, an entity
            // deliberately set to 0 would be inserted without the column and come back as 10.
            reihenfolge.AddAnnotation("Relational:DefaultValue", 0);
            reihenfolge.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional text capped at 200 characters.
            var typEmaw = runtimeEntityType.AddProperty(
                "TypEmaw",
                typeof(string),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("TypEmaw", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<TypEmaw>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.PreferField,
                nullable: true,
                maxLength: 200);
            typEmaw.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten, the one complex property counted above. Its members are stored as
            // extra columns of the same row, and the returned object is not kept here.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key on ID; SetPrimaryKey makes it the key EF uses to identify tracked
            // instances.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // One unnamed index for each foreign-key column (AbschnittID here, then AuftragID,
            // AuftragstypID and MandantID), which matches unnamedIndexCount 4. They serve lookups
            // along the four relationships.
            var index = runtimeEntityType.AddIndex(
                new[] { abschnittID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { auftragID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { auftragstypID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // The type is returned without its table mapping, which CreateAnnotations adds in a
            // separate call.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links AbschnittID to the ID key of principalEntityType. The navigations below use
        /// AuftraegeStufen as the CLR type, so the principal passed in has to be that entity type.
        /// FindProperty and FindKey results are marked non-null, so both types must already have
        /// those members.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // With ClientSetNull, deleting a tracked principal makes EF set AbschnittID to null on
            // the loaded dependents instead of deleting them. The column is nullable, so that null
            // is a valid value.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AbschnittID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Reference navigation on the dependent side, bound to Verbleibsgruende.Abschnitt and
            // its backing field.
            var abschnitt = declaringEntityType.AddNavigation("Abschnitt",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeStufen),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Abschnitt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Abschnitt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side. The CLR property on AuftraegeStufen is
            // spelled Verbleibsgründe with an umlaut, and both the property name and the
            // backing-field name must match that spelling exactly, or reflection returns null.
            var verbleibsgruende = principalEntityType.AddNavigation("Verbleibsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Verbleibsgruende>),
                propertyInfo: typeof(AuftraegeStufen).GetProperty("Verbleibsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AuftraegeStufen).GetField("<Verbleibsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the pattern of CreateForeignKey1 for AuftragID and the Auftraege principal:
        /// dependent navigation Auftrag, principal collection Verbleibsgründe, ClientSetNull on
        /// delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(Auftraege),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Auftraege declares its own Verbleibsgründe list, separate from the ones on the other
            // principal types.
            var verbleibsgruende = principalEntityType.AddNavigation("Verbleibsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Verbleibsgruende>),
                propertyInfo: typeof(Auftraege).GetProperty("Verbleibsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Auftraege).GetField("<Verbleibsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same pattern for AuftragstypID and the AuftraegeTypen principal, with the
        /// dependent navigation Auftragstyp.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragstypID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var auftragstyp = declaringEntityType.AddNavigation("Auftragstyp",
                runtimeForeignKey,
                onDependent: true,
                typeof(AuftraegeTypen),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Auftragstyp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Auftragstyp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection is looked up on AuftraegeTypen, so that type needs a declared
            // Verbleibsgründe property with an auto-property backing field.
            var verbleibsgruende = principalEntityType.AddNavigation("Verbleibsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Verbleibsgruende>),
                propertyInfo: typeof(AuftraegeTypen).GetProperty("Verbleibsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(AuftraegeTypen).GetField("<Verbleibsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Follows the same pattern for MandantID and the Mandanten principal, with the dependent
        /// navigation Mandant and ClientSetNull on delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!, principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Verbleibsgruende).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Verbleibsgruende).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on Mandanten that lists every Verbleibsgruende row whose MandantID points
            // at it.
            var verbleibsgruende = principalEntityType.AddNavigation("Verbleibsgründe",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Verbleibsgruende>),
                propertyInfo: typeof(Mandanten).GetProperty("Verbleibsgründe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Mandanten).GetField("<Verbleibsgründe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping once the structure exists. The type maps to table
        /// Verbleibsgruende in schema EMAW, and the null function, SQL query and view entries leave
        /// it unmapped to any of those.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Verbleibsgruende");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use an OUTPUT clause to read back
            // store-generated values such as the identity ID.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Groups the metadata for the TechDaten complex property; Create calls it once.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType and defines its twelve members on the resulting
            /// complex type. A complex type has no key of its own, and its values are stored in
            /// columns of the owning row. That is why each member gets an explicit column name and
            /// the type repeats the table mapping.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the members added below. Unlike the entity's
                // properties, these members are bound to named private fields such as _archiviert
                // instead of auto-property backing fields.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    targetTypeName: "Priletra.life.data.EntityClasses.Verbleibsgruende.TechDaten#TechDatenType",
                    targetType: typeof(TechDatenType),
                    propertyInfo: typeof(Verbleibsgruende).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Verbleibsgruende).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);

                // All further members are added to this complex type, not to the entity type.
                var complexType = runtimeComplexProperty.ComplexType;

                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                // The ColumnName annotation sets the database name apart from the property name:
                // Archiviert is stored in TechDatenArchiviert. Each member follows this TechDaten
                // prefix, which keeps the names clear of the entity's own columns.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime? stored in TechDatenArchiviertDatum.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable with maxLength 4, the same limit as the other user members of this
                // type; a five-character value does not fit.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime whose sentinel is DateTime.MinValue (year 1, January 1,
                // midnight). No value generation is configured, so the value held by the instance
                // is written as it is.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required, unlike the archive, change and delete user members, so every row needs
                // an ErstelltUser of at most 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime? stored in TechDatenGeaendertDatum.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, capped at 4 characters like the other user members.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Non-nullable bool stored in TechDatenGeloescht; like Archiviert, it is written
                // as given.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable DateTime? stored in TechDatenGeloeschtDatum.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable, capped at 4 characters and stored in TechDatenGeloeschtUser.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable text of up to 50 characters, stored in TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int stored in TechDatenV5ID, the last of the twelve members counted
                // above.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's schema and table, so its columns sit in
                // EMAW.Verbleibsgruende beside the entity's own. These entries have to agree with
                // CreateAnnotations for both sets of columns to share one row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "EMAW");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Verbleibsgruende");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which discards it; the property stays reachable through the
                // entity type.
                return runtimeComplexProperty;
            }
        }
    }
}
