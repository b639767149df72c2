/*
 * Builds the EF Core runtime metadata that maps the MaßnahmeergebnisseWeitereEntwicklung entity to
 * a SQL Server table. It covers 28 scalar properties, the TechDaten complex property, the ID
 * primary key, four indexes, four foreign keys with their navigation pairs, and the table
 * annotations. Create builds the entity type on a RuntimeModel and returns it. The
 * CreateForeignKeyN methods then link that type to each principal type by looking up properties by
 * name, so they need Create to have run first and the principal to already have a key on its ID.
 * CreateAnnotations attaches the schema and table mapping, and no data is read or written anywhere
 * in this code.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;

#pragma warning disable 219, 612, 618

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// EntityFrameworkInternal marks the class as EF Core infrastructure rather than application
    /// API. Its static methods each add one slice of metadata to the shared RuntimeEntityType and
    /// hold no state of their own.
    /// </summary>
    [EntityFrameworkInternal]
    public class MaßnahmeergebnisseWeitereEntwicklungEntityType
    {
        /// <summary>
        /// Adds every property, the complex property, the key and the indexes, but no relationships
        /// or table annotations. baseEntityType goes straight to AddEntityType, so null makes this
        /// a root type with no inheritance. The order matters: AddKey and AddIndex take the
        /// property objects returned by the earlier AddProperty calls, so properties must exist
        /// before the key and indexes that use them.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The counts match what is added below: 28 scalar properties, one complex property,
            // four navigations on this side, four foreign keys, four unnamed indexes and one key.
            // EF uses them to size its collections up front, so change them together with any
            // member that is added or removed.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung",
                typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung),
                baseEntityType,
                propertyCount: 28,
                complexPropertyCount: 1,
                navigationCount: 4,
                foreignKeyCount: 4,
                unnamedIndexCount: 4,
                keyCount: 1);

            // ID is an int that the database fills on insert. With ValueGenerated.OnAdd and
            // sentinel 0, an entity whose ID is still 0 counts as having no value, and EF leaves
            // the column to SQL Server. For example, a new entity with ID 0 gets its number from
            // the database, while one with ID 5 is treated as already keyed.
            // PropertySaveBehavior.Throw makes a change to ID after it has been saved raise an
            // exception. DeclaredOnly requires the property to be declared on this class itself,
            // and the ! assumes the lookup finds it.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<ID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn tells the provider that ID is an SQL Server IDENTITY column. The
            // value is read back after the INSERT and written into the entity's backing field.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Each property is reached through its public getter and the compiler's auto-property
            // backing field, which EF uses for direct reads and writes. With no maxLength, this
            // string has no length limit in the metadata, so the SQL Server provider maps it to
            // its unbounded string type. nullable: true allows NULL.
            var aussagenVerbleib = runtimeEntityType.AddProperty(
                "AussagenVerbleib",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("AussagenVerbleib", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<AussagenVerbleib>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Strategy None means no identity or sequence applies. The value saved is whatever the
            // entity holds, and the same annotation recurs on every ordinary column below.
            aussagenVerbleib.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as AussagenVerbleib: optional text with no length limit.
            var aussagenVermittlungsfaehigkeit = runtimeEntityType.AddProperty(
                "AussagenVermittlungsfaehigkeit",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("AussagenVermittlungsfaehigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<AussagenVermittlungsfaehigkeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            aussagenVermittlungsfaehigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the optional foreign key column for the Beendigungsgrund relationship wired
            // in CreateForeignKey1. Null means no reason is linked. Because that relationship uses
            // ClientSetNull, EF sets this back to null on tracked rows when the referenced
            // Beendigungsgruende row is deleted.
            var beendigungsgrundID = runtimeEntityType.AddProperty(
                "BeendigungsgrundID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("BeendigungsgrundID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<BeendigungsgrundID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // Foreign key values are copied from the principal's key, not produced by SQL Server,
            // which is why the strategy is None even though the column holds an ID.
            beendigungsgrundID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // maxLength 255 sets the column size. EF does not check the length on save, so a
            // longer value reaches SQL Server and fails there rather than being cut short.
            var beendigungsgrundText = runtimeEntityType.AddProperty(
                "BeendigungsgrundText",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("BeendigungsgrundText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<BeendigungsgrundText>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            beendigungsgrundText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Bool1 to Bool3 are tri-state, because null, false and true are kept apart in a
            // nullable bit column. Code that reads them has to handle null as well as false.
            var bool1 = runtimeEntityType.AddProperty(
                "Bool1",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Bool1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Bool1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bool1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same nullable bool shape as Bool1.
            var bool2 = runtimeEntityType.AddProperty(
                "Bool2",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Bool2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Bool2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bool2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same nullable bool shape as Bool1 and Bool2.
            var bool3 = runtimeEntityType.AddProperty(
                "Bool3",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Bool3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Bool3>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            bool3.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text with no length limit, stored and read back unchanged.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Eigenschaften", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Eigenschaften>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // GültigAb is the only required date among the entity's own scalar properties. Its
            // sentinel is default(DateTime), which is DateTime.MinValue. No generation or store
            // default is configured here, so an entity saved without setting it writes that
            // minimum value rather than failing.
            var gültigAb = runtimeEntityType.AddProperty(
                "GültigAb",
                typeof(DateTime),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("GültigAb", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<GültigAb>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
            // There is no value generation, so the caller has to supply a meaningful GültigAb
            // before saving.
            gültigAb.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the optional foreign key column for the Kontakt relationship in
            // CreateForeignKey2, which points at FirmenBase. Null leaves the row without a
            // Kontakt.
            var kontaktID = runtimeEntityType.AddProperty(
                "KontaktID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("KontaktID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<KontaktID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            kontaktID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a nullable bool, so an unanswered value (null) stays distinct from false.
            var massnahmzielErreicht = runtimeEntityType.AddProperty(
                "MassnahmzielErreicht",
                typeof(bool?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("MassnahmzielErreicht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<MassnahmzielErreicht>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            massnahmzielErreicht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional free text with no length limit.
            var postVermittlungBemerkung = runtimeEntityType.AddProperty(
                "PostVermittlungBemerkung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("PostVermittlungBemerkung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<PostVermittlungBemerkung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            postVermittlungBemerkung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // PostVermittlungsstatus is a required plain int, not an enum. Its sentinel 0 only
            // marks the CLR default. Since nothing generates this column, an entity that never
            // sets it saves 0.
            var postVermittlungsstatus = runtimeEntityType.AddProperty(
                "PostVermittlungsstatus",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("PostVermittlungsstatus", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<PostVermittlungsstatus>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            postVermittlungsstatus.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // String1 to String3 share one shape: nullable, with no length limit, mapped to
            // columns of the same names.
            var string1 = runtimeEntityType.AddProperty(
                "String1",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("String1", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<String1>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            string1.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as String1.
            var string2 = runtimeEntityType.AddProperty(
                "String2",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("String2", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<String2>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            string2.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same shape as String1 and String2.
            var string3 = runtimeEntityType.AddProperty(
                "String3",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("String3", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<String3>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            string3.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text with no length limit.
            var taetigkeit = runtimeEntityType.AddProperty(
                "Taetigkeit",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Taetigkeit", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Taetigkeit>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            taetigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the required foreign key column for the Teilnahmeverlauf relationship in
            // CreateForeignKey3. When the Teilnahmeverlauf navigation is set, EF copies the
            // principal's ID into it before saving. If it is left at the sentinel 0 with no
            // navigation, the row is saved pointing at ID 0.
            var teilnahmeverlaufID = runtimeEntityType.AddProperty(
                "TeilnahmeverlaufID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("TeilnahmeverlaufID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<TeilnahmeverlaufID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            // The property name and the column name differ, so SQL uses
            // MassnahmeergebnisTeilnahmeverlaufID. Renaming the CLR property does not move the
            // column, and a column rename has to be made in this annotation.
            teilnahmeverlaufID.AddAnnotation("Relational:ColumnName", "MassnahmeergebnisTeilnahmeverlaufID");
            teilnahmeverlaufID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is the optional foreign key column for the Verbleibsgrund relationship in
            // CreateForeignKey4. Null means no reason is linked.
            var verbleibsgrundID = runtimeEntityType.AddProperty(
                "VerbleibsgrundID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VerbleibsgrundID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VerbleibsgrundID>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            verbleibsgrundID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Capped at 255 characters like BeendigungsgrundText. Overlong values fail at SQL
            // Server, not in EF.
            var verbleibsgrundText = runtimeEntityType.AddProperty(
                "VerbleibsgrundText",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VerbleibsgrundText", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VerbleibsgrundText>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            verbleibsgrundText.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a nullable enum from Raldero.Enums. No value converter is attached in this
            // metadata, so EF's default enum mapping to the underlying integer type applies, and
            // null stays NULL.
            var vermittlungArbeitszeitform = runtimeEntityType.AddProperty(
                "VermittlungArbeitszeitform",
                typeof(VermittlungArbeitszeitform?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungArbeitszeitform", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungArbeitszeitform>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungArbeitszeitform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Unlike its enum-typed neighbours, VermittlungAuftragstyp is stored as text of up to
            // 255 characters.
            var vermittlungAuftragstyp = runtimeEntityType.AddProperty(
                "VermittlungAuftragstyp",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungAuftragstyp", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungAuftragstyp>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            vermittlungAuftragstyp.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // This is a nullable Ausbildungsform enum and, like VermittlungArbeitszeitform, has no
            // converter in this metadata.
            var vermittlungAusbildungsform = runtimeEntityType.AddProperty(
                "VermittlungAusbildungsform",
                typeof(Ausbildungsform?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungAusbildungsform", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungAusbildungsform>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungAusbildungsform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Optional text with no length limit.
            var vermittlungBegruendung = runtimeEntityType.AddProperty(
                "VermittlungBegruendung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungBegruendung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungBegruendung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungBegruendung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // VermittlungDatum and VermittlungWirksamAb are both optional DateTime values, so null
            // means unset. Unlike GültigAb, no sentinel is involved.
            var vermittlungDatum = runtimeEntityType.AddProperty(
                "VermittlungDatum",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungDatum>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Same optional DateTime shape as VermittlungDatum.
            var vermittlungWirksamAb = runtimeEntityType.AddProperty(
                "VermittlungWirksamAb",
                typeof(DateTime?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("VermittlungWirksamAb", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<VermittlungWirksamAb>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungWirksamAb.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Vermittlungsart is a plain nullable int, not one of the enum types used by its
            // neighbours.
            var vermittlungsart = runtimeEntityType.AddProperty(
                "Vermittlungsart",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Vermittlungsart", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Vermittlungsart>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            vermittlungsart.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
            // TechDaten is added after all scalar properties and before the key. Its columns live
            // in the same row as the entity's, so it needs no key or foreign key of its own.
            var techDaten = MaßnahmeergebnisseWeitereEntwicklungEntityType.TechDatenComplexProperty.Create(
                runtimeEntityType);

            // The primary key is the single property ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // SetPrimaryKey promotes the key added above. Without it the key would only be an
            // alternate key, and EF could not track instances by identity.
            runtimeEntityType.SetPrimaryKey(key);

            // One non-unique index is added per foreign key column. Being unnamed, each takes its
            // database name from convention, and they serve lookups from each principal to its
            // rows.
            var index = runtimeEntityType.AddIndex(
                new[] { beendigungsgrundID });

            // Index on KontaktID, backing the Kontakt relationship.
            var index0 = runtimeEntityType.AddIndex(
                new[] { kontaktID });

            // Index on TeilnahmeverlaufID. The property is passed by object, so the column rename
            // above applies here too.
            var index1 = runtimeEntityType.AddIndex(
                new[] { teilnahmeverlaufID });

            // Index on VerbleibsgrundID, backing the Verbleibsgrund relationship.
            var index2 = runtimeEntityType.AddIndex(
                new[] { verbleibsgrundID });

            // The returned type has no relationships yet. The CreateForeignKeyN methods add them
            // later and find the properties by the exact names used above.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links BeendigungsgrundID to the ID key of the Beendigungsgruende type and adds the
        /// navigation pair. declaringEntityType must be the type built by Create, and
        /// principalEntityType must already have a key on ID; the ! operators assume both lookups
        /// succeed.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull makes the relationship optional. Deleting a Beendigungsgruende row
            // sets BeendigungsgrundID to null only on rows EF is tracking. Untracked referencing
            // rows are left to the database's own constraint, which can reject the delete.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BeendigungsgrundID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // Beendigungsgrund is the reference navigation on this entity (onDependent: true) and
            // is typed Beendigungsgruende. EF keeps it in step with BeendigungsgrundID.
            var beendigungsgrund = declaringEntityType.AddNavigation("Beendigungsgrund",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Beendigungsgruende),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Beendigungsgrund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Beendigungsgrund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse side is a List collection of these entities on Beendigungsgruende. Both
            // navigations share the one foreign key object, which is how EF pairs them as
            // inverses.
            var maßnahmeergebnisseWeitereEntwicklung = principalEntityType.AddNavigation("MaßnahmeergebnisseWeitereEntwicklung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Beendigungsgruende).GetProperty("MaßnahmeergebnisseWeitereEntwicklung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Beendigungsgruende).GetField("<MaßnahmeergebnisseWeitereEntwicklung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a handle to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links KontaktID to the ID key of FirmenBase, with the same preconditions as
        /// CreateForeignKey1: Create has run and the principal has a key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This is also ClientSetNull, so removing a FirmenBase that EF tracks along with its
            // rows clears KontaktID on those rows instead of deleting them.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // The navigation is named Kontakt but typed FirmenBase. The property and its backing
            // field are both looked up under the name Kontakt.
            var kontakt = declaringEntityType.AddNavigation("Kontakt",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Kontakt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Kontakt>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // FirmenBase exposes the inverse collection under the same property name that the
            // other principals use, MaßnahmeergebnisseWeitereEntwicklung.
            var maßnahmeergebnisseWeitereEntwicklung = principalEntityType.AddNavigation("MaßnahmeergebnisseWeitereEntwicklung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetProperty("MaßnahmeergebnisseWeitereEntwicklung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.FirmenBase).GetField("<MaßnahmeergebnisseWeitereEntwicklung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a handle to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links TeilnahmeverlaufID to the ID key of Teilnahmeverlauf. This is the only required
        /// relationship of the four.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true matches the non-nullable int column. Cascade means deleting a
            // Teilnahmeverlauf also deletes its rows here. By EF's default, removing a row from
            // the principal's collection orphans it, and EF deletes it.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnahmeverlaufID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                required: true);

            // The reference navigation Teilnahmeverlauf sits on this entity. Setting it lets EF
            // fill TeilnahmeverlaufID from the principal's key on save.
            var teilnahmeverlauf = declaringEntityType.AddNavigation("Teilnahmeverlauf",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Teilnahmeverlauf", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Teilnahmeverlauf>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse List on Teilnahmeverlauf shares the foreign key object, so adding an
            // entity to it also ties the entity to that principal.
            var maßnahmeergebnisseWeitereEntwicklung = principalEntityType.AddNavigation("MaßnahmeergebnisseWeitereEntwicklung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetProperty("MaßnahmeergebnisseWeitereEntwicklung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Teilnahmeverlauf).GetField("<MaßnahmeergebnisseWeitereEntwicklung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a handle to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Links VerbleibsgrundID to the ID key of Verbleibsgruende, with the same preconditions as
        /// the other foreign key methods.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Optional with ClientSetNull, mirroring the Beendigungsgrund relationship.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("VerbleibsgrundID")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID")! })!,
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.ClientSetNull);

            // The reference navigation Verbleibsgrund sits on this entity and is typed
            // Verbleibsgruende.
            var verbleibsgrund = declaringEntityType.AddNavigation("Verbleibsgrund",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Verbleibsgruende),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("Verbleibsgrund", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<Verbleibsgrund>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse collection on Verbleibsgruende completes the pair.
            var maßnahmeergebnisseWeitereEntwicklung = principalEntityType.AddNavigation("MaßnahmeergebnisseWeitereEntwicklung",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::System.Collections.Generic.List<Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Verbleibsgruende).GetProperty("MaßnahmeergebnisseWeitereEntwicklung", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Verbleibsgruende).GetField("<MaßnahmeergebnisseWeitereEntwicklung>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a handle to it.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational mapping to an entity type that already exists. It takes the type
        /// as a parameter and does not create anything, so Create must have produced it first.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null for the function name, SQL query, view name and view schema leaves the entity
            // mapped to a table only.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // All mapping targets schema ZALLELIO; the table name keeps the ß exactly as the database
            // spells it.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            // With no SqlQuery, reads come from the table itself rather than from a defining SQL
            // statement.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name repeats the class name, ß included. The TechDaten complex type
            // carries the same name so that its columns land in this row.
            runtimeEntityType.AddAnnotation("Relational:TableName", "MaßnahmeergebnisseWeitereEntwicklung");
            // No view name means the entity is not read through a view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // The view schema is null along with the view name.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SQL Server saves do not use a plain OUTPUT clause to read back generated
            // values such as the identity ID. EF reads them with a different statement shape
            // instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Groups the TechDaten setup. Its Create is called from the entity's Create.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// declaringType is the entity type built above. Adds TechDaten as a required complex
            /// property of type TechDatenType with 12 scalar members and no nested complex members,
            /// then gives each member its own TechDaten-prefixed column in the entity's table.
            /// </summary>
            public static RuntimeComplexProperty Create(
                RuntimeEntityType declaringType)
            {
                // nullable: false requires every saved entity to hold a non-null TechDaten. The
                // string argument is the complex type's name within the model, made from the
                // entity, the property and the type. The two counts are sizing hints and must stay
                // in step with the members added below.
                var complexTechDatenConventionType = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetProperty("TechDaten", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.MaßnahmeergebnisseWeitereEntwicklung).GetField("<TechDaten>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The members are added to ComplexType, the shape of TechDatenType, not to the
                // property object. Create returns the property object.
                var complexTechDatenConventionType0 = complexTechDatenConventionType.ComplexType;

                // TechDatenType members are accessed through named private fields such as
                // _archiviert, not through auto-property backing fields. These field names must
                // stay in step with the class.
                var archiviert = complexTechDatenConventionType0.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Column names are set explicitly with a TechDaten prefix, so Archiviert is stored
                // in TechDatenArchiviert. Each member below follows the same rule.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // This is an optional timestamp, so null means it has not been set.
                var archiviertDatum = complexTechDatenConventionType0.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Maps to column TechDatenArchiviertDatum.
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // User columns hold at most 4 characters, and the same cap applies to
                // ErstelltUser, GeaendertUser and GeloeschtUser. EF does not check the length, so
                // longer values fail at SQL Server.
                var archiviertUser = complexTechDatenConventionType0.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                // Maps to column TechDatenArchiviertUser.
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is required and its sentinel is default(DateTime). Nothing
                // generates it, so the caller has to set it or DateTime.MinValue is stored.
                var erstelltDatum = complexTechDatenConventionType0.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified));
                // Maps to column TechDatenErstelltDatum.
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only non-nullable string in this metadata. Its column is NOT
                // NULL, so a null value is rejected by SQL Server when saving.
                var erstelltUser = complexTechDatenConventionType0.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                // Maps to column TechDatenErstelltUser.
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // This is an optional timestamp, so null means it has not been set.
                var geaendertDatum = complexTechDatenConventionType0.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Maps to column TechDatenGeaendertDatum.
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional user text, capped at 4 characters.
                var geaendertUser = complexTechDatenConventionType0.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                // Maps to column TechDatenGeaendertUser.
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // This is a required flag whose sentinel is false, and it has the same shape as
                // Archiviert.
                var geloescht = complexTechDatenConventionType0.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Maps to column TechDatenGeloescht.
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // This is an optional timestamp, so null means it has not been set.
                var geloeschtDatum = complexTechDatenConventionType0.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Maps to column TechDatenGeloeschtDatum.
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Optional user text, capped at 4 characters.
                var geloeschtUser = complexTechDatenConventionType0.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                // Maps to column TechDatenGeloeschtUser.
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5DbName allows up to 50 characters, which is longer than the 4-character user
                // columns.
                var v5DbName = complexTechDatenConventionType0.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                // Maps to column TechDatenV5DbName.
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // V5ID is a plain nullable int, and no foreign key in this metadata refers to it.
                var v5ID = complexTechDatenConventionType0.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                // Maps to column TechDatenV5ID.
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping so its columns resolve to
                // the same ZALLELIO table.
                complexTechDatenConventionType0.AddAnnotation("Relational:FunctionName", null);
                complexTechDatenConventionType0.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexTechDatenConventionType0.AddAnnotation("Relational:SqlQuery", null);
                // This must match the table name set in CreateAnnotations, so change the two
                // together.
                complexTechDatenConventionType0.AddAnnotation("Relational:TableName", "MaßnahmeergebnisseWeitereEntwicklung");
                complexTechDatenConventionType0.AddAnnotation("Relational:ViewName", null);
                complexTechDatenConventionType0.AddAnnotation("Relational:ViewSchema", null);
                // Returns the complex property, not its ComplexType. Callers reach the member list
                // through the ComplexType property.
                return complexTechDatenConventionType;
            }
        }
    }
}
