/*
 * Builds the runtime Entity Framework Core metadata for the Akquise entity. It adds 21 scalar
 * properties and four complex value-type properties whose members are stored as prefixed columns
 * in the same table. It also adds an identity primary key, one index per foreign-key column, three
 * foreign keys with navigations on both ends, and the mapping to table Akquise in schema QBASE.
 * Create must run first, because the CreateForeignKey methods look up properties and keys that
 * Create and the principal types' own builders added. Every property, field and navigation is
 * found by exact name through reflection, so renaming a member of the entity or value classes
 * means it is no longer found.
 */
namespace Priletra.life.data.CompiledModels
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using Priletra.life.data.ValueTypeClasses;

    /// <summary>
    /// Holds only static builders and keeps no state of its own; everything they create is stored
    /// in the RuntimeModel or RuntimeEntityType passed in. The nested classes each build one
    /// complex property and are called from Create. The foreign-key methods take an already built
    /// dependent and principal type.
    /// </summary>
    [EntityFrameworkInternal]
    public class AkquiseEntityType
    {
        /// <summary>
        /// Registers Akquise in the model and returns the new entity type, so the caller can pass
        /// it on to the CreateForeignKey methods and CreateAnnotations. The steps run in a fixed
        /// order: scalar properties, then complex properties, then key and indexes. That order is
        /// needed because AddKey and AddIndex take the property objects created earlier in this
        /// method. baseEntityType stays null unless a caller supplies a base type, so by default
        /// Akquise has no base entity.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts size the type's collections up front. propertyCount 21 matches the 21
            // AddProperty calls below, complexPropertyCount 4 matches the four nested Create
            // calls, foreignKeyCount 3 matches the three CreateForeignKey methods,
            // unnamedIndexCount 3 matches the three AddIndex calls, and keyCount 1 matches the
            // primary key. Adding or removing a member means updating the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Akquise",
                typeof(global::Priletra.life.data.EntityClasses.Akquise),
                baseEntityType,
                propertyCount: 21,
                complexPropertyCount: 4,
                navigationCount: 4,
                foreignKeyCount: 3,
                unnamedIndexCount: 3,
                keyCount: 1);

            // ID has ValueGenerated.OnAdd and sentinel 0. A new entity whose ID is still 0 is
            // therefore treated as having no key yet; the value is left to the database on insert
            // and read back afterwards. A non-zero ID is sent as given. PropertySaveBehavior.Throw
            // makes saving fail if the key of an already stored row is changed. The BindingFlags
            // include DeclaredOnly, so ID must be declared on Akquise itself, not on a base class.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn maps ID to a SQL Server IDENTITY column. It is the only property in
            // this file with a strategy other than None, so no other column here is produced by
            // the database.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // A non-nullable int with no nullable flag, so it is mapped as required. Its sentinel
            // 0 equals default(int), which means EF sees a value of 0 as unset.
            var akquisezweck = runtimeEntityType.AddProperty(
                "Akquisezweck",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Akquisezweck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Akquisezweck>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // None keeps this column out of SQL Server value generation. The same annotation
            // follows every scalar and complex member below with the same meaning, because
            // strategies are stored per property rather than on the type.
            akquisezweck.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Mapped as DateTime? with nullable: true, so a missing date is stored as NULL rather
            // than as default(DateTime). No sentinel is given because null already marks absence.
            var antragsdatum = runtimeEntityType.AddProperty(
                "Antragsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Antragsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Antragsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            antragsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike Antragsdatum, this DateTime is required. Its sentinel is default(DateTime),
            // so an entity created without setting Aufnahmezeit holds that minimum value, and EF
            // treats that value as unset.
            var aufnahmezeit = runtimeEntityType.AddProperty(
                "Aufnahmezeit",
                typeof(DateTime),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Aufnahmezeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Aufnahmezeit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            aufnahmezeit.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Column behind the required foreign key built in CreateForeignKey1. Because it is a
            // non-nullable int with sentinel 0, every Akquise row has to reference an existing
            // Auftraege row. It is also covered by the first index created in Create.
            var auftragID = runtimeEntityType.AddProperty(
                "AuftragID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("AuftragID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<AuftragID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            auftragID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 128 becomes part of the column mapping. This setting does not shorten
            // values, so longer text has to be limited before it is saved.
            var ausbildungsberuf = runtimeEntityType.AddProperty(
                "Ausbildungsberuf",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Ausbildungsberuf", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Ausbildungsberuf>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            ausbildungsberuf.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same 128-character limit as Ausbildungsberuf. Both are nullable strings, so an empty
            // entry can be stored as NULL.
            var ausbildungsbetrieb = runtimeEntityType.AddProperty(
                "Ausbildungsbetrieb",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Ausbildungsbetrieb", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Ausbildungsbetrieb>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            ausbildungsbetrieb.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // No maxLength here, so the mapping sets no length limit, unlike the limited text
            // fields nearby. TnKommunikation also has a Bemerkungen member. The two do not clash
            // because that one is stored under the prefixed column TnKommunikationBemerkungen,
            // while this one keeps its property name as column name.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // bool? gives three states: true, false, and null for no value. Null is stored as NULL
            // and is not folded into false.
            var berufspraktischeInhalte = runtimeEntityType.AddProperty(
                "BerufspraktischeInhalte",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("BerufspraktischeInhalte", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<BerufspraktischeInhalte>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            berufspraktischeInhalte.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable, so the foreign key in CreateForeignKey2 is optional: null leaves the
            // Akquise without a related KontakteAnsprechpartner row. It is covered by the second
            // index in Create.
            var debitorApID = runtimeEntityType.AddProperty(
                "DebitorApID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("DebitorApID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<DebitorApID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            debitorApID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Nullable column behind the optional foreign key in CreateForeignKey3 to
            // AuftraegeDebitoren. Null means no such row is linked. It is covered by the third
            // index in Create.
            var debitorID = runtimeEntityType.AddProperty(
                "DebitorID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("DebitorID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<DebitorID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            debitorID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string with no length limit, like Bemerkungen and StatusVermerk.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // int? rather than int, so an unknown total is stored as NULL and stays distinct from
            // an entered 0.
            var gesamtstunden = runtimeEntityType.AddProperty(
                "Gesamtstunden",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Gesamtstunden", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Gesamtstunden>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            gesamtstunden.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The only scalar string on this entity limited to 64 characters. The other limited
            // text fields use 128.
            var lageVerteilungStdWoche = runtimeEntityType.AddProperty(
                "LageVerteilungStdWoche",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("LageVerteilungStdWoche", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<LageVerteilungStdWoche>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 64);
            lageVerteilungStdWoche.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string limited to 128 characters, with the same mapping pattern as
            // Ausbildungsberuf.
            var massnahmeziel = runtimeEntityType.AddProperty(
                "Massnahmeziel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Massnahmeziel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Massnahmeziel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            massnahmeziel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A required bool. Its sentinel is false, the default, so a new entity starts with
            // false unless code sets it.
            var nachrichtGesendet = runtimeEntityType.AddProperty(
                "NachrichtGesendet",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("NachrichtGesendet", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<NachrichtGesendet>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            nachrichtGesendet.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Guid? with strategy None and no ValueGenerated setting, so no GUID is created for it
            // on insert. It stays null until code assigns one.
            var nachrichtID = runtimeEntityType.AddProperty(
                "NachrichtID",
                typeof(Guid?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("NachrichtID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<NachrichtID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            nachrichtID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Another three-state bool? like BerufspraktischeInhalte, where null means no value.
            var sozPaedBetreuung = runtimeEntityType.AddProperty(
                "SozPaedBetreuung",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("SozPaedBetreuung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<SozPaedBetreuung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            sozPaedBetreuung.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Stored as a plain int and required. Its sentinel 0 is default(int), so a Status
            // never set reads as 0.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable text note without a length limit.
            var statusVermerk = runtimeEntityType.AddProperty(
                "StatusVermerk",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("StatusVermerk", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<StatusVermerk>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            statusVermerk.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A string, not a number, limited to 128 characters and nullable.
            var stundenFoerderbereich = runtimeEntityType.AddProperty(
                "StundenFoerderbereich",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("StundenFoerderbereich", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<StundenFoerderbereich>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 128);
            stundenFoerderbereich.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds TechDaten with its 12 columns. The return value is not kept, because
            // AddComplexProperty already attaches the property to runtimeEntityType.
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Adds TnAnschrift, whose 6 address members become TnAnschrift-prefixed columns.
            TnAnschriftComplexProperty.Create(runtimeEntityType);

            // Adds TnKommunikation with 9 contact columns prefixed TnKommunikation.
            TnKommunikationComplexProperty.Create(runtimeEntityType);

            // Adds TnName with 4 columns prefixed TnName. This is the last complex property; after
            // it, propertyCount and complexPropertyCount match what was added.
            TnNameComplexProperty.Create(runtimeEntityType);

            // The primary key consists of ID alone. AddKey only creates the key; SetPrimaryKey
            // then makes it the entity's primary key. The key must exist before the foreign keys
            // of other types can point at Akquise through FindKey on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // A non-unique index on AuftragID, the column of the foreign key built in
            // CreateForeignKey1. It is unnamed, so it counts toward unnamedIndexCount 3 above.
            var index = runtimeEntityType.AddIndex(
                new[] { auftragID });

            // A non-unique index on the optional DebitorApID foreign-key column used in
            // CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { debitorApID });

            // A non-unique index on DebitorID, the column of CreateForeignKey3. With it, all three
            // foreign-key columns are indexed.
            var index1 = runtimeEntityType.AddIndex(
                new[] { debitorID });

            // Returns the fully populated type. Relationships and table annotations are still
            // missing and are added by the separate methods below.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Akquise.AuftragID to the ID key of the principal type, which the navigation types
        /// below show to be Auftraege. Both types must already be built. The ! only silences null
        /// warnings, so a missing property or key would reach AddForeignKey as null. After adding a
        /// navigation on each end, it returns the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true matches the non-nullable AuftragID. Cascade means that when an
            // Auftraege is deleted, EF also deletes the Akquise rows that depend on it instead of
            // leaving them without a parent.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AuftragID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation on the dependent side: Akquise.Auftrag, typed Auftraege. It
            // uses its auto-property backing field, so EF can set it without calling the setter.
            var auftrag = declaringEntityType.AddNavigation("Auftrag",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Auftraege),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Auftrag", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Auftrag>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Auftraege, declared as List<Akquise> and found by exact name
            // and DeclaredOnly on Auftraege. EF fills it with the Akquise entities whose AuftragID
            // matches that Auftraege's ID.
            var akquise = principalEntityType.AddNavigation("Akquise",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Akquise>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetProperty("Akquise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Auftraege).GetField("<Akquise>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The variables for the two navigations are not needed afterwards, because both
            // navigations are already registered on their types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same pattern as CreateForeignKey1, but for DebitorApID pointing at the ID key of
        /// KontakteAnsprechpartner. Neither required nor deleteBehavior is passed, so
        /// AddForeignKey's defaults apply. Together with the nullable int? column, this makes the
        /// link optional.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorApID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation Akquise.DebitorAp, typed KontakteAnsprechpartner. It is null
            // whenever DebitorApID is null.
            var debitorAp = declaringEntityType.AddNavigation("DebitorAp",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("DebitorAp", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<DebitorAp>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection Akquise on KontakteAnsprechpartner. It has the same name as the
            // collection on Auftraege but sits on a different type, so the two never collide.
            var akquise = principalEntityType.AddNavigation("Akquise",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Akquise>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetProperty("Akquise", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.KontakteAnsprechpartner).GetField("<Akquise>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links the optional DebitorID to the ID key of AuftraegeDebitoren, with the same defaults
        /// as CreateForeignKey2. The collection on the principal side is named Akquiseliste rather
        /// than Akquise, so code that walks this relationship from AuftraegeDebitoren uses that
        /// property name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DebitorID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType);

            // Reference navigation Akquise.Debitor, typed AuftraegeDebitoren and backed by its
            // auto-property field.
            var debitor = declaringEntityType.AddNavigation("Debitor",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("Debitor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<Debitor>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection Akquiseliste on AuftraegeDebitoren, holding every Akquise whose
            // DebitorID equals that row's ID.
            var akquiseliste = principalEntityType.AddNavigation("Akquiseliste",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<global::Priletra.life.data.EntityClasses.Akquise>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetProperty("Akquiseliste", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.AuftraegeDebitoren).GetField("<Akquiseliste>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Maps the entity to table Akquise in schema QBASE. The null entries for function, SQL
        /// query, view name and view schema record that the type is mapped to neither a function, a
        /// raw query nor a view.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema is repeated in each complex type's annotations below, so changing it here
            // means changing it there too.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name must match the Relational:TableName of the four complex types,
            // because their columns live in this same table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Akquise");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, EF Core on SQL Server does not use a plain OUTPUT clause for this table
            // when saving. It fetches generated values such as the identity ID another way.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Maps the TechDatenType value object into 12 TechDaten-prefixed columns of the Akquise
        /// row, covering the created, changed, archived and deleted fields plus V5DbName and V5ID.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The CLR type is passed twice, once as type and once as target type. The name
                // string combines owner, property and type, so TechDatenType used under another
                // property would get a separate complex type. No nullable argument is given, so
                // the property is mapped as non-nullable. propertyCount 12 matches the AddProperty
                // calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Akquise.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);
                // Inner members are added to this ComplexType, not to the entity. They bind to
                // named private fields such as _archiviert rather than auto-property backing
                // fields, so those exact field names in TechDatenType must stay as written.
                var complexType = runtimeComplexProperty.ComplexType;

                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // The column name is the complex property name followed by the member name, here
                // TechDatenArchiviert. This prefix keeps members of different complex properties
                // from sharing a column in one table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable date: null means no archive date was set. The Archiviert flag itself
                // is a separate required bool.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // All four user fields in TechDaten are limited to 4 characters. This setting does
                // not shorten values, so longer input has to be cut or rejected before saving.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The only required date in TechDaten. Its sentinel is default(DateTime), so a
                // TechDaten whose creation date was never set holds that minimum value.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only user field without nullable: true, so it is mapped as
                // required. The archive, change and delete user fields may be null.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable change date, paired with the nullable GeaendertUser below. Both stay
                // null until a change is recorded.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A required bool with sentinel false. Nothing in this mapping ties it to
                // GeloeschtDatum or GeloeschtUser, so a row can be flagged without a date or user.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable string limited to 50 characters, stored in column TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable int in column TechDatenV5ID. It has strategy None, so it is never
                // filled by the database.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type carries the same table and schema annotations as the entity,
                // because its columns live in QBASE.Akquise. These must stay equal to the values
                // in CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Akquise");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property, already attached to the entity through
                // AddComplexProperty.
                return runtimeComplexProperty;
            }
        }
        /// <summary>
        /// Maps the AdressenType value object into 6 TnAnschrift-prefixed address columns of the
        /// Akquise row. Every member is a nullable string with its own length limit.
        /// </summary>
        public static class TnAnschriftComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Non-nullable complex property named by owner and property. propertyCount 6
                // matches the six AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TnAnschrift",
                    typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType),
                    "Priletra.life.data.EntityClasses.Akquise.TnAnschrift#AdressenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("TnAnschrift", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<TnAnschrift>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 6);
                var complexType = runtimeComplexProperty.ComplexType;

                // The house number is stored as text limited to 16 characters, so values with
                // letters or ranges fit.
                var hausNr = complexType.AddProperty(
                    "HausNr",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("HausNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_hausNr", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 16);
                hausNr.AddAnnotation("Relational:ColumnName", "TnAnschriftHausNr");
                hausNr.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var ort = complexType.AddProperty(
                    "Ort",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Ort", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_ort", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 100);
                ort.AddAnnotation("Relational:ColumnName", "TnAnschriftOrt");
                ort.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The postal code is kept as a string limited to 15 characters. Leading zeros and
                // non-numeric formats survive, which a numeric column would not allow.
                var plz = complexType.AddProperty(
                    "Plz",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Plz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_plz", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 15);
                plz.AddAnnotation("Relational:ColumnName", "TnAnschriftPlz");
                plz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var postfach = complexType.AddProperty(
                    "Postfach",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Postfach", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_postfach", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 20);
                postfach.AddAnnotation("Relational:ColumnName", "TnAnschriftPostfach");
                postfach.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The property is spelled Straße, but the column is TnAnschriftStrasse with ss.
                // The column name comes only from this annotation, so renaming the property alone
                // does not rename the column.
                var straße = complexType.AddProperty(
                    "Straße",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Straße", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_straße", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 200);
                straße.AddAnnotation("Relational:ColumnName", "TnAnschriftStrasse");
                straße.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var zustellzusatz = complexType.AddProperty(
                    "Zustellzusatz",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetProperty("Zustellzusatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.AdressenType).GetField("_zustellzusatz", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 200);
                zustellzusatz.AddAnnotation("Relational:ColumnName", "TnAnschriftZustellzusatz");
                zustellzusatz.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same table and schema annotations as TechDaten, because the address columns also
                // live in QBASE.Akquise.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Akquise");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
        /// <summary>
        /// Maps the KommunikationType value object into 9 TnKommunikation-prefixed contact columns.
        /// All members are nullable strings; only Bemerkungen has no length limit.
        /// </summary>
        public static class TnKommunikationComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The name string makes this complex type specific to Akquise.TnKommunikation.
                // propertyCount 9 matches the AddProperty calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TnKommunikation",
                    typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType),
                    "Priletra.life.data.EntityClasses.Akquise.TnKommunikation#KommunikationType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("TnKommunikation", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<TnKommunikation>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 9);
                var complexType = runtimeComplexProperty.ComplexType;

                // Its column TnKommunikationBemerkungen keeps it apart from the entity's own
                // Bemerkungen column. Like that one, it has no length limit.
                var bemerkungen = complexType.AddProperty(
                    "Bemerkungen",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_bemerkungen", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                bemerkungen.AddAnnotation("Relational:ColumnName", "TnKommunikationBemerkungen");
                bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Both e-mail fields and Homepage allow up to 500 characters, while the phone,
                // mobile and fax fields below allow 255.
                var eMail1 = complexType.AddProperty(
                    "EMail1",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("EMail1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_eMail1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 500);
                eMail1.AddAnnotation("Relational:ColumnName", "TnKommunikationEMail1");
                eMail1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var eMail2 = complexType.AddProperty(
                    "EMail2",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("EMail2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_eMail2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 500);
                eMail2.AddAnnotation("Relational:ColumnName", "TnKommunikationEMail2");
                eMail2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var homepage = complexType.AddProperty(
                    "Homepage",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Homepage", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_homepage", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 500);
                homepage.AddAnnotation("Relational:ColumnName", "TnKommunikationHomepage");
                homepage.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Mobil1, Mobil2, Telefax, Telefon1 and Telefon2 share the same nullable
                // 255-character mapping and differ only in name, field and column.
                var mobil1 = complexType.AddProperty(
                    "Mobil1",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Mobil1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_mobil1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                mobil1.AddAnnotation("Relational:ColumnName", "TnKommunikationMobil1");
                mobil1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var mobil2 = complexType.AddProperty(
                    "Mobil2",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Mobil2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_mobil2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                mobil2.AddAnnotation("Relational:ColumnName", "TnKommunikationMobil2");
                mobil2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var telefax = complexType.AddProperty(
                    "Telefax",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Telefax", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_telefax", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                telefax.AddAnnotation("Relational:ColumnName", "TnKommunikationTelefax");
                telefax.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var telefon1 = complexType.AddProperty(
                    "Telefon1",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Telefon1", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_telefon1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                telefon1.AddAnnotation("Relational:ColumnName", "TnKommunikationTelefon1");
                telefon1.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var telefon2 = complexType.AddProperty(
                    "Telefon2",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetProperty("Telefon2", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.KommunikationType).GetField("_telefon2", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 255);
                telefon2.AddAnnotation("Relational:ColumnName", "TnKommunikationTelefon2");
                telefon2.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Repeats the QBASE.Akquise table mapping for the contact columns.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Akquise");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
        /// <summary>
        /// Maps the NameType value object into 4 TnName-prefixed columns: Anrede, Nachname, Titel
        /// and Vorname, all nullable strings.
        /// </summary>
        public static class TnNameComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // Non-nullable complex property. propertyCount 4 matches the four AddProperty
                // calls below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TnName",
                    typeof(global::Priletra.life.data.ValueTypeClasses.NameType),
                    "Priletra.life.data.EntityClasses.Akquise.TnName#NameType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.NameType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetProperty("TnName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Akquise).GetField("<TnName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 4);
                var complexType = runtimeComplexProperty.ComplexType;

                // Anrede and Titel are limited to 50 characters, and Nachname and Vorname to 100.
                var anrede = complexType.AddProperty(
                    "Anrede",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Anrede", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_anrede", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                anrede.AddAnnotation("Relational:ColumnName", "TnNameAnrede");
                anrede.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var nachname = complexType.AddProperty(
                    "Nachname",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Nachname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_nachname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 100);
                nachname.AddAnnotation("Relational:ColumnName", "TnNameNachname");
                nachname.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var titel = complexType.AddProperty(
                    "Titel",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_titel", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                titel.AddAnnotation("Relational:ColumnName", "TnNameTitel");
                titel.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var vorname = complexType.AddProperty(
                    "Vorname",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.NameType).GetField("_vorname", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 100);
                vorname.AddAnnotation("Relational:ColumnName", "TnNameVorname");
                vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Same QBASE.Akquise table annotations as the other three complex types, kept
                // equal to CreateAnnotations.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Akquise");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the TnName complex property, which is already registered on the entity
                // type.
                return runtimeComplexProperty;
            }
        }
    }
}
