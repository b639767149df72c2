/*
 * Builds the runtime metadata that Entity Framework Core uses for the Berichte entity. This covers
 * fifteen scalar columns, two complex properties flattened into columns of the same table, an
 * identity primary key on ID, two non-unique indexes, and two required, cascading foreign keys
 * with a navigation on each end. Create must run first. CreateForeignKey1 and CreateForeignKey2
 * find DokumentID and TeilnahmeverlaufID by name on the entity type that Create built, and they
 * need the principal types already registered with a key on ID. CreateAnnotations then maps the
 * type to its table, and the two nested classes repeat that mapping on their complex types. Every
 * method works only on the RuntimeModel or RuntimeEntityType instances passed in and keeps no
 * state of its own.
 */
#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as EF Core infrastructure rather than application API. The
    /// class has no instance members and is used only through its static factory methods and the
    /// two nested static classes.
    /// </summary>
    [global::Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class BerichteEntityType
    {
        /// <summary>
        /// Registers Berichte in the model under its full CLR name, adds all its members, and
        /// returns the new type so the caller can pass it on to the foreign key methods and
        /// CreateAnnotations. A null baseEntityType makes Berichte a root type that inherits no
        /// members. The counts are used to size the type's member collections up front. They match
        /// what this method adds (15 properties, 2 complex properties, 1 key, 2 indexes) plus the 2
        /// foreign keys and 2 navigations added later. Adding or removing a member should change
        /// the matching count too.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Berichte",
                typeof(global::Priletra.life.data.EntityClasses.Berichte),
                baseEntityType,
                propertyCount: 15,
                navigationCount: 2,
                foreignKeyCount: 2,
                unnamedIndexCount: 2,
                namedIndexCount: 0,
                keyCount: 1,
                complexPropertyCount: 2);

            // ID is the identity key. PreferField makes EF read and write the auto-property
            // backing field directly instead of calling the accessors. With OnAdd and sentinel 0,
            // a new Berichte whose ID is still 0 counts as having no key yet. The insert leaves
            // the column out, and the value the database assigns (say 42) is written back into the
            // field. Throw as afterSaveBehavior makes SaveChanges fail if ID is changed on an
            // entity that is already saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // The IdentityColumn strategy tells the SQL Server provider that ID is an IDENTITY
            // column, which is what lets the database supply the value described above.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Art is a required int. Its sentinel 0 equals default(int), so an unset Art looks the
            // same as one set to 0. Since generation is Never, whatever value the property holds,
            // 0 included, is sent as written.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Art", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Art>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            // Strategy None keeps the SQL Server provider from treating this int column as an
            // identity. The same explicit None is set on every property in this file except ID.
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bemerkungen is an optional string with no maxLength. Under the SQL Server provider's
            // default string mapping, the column is therefore unbounded (nvarchar(max)).
            // Eigenschaften, RmBegruendung and Tags are set up the same way.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Bemerkungen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Bemerkungen>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bezeichnung is the only top-level string without nullable: true, so its column is
            // NOT NULL. maxLength 200 limits the column to 200 characters. A null or longer value
            // is not stopped when the property is set; it fails when the row is written.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Bezeichnung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Bezeichnung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                maxLength: 200,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Datum uses the long AddProperty overload that spells out every option. The null
            // arguments leave the converter, comparers and type mapping to the provider defaults.
            // Save before and after saving lets the value be both inserted and updated. The
            // sentinel is DateTime.MinValue with Unspecified kind, the same as default(DateTime).
            // Because nothing is generated, an unset Datum is written as 0001-01-01 00:00.
            var datum = runtimeEntityType.AddProperty(
                "Datum",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Datum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Datum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null    ,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            datum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // DokumentID is the foreign key column that CreateForeignKey1 looks up by this exact
            // string. Renaming it here without changing that lookup would make FindProperty return
            // null there. As a required int with sentinel 0 it is always sent on insert, and under
            // the required relationship it has to hold the ID of an existing Dokumente.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("DokumentID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<DokumentID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // EreignisID is a nullable Guid. It needs no sentinel because the default of Guid? is
            // already null, which is stored as SQL NULL. No Guid is generated for it, since
            // generation is Never.
            var ereignisID = runtimeEntityType.AddProperty(
                "EreignisID",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("EreignisID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<EreignisID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            ereignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RmArt is the nullable counterpart of Art. int? allows NULL in its column, while Art
            // and Status are NOT NULL and hold 0 when never assigned.
            var rmArt = runtimeEntityType.AddProperty(
                "RmArt",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("RmArt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<RmArt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            rmArt.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            var rmBegruendung = runtimeEntityType.AddProperty(
                "RmBegruendung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("RmBegruendung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<RmBegruendung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            rmBegruendung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // RmEreignisID is a nullable Guid like EreignisID. Nothing in this metadata links
            // either of them to another entity type, so both are plain columns rather than foreign
            // keys, and no referential rule applies to their values.
            var rmEreignisID = runtimeEntityType.AddProperty(
                "RmEreignisID",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("RmEreignisID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<RmEreignisID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            rmEreignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Sendesperre is a required bool. Its sentinel false equals default(bool), so a
            // Berichte created without setting it is stored with false.
            var sendesperre = runtimeEntityType.AddProperty(
                "Sendesperre",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Sendesperre", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Sendesperre>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: false);
            sendesperre.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Status is a required int with no value converter configured. Any int the code
            // assigns, including values outside whatever range the application expects, is stored
            // unchanged.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Status>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Tags is a single optional string column with no converter. Whatever text the
            // property holds is stored as one value, and no splitting or list mapping happens at
            // this level.
            var tags = runtimeEntityType.AddProperty(
                "Tags",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Tags", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Tags>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            tags.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // TeilnahmeverlaufID is the foreign key column that CreateForeignKey2 finds by name.
            // Like DokumentID, it is a required int and is indexed below.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Both complex properties are added to this same entity type. Their columns live in
            // the Berichte table under prefixed names rather than in tables of their own. They
            // make up the complexPropertyCount of 2 given to AddEntityType above.
            global::Priletra.life.data.CompiledModels.BerichteEntityType.GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);
            global::Priletra.life.data.CompiledModels.BerichteEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The only key holds ID alone, and the next line makes it the primary key. The foreign
            // key methods of other dependents can find it with FindKey on the ID property.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // AddIndex with no name and no unique flag gives an unnamed, non-unique index on
            // DokumentID. This fits unique: false on the foreign key, since many Berichte rows may
            // carry the same DokumentID.
            var index = runtimeEntityType.AddIndex(
                new[] { dokumentID });

            // A second non-unique index of the same kind covers TeilnahmeverlaufID, the column of
            // the other foreign key.
            var index0 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // The foreign keys are not yet attached at this point. The caller must still run
            // CreateForeignKey1 and CreateForeignKey2 with this returned type for the
            // navigationCount and foreignKeyCount above to be filled.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Berichte, the dependent passed as declaringEntityType, to Dokumente through
        /// DokumentID referencing Dokumente.ID. FindProperty and FindKey return null when the
        /// property or key is missing, so both types must already have been built. Cascade means
        /// deleting a Dokumente deletes its Berichte as well. unique: false makes the relationship
        /// one-to-many, and required: true means a Berichte cannot exist without its Dokumente.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Dokument is the reference navigation on the dependent side. eagerLoaded false keeps
            // queries from including it automatically. lazyLoadingEnabled true lets it load on
            // first access only when a lazy-loading mechanism is configured for the context;
            // otherwise it stays null until Include or explicit loading fills it.
            var dokument = declaringEntityType.AddNavigation("Dokument",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Dokumente),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Dokument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Dokument>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // The inverse collection navigation lives on the principal as Dokumente.Berichte,
            // typed List<Berichte> and reached through its backing field. Both navigations share
            // this one foreign key object, so the change tracker can fix up one side when the
            // other or DokumentID changes.
            var berichte = principalEntityType.AddNavigation("Berichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumente).GetProperty("Berichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Dokumente).GetField("<Berichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Has the same shape as CreateForeignKey1, for TeilnahmeverlaufID referencing
        /// Teilnahmeverlauf.ID. The relationship is required, cascading and one-to-many, so
        /// deleting a Teilnahmeverlauf removes its Berichte too. This also fails with null lookups
        /// unless both types were built first.
        /// </summary>
        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: false,
                required: true);

            // Teilnahmeverlauf is the dependent-side reference navigation, with the same loading
            // settings as Dokument: not included by default, and lazily loadable when lazy loading
            // is configured.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            // A second navigation named Berichte, this time declared on Teilnahmeverlauf. It sits
            // on a different principal type, so it does not clash with the Dokumente.Berichte
            // collection built in CreateForeignKey1.
            var berichte = principalEntityType.AddNavigation("Berichte",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Berichte>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("Berichte", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<Berichte>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: false,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// The entity maps to table ZALLELIO.Berichte as a plain table. It is not a view, a function
        /// or a raw SQL query.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Berichte");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, the SQL Server provider does not use an OUTPUT clause
            // to return the generated ID after an insert into this table. It reads generated
            // values back by other means, so the identity value still reaches the entity.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Adds the Gültigkeitszeitraum period to Berichte as two nullable date columns, Von and
        /// Bis, stored in the Berichte row itself.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            /// <summary>
            /// Adds Gültigkeitszeitraum as a complex property of type ZeitraumType. The name ending
            /// in #ZeitraumType identifies this complex type and ties it to this one owner
            /// property. propertyCount 2 matches the Bis and Von properties added below. Like the
            /// scalar properties, the owner's auto-property backing field is used through
            /// PreferField.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                var complexProperty = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Berichte.Gültigkeitszeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("Gültigkeitszeitraum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<Gültigkeitszeitraum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 2);

                // The properties added next go on complexType, not on the entity type. Their
                // values are read from and written to the ZeitraumType instance held by
                // Gültigkeitszeitraum.
                var complexType = complexProperty.ComplexType;

                // Bis maps to a declared private field named bis rather than an auto-property
                // backing field. Under PreferField, EF sets that field directly, so any logic in
                // the Bis setter does not run when rows are loaded.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                // The column name joins the owner property and the property name, for example
                // Gültigkeitszeitraum plus Bis gives GültigkeitszeitraumBis. The ü is part of the
                // name, and every TechDaten column below follows the same prefix pattern.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von mirrors Bis, using the field named von. Both ends are nullable, so an open
                // period stores NULL in either column. Nothing in this metadata requires Von to be
                // on or before Bis.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the owner's schema and table so that its columns
                // resolve to ZALLELIO.Berichte. These values must stay in step with
                // CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Berichte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // The returned complex property is not used by Create in BerichteEntityType. Its
                // effect comes from having been added to declaringType.
                return complexProperty;
            }
        }

        /// <summary>
        /// Adds TechDaten to Berichte as twelve columns in the Berichte row, all prefixed
        /// TechDaten. The columns are bool flags for Archiviert and Geloescht, a date and a user
        /// string for Archiviert, Erstellt, Geaendert and Geloescht, and the V5DbName and V5ID
        /// pair.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten as a complex property of type TechDatenType with propertyCount 12,
            /// equal to the properties added below. Each of them maps to an underscore-prefixed
            /// private field of TechDatenType and is accessed with PreferField.
            /// </summary>
            public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Berichte.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Berichte).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    propertyCount: 12);

                var complexType = complexProperty.ComplexType;

                // Archiviert is a required bool with sentinel false. Its date and user companions
                // are nullable and not tied to it here, so a row can hold true in this column with
                // NULL date and user, or false with a date set.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertDatum is a nullable DateTime with no sentinel. It stays NULL until the
                // code sets it, because no value is generated for it.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ArchiviertUser allows at most four characters in its column. A longer string is
                // not shortened in memory; it fails at the database when the row is saved. The
                // same limit of 4 applies to ErstelltUser, GeaendertUser and GeloeschtUser.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. It uses the same long
                // overload and DateTime.MinValue sentinel as Datum. Since neither value generation
                // nor a database default is configured here, an unset value is saved as
                // 0001-01-01.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(global::System.DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                    maxLength: null,
                    unicode: null,
                    precision: null,
                    scale: null,
                    providerPropertyType: null,
                    valueGeneratorFactory: null,
                    valueConverter: null,
                    valueComparer: null,
                    keyValueComparer: null    ,
                    providerValueComparer: null,
                    jsonValueReaderWriter: null,
                    typeMapping: null,
                    sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Unlike the other three user columns, ErstelltUser has no nullable: true, so it
                // is NOT NULL. It must hold a string of at most four characters before a Berichte
                // is inserted.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeaendertDatum is nullable and NULL until set. The Geaendert pair has no bool
                // flag, unlike Archiviert and Geloescht, so only its date and user columns record
                // it.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Geloescht is an ordinary required bool column with sentinel false. No query
                // filter is attached to the entity type in this file, so the metadata shown does
                // not hide rows where it is true.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // GeloeschtDatum, like the other nullable dates in TechDaten, is NULL when unset
                // and is not kept in step with the Geloescht flag by this metadata.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(global::System.DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 4,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName is an optional string limited to 50 characters in its column. Longer
                // values fail when the row is saved, as with the user columns.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    maxLength: 50,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a nullable int. No foreign key is defined on it in this file, so it is
                // stored as a plain column and no referential check applies.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: global::Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                    nullable: true,
                    valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The Gültigkeitszeitraum block and CreateAnnotations set these same six
                // annotations. If the schema or table name changes in one place, all three copies
                // need the same change, or these flattened columns would resolve to a different
                // table from the rest of the row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Berichte");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // As with the other complex property, the caller ignores this return value, and
                // the property takes effect by having been added to declaringType.
                return complexProperty;
            }
        }
    }
}
