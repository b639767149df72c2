/*
 * Builds the runtime Entity Framework Core metadata for AnwesenheitTnTexte: six scalar properties,
 * the TechDaten complex property with twelve columns, a primary key, one index, and two foreign
 * keys that reuse the same three columns. Create registers the entity type. It must run before
 * CreateForeignKey1 and CreateForeignKey2, because those look up TagTeilnahmeverlaufID, TagDatum
 * and TagHerkunft by name on it. They also need each principal type to already carry a key over
 * TeilnahmeverlaufID, Datum and Herkunft. Each foreign key method adds the reference navigation on
 * this type and a Texte collection on its principal, while CreateAnnotations and
 * TechDatenComplexProperty map everything into one SQL Server table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Generic;
using System.Reflection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable enable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Marks the class as Entity Framework Core infrastructure rather than an API for application
    /// code to call.
    /// </summary>
    [EntityFrameworkInternal]
    public class AnwesenheitTnTexteEntityType
    {
        /// <summary>
        /// Registers the entity type on the model and returns it. The counts passed to
        /// AddEntityType match what this method and the two foreign key methods add to this type:
        /// six properties, one complex property, two navigations (Tag and TagLÄ), two foreign keys,
        /// one index and one key.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.AnwesenheitTnTexte",
                typeof(AnwesenheitTnTexte),
                baseEntityType,
                propertyCount: 6,
                complexPropertyCount: 1,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 1,
                keyCount: 1);

            // ID is the identity key. OnAdd together with the IdentityColumn strategy lets SQL
            // Server produce the value on insert. Sentinel 0 means an entity whose ID is still 0
            // counts as having no value yet, so the database assigns one. PreferField makes EF
            // read and write the auto-property's backing field instead of going through the
            // property.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With afterSaveBehavior Throw above, changing ID on an entity that has already been
            // saved makes saving throw instead of updating the key.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            var aRT = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            // None stops the SQL Server provider from treating this plain int column as an
            // identity or sequence, so Art is always supplied by the application.
            aRT.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TagDatum is non-nullable with default(DateTime) as its sentinel, and it is the
            // middle part of the index and of both composite foreign keys.
            var tagDatum = runtimeEntityType.AddProperty(
                "TagDatum",
                typeof(DateTime),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("TagDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<TagDatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            tagDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var tagHerkunft = runtimeEntityType.AddProperty(
                "TagHerkunft",
                typeof(int),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("TagHerkunft", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<TagHerkunft>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            tagHerkunft.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TagTeilnahmeverlaufID, TagDatum and TagHerkunft together hold the composite foreign
            // key value. All three are non-nullable, which fits required: true on both foreign
            // keys.
            var tagTeilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TagTeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("TagTeilnahmeverlaufID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<TagTeilnahmeverlaufID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: 0);
            tagTeilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Text is the only nullable scalar on the entity, and no maximum length is set for it
            // here.
            var text = runtimeEntityType.AddProperty(
                "Text",
                typeof(string),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("Text", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<Text>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true);
            text.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten as a complex property, so its twelve values live in columns of this
            // entity's own row rather than in a separate table with its own key.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // The primary key is ID alone, so rows are told apart by the identity value and
            // several rows may share the same Tag triple.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on the foreign key columns in the same order,
            // (TagTeilnahmeverlaufID, TagDatum, TagHerkunft), so lookups by those columns can use
            // it. It allows duplicates, matching unique: false on both foreign keys.
            var index = runtimeEntityType.AddIndex(
                new[] { tagTeilnahmeverlaufID, tagDatum, tagHerkunft });

            return runtimeEntityType;
        }

        /// <summary>
        /// Links the three Tag columns positionally to the principal key: TagTeilnahmeverlaufID
        /// pairs with TeilnahmeverlaufID, TagDatum with Datum, and TagHerkunft with Herkunft. For
        /// example, a text with TagTeilnahmeverlaufID 17 and TagHerkunft 2 belongs to the
        /// AnwesenheitTn row whose TeilnahmeverlaufID is 17, whose Herkunft is 2, and whose Datum
        /// equals the text's TagDatum.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey are null-forgiven with !, so Create must already have run
            // on this type and the principal must already hold its three-part key. Cascade means
            // deleting the principal row also deletes its texts, and required: true means every
            // text must have one.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TagTeilnahmeverlaufID")!, 
                declaringEntityType.FindProperty("TagDatum")!, 
                declaringEntityType.FindProperty("TagHerkunft")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnahmeverlaufID")!, 
                principalEntityType.FindProperty("Datum")!, 
                principalEntityType.FindProperty("Herkunft")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Tag is the reference from each text to its AnwesenheitTn row. onDependent true
            // places it on this dependent side, and lazyLoadingEnabled allows it to be loaded
            // lazily. It goes through the Tag auto-property's backing field.
            var tag = declaringEntityType.AddNavigation("Tag",
                runtimeForeignKey,
                onDependent: true,
                typeof(AnwesenheitTn),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("Tag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<Tag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            // Texte is the inverse collection on AnwesenheitTn, typed List<AnwesenheitTnTexte>. It
            // holds the texts whose three Tag columns match that row's key. Because it is built on
            // the same foreign key object as Tag, the two navigations form one relationship.
            var texte = principalEntityType.AddNavigation("Texte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AnwesenheitTnTexte>),
                propertyInfo: typeof(AnwesenheitTn).GetProperty("Texte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTn).GetField("<Texte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Uses the same column mapping as CreateForeignKey1 but points at
        /// AnwesenheitTnLetzteÄnderung. Since both foreign keys use the same three columns, each
        /// text must match a row in both principal tables, and a delete in either one cascades to
        /// it.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The principal passed here must also carry a key over TeilnahmeverlaufID, Datum and
            // Herkunft. The null-forgiving ! assumes it exists.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TagTeilnahmeverlaufID")!, 
                declaringEntityType.FindProperty("TagDatum")!, 
                declaringEntityType.FindProperty("TagHerkunft")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("TeilnahmeverlaufID")!, 
                principalEntityType.FindProperty("Datum")!, 
                principalEntityType.FindProperty("Herkunft")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // TagLÄ is the reference from a text to its AnwesenheitTnLetzteÄnderung row, read and
            // written through the TagLÄ auto-property's backing field.
            var tagLÄ = declaringEntityType.AddNavigation("TagLÄ",
                runtimeForeignKey,
                onDependent: true,
                typeof(AnwesenheitTnLetzteÄnderung),
                propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("TagLÄ", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnTexte).GetField("<TagLÄ>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            // A second Texte collection, this time on AnwesenheitTnLetzteÄnderung. It shares its
            // name with the one on AnwesenheitTn, but the two belong to different types, so they
            // do not clash.
            var texte = principalEntityType.AddNavigation("Texte",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<AnwesenheitTnTexte>),
                propertyInfo: typeof(AnwesenheitTnLetzteÄnderung).GetProperty("Texte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AnwesenheitTnLetzteÄnderung).GetField("<Texte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The table is ZALLELIO.AnwesenheitTnTexte. The null entries state that the entity is not
        /// mapped to a view, a function or a raw SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "AnwesenheitTnTexte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider saves rows of this table
            // without an OUTPUT clause, which affects how the generated ID is read back after an
            // insert.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested helper that defines the TechDaten complex property and its complex type. The
        /// outer Create calls it once, before the key and index are added.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the complex property and fills its complex type with the twelve TechDatenType
            /// properties. Each one is mapped to a column named TechDaten plus the property name;
            /// for example, Archiviert goes to TechDatenArchiviert.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The second string names the complex type after the owning entity, the property
                // and the CLR type, which makes it specific to TechDaten on AnwesenheitTnTexte.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.AnwesenheitTnTexte.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(AnwesenheitTnTexte).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(AnwesenheitTnTexte).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    propertyCount: 12);
                // The properties below are added to this complex type, not to the entity type.
                var runtimeComplexType = complexProperty.ComplexType;

                // Unlike the entity's own properties, these use explicitly named private fields
                // such as _archiviert. With PreferField, EF bypasses TechDatenType's property
                // accessors when reading and writing.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Archiviert is a non-nullable flag with sentinel false, while its date and user
                // columns are nullable, so a row that was never archived can leave both empty.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // maxLength 4 limits each user column to four characters, so a longer value does
                // not fit the column.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required with default(DateTime) as its sentinel, unlike the
                // nullable changed and deleted dates.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser passes no nullable argument, unlike the other three user
                // properties, which all pass nullable: true.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht follows the Archiviert group: a non-nullable flag with sentinel false,
                // followed by a nullable date and a nullable four-character user.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, and V5ID below is a nullable int. Both are
                // stored next to the other TechDaten columns.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These repeat the owning table and schema, which places the complex type's
                // columns in ZALLELIO.AnwesenheitTnTexte together with the entity's own columns.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "AnwesenheitTnTexte");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; the outer Create discards this return value.
                return complexProperty;
            }
        }
    }
}
