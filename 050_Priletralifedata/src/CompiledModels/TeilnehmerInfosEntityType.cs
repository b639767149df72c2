/*
 * Builds the Entity Framework Core runtime metadata for the TeilnehmerInfos entity. It adds 36
 * scalar properties, four complex properties whose columns sit in the same table, the primary key,
 * seven indexes, eight foreign keys with their navigations, and the table mapping. Create must run
 * first, because the CreateForeignKey methods look up this entity's properties by name. Each
 * CreateForeignKey method also needs its principal entity type already built with a key on "ID".
 * CreateAnnotations then sets the table mapping. Every member is bound by reflection to a CLR
 * property and its backing field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// The attribute marks the class as part of EF Core's internal API surface. The class holds no
    /// fields, so each static method works only on the model objects passed to it and keeps nothing
    /// between calls.
    /// </summary>
    [Microsoft.EntityFrameworkCore.Infrastructure.EntityFrameworkInternalAttribute]
    public class TeilnehmerInfosEntityType
    {
        /// <summary>
        /// Registers the entity type in the given model, fills in its scalar members, complex
        /// members, key and indexes, and returns it. The same object is later handed to the
        /// CreateForeignKey methods and to CreateAnnotations. baseEntityType is passed through
        /// unchanged, so with the default null the entity is a root type with no base.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // The counts are size hints for the entity's member collections and agree with what is
            // added. There are 36 AddProperty calls below, 4 complex-property calls, 7 AddIndex
            // calls without names and one AddKey. The 8 foreign keys and 8 navigations come from
            // CreateForeignKey1 to CreateForeignKey8, which each add one of both on this type.
            // Adding or removing a member means adjusting the matching count. sharedClrType false
            // ties this entity name to exactly one CLR type.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.TeilnehmerInfos",
                typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyCount: 36,
                complexPropertyCount: 4,
                navigationCount: 8,
                foreignKeyCount: 8,
                unnamedIndexCount: 7,
                keyCount: 1,
                namedIndexCount: 0);

            // TeilnehmerID is the only non-nullable scalar here. ValueGenerated.Never means the
            // application supplies the value. Through CreateForeignKey6 the same column is also
            // the foreign key to Teilnehmer.ID, so a row with TeilnehmerID 42 belongs to the
            // Teilnehmer whose ID is 42. PropertySaveBehavior.Throw makes EF throw if the value
            // changes after the row was saved, so the row can't be moved to another Teilnehmer.
            // The sentinel 0 is the value EF treats as "not set".
            var tEILNEHMERID = runtimeEntityType.AddProperty(
                "TeilnehmerID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("TeilnehmerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<TeilnehmerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                sentinel: 0);
            // With strategy None and ValueGenerated.Never, the SQL Server provider does not treat
            // this single int key as an IDENTITY column. That matters because a key borrowed from
            // Teilnehmer must keep exactly the value that was assigned.
            tEILNEHMERID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable bool gives three states, null, false and true. Code that reads it has to
            // handle null separately from false; nothing in the model defaults it.
            var aLGI = runtimeEntityType.AddProperty(
                "ALGI",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ALGI", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ALGI>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            // Every scalar property in this type carries the same strategy-None annotation. For
            // columns that are not keys it only records that the database generates nothing for
            // them.
            aLGI.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // ALGII is a separate nullable flag. The model neither links it to ALGI nor makes the
            // two exclusive, so both may be true, false or null at once.
            var aLGII = runtimeEntityType.AddProperty(
                "ALGII",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ALGII", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ALGII>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            aLGII.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable DateTime with no converter. The model does not require it to be filled
            // when ALGI is true, so any such rule has to be enforced outside this mapping.
            var aLGIbis = runtimeEntityType.AddProperty(
                "ALGIbis",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ALGIbis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ALGIbis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            aLGIbis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string capped at 20 characters in the model. EF does not check string
            // length when saving, so whether a 21-character value fails depends on the database
            // column, not on this metadata.
            var amtsgerichtAz = runtimeEntityType.AddProperty(
                "AmtsgerichtAz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("AmtsgerichtAz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<AmtsgerichtAz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 20);
            amtsgerichtAz.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Stored without a converter, so only the date and time value is persisted. The
            // DateTimeKind is not kept: a value saved as Utc comes back from SQL Server as
            // Unspecified.
            var amtsgerichtBeschlussdatum = runtimeEntityType.AddProperty(
                "AmtsgerichtBeschlussdatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("AmtsgerichtBeschlussdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<AmtsgerichtBeschlussdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            amtsgerichtBeschlussdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey1, pointing at the principal's "ID", and
            // indexed by the first AddIndex below. Null means no Amtsgericht is linked. EF keeps
            // this value and the Amtsgericht navigation in step during change detection.
            var amtsgerichtID = runtimeEntityType.AddProperty(
                "AmtsgerichtID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("AmtsgerichtID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<AmtsgerichtID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            amtsgerichtID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag with no default configured. A new entity saves whatever its CLR
            // property holds, including null.
            var arbeitserlaubnis = runtimeEntityType.AddProperty(
                "Arbeitserlaubnis",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Arbeitserlaubnis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Arbeitserlaubnis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            arbeitserlaubnis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // An independent nullable flag. The model does not relate it to Spätaussiedler further
            // down, so the two can hold contradicting values.
            var aussiedler = runtimeEntityType.AddProperty(
                "Aussiedler",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Aussiedler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Aussiedler>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            aussiedler.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag with no length, default or generation. The database receives exactly
            // the CLR value.
            var bedarfsgemeinschaft = runtimeEntityType.AddProperty(
                "Bedarfsgemeinschaft",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Bedarfsgemeinschaft", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Bedarfsgemeinschaft>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            bedarfsgemeinschaft.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A string without maxLength, so the model sets no length limit here. By contrast, the
            // Az fields are capped at 20 and the Sachbearbeiter and Unterbringung text fields at
            // 100.
            var bemerkungen = runtimeEntityType.AddProperty(
                "Bemerkungen",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Bemerkungen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Bemerkungen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            bemerkungen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey2 and the subject of the second index. Like
            // the other reference IDs it is nullable, so a row may exist without a Bezugsperson.
            var bezugspersonID = runtimeEntityType.AddProperty(
                "BezugspersonID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("BezugspersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<BezugspersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            bezugspersonID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag with no rule attached. Null is kept as null and not read as false.
            var elternGetrennt = runtimeEntityType.AddProperty(
                "ElternGetrennt",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ElternGetrennt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ElternGetrennt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            elternGetrennt.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The name string contains a non-ASCII letter. GetProperty matches names
            // case-sensitively and character by character, so the literal must match the CLR
            // property exactly or the lookup returns null.
            var härtefall = runtimeEntityType.AddProperty(
                "Härtefall",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Härtefall", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Härtefall>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            härtefall.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // The local variable is spelled "kostenTräger", but only the string literal
            // "KostenträgerWerkstattAz" reaches EF and reflection. A literal written with the
            // capital T would find no property. Like AmtsgerichtAz, this string is capped at 20
            // characters.
            var kostenTrägerWerkstattAz = runtimeEntityType.AddProperty(
                "KostenträgerWerkstattAz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWerkstattAz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWerkstattAz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 20);
            kostenTrägerWerkstattAz.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey3, covered by the third index. It belongs with
            // KostenträgerWerkstattAz, KostenträgerWerkstattSachbearbeiter and the
            // KostenträgerWerkstattZeitraum complex property, but the model does not require these
            // to be filled together.
            var kostenTrägerWerkstattID = runtimeEntityType.AddProperty(
                "KostenträgerWerkstattID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWerkstattID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWerkstattID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            kostenTrägerWerkstattID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string capped at 100 characters. It is plain text and not a reference: no
            // foreign key or index uses it.
            var kostenTrägerWerkstattSachbearbeiter = runtimeEntityType.AddProperty(
                "KostenträgerWerkstattSachbearbeiter",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWerkstattSachbearbeiter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWerkstattSachbearbeiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            kostenTrägerWerkstattSachbearbeiter.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Starts a group that repeats the Werkstatt shape for Wohnheim: an Az string of 20
            // characters, a nullable foreign-key ID, a Sachbearbeiter string of 100 characters,
            // and a ZeitraumType complex property added further down.
            var kostenTrägerWohnheimAz = runtimeEntityType.AddProperty(
                "KostenträgerWohnheimAz",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWohnheimAz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWohnheimAz>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 20);
            kostenTrägerWohnheimAz.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey4 and the subject of the fourth index. It is
            // nullable, and its value is independent of KostenträgerWerkstattID, so both may point
            // to the same or different Kontakte rows.
            var kostenTrägerWohnheimID = runtimeEntityType.AddProperty(
                "KostenträgerWohnheimID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWohnheimID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWohnheimID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            kostenTrägerWohnheimID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string limited to 100 characters in the model. EF itself does not enforce
            // the limit.
            var kostenTrägerWohnheimSachbearbeiter = runtimeEntityType.AddProperty(
                "KostenträgerWohnheimSachbearbeiter",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWohnheimSachbearbeiter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWohnheimSachbearbeiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            kostenTrägerWohnheimSachbearbeiter.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag. Nothing connects it to the Unterbringung columns.
            var lernortWohnen = runtimeEntityType.AddProperty(
                "LernortWohnen",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("LernortWohnen", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<LernortWohnen>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            lernortWohnen.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag with no default. A new entity stores null unless the CLR property
            // was set.
            var migrationshintergrund = runtimeEntityType.AddProperty(
                "Migrationshintergrund",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Migrationshintergrund", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Migrationshintergrund>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            migrationshintergrund.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Free text of up to 20 characters. The model has no list of allowed values, no check
            // and no converter, so any string is accepted at this level.
            var rechtskreis = runtimeEntityType.AddProperty(
                "Rechtskreis",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Rechtskreis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Rechtskreis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 20);
            rechtskreis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag mapped one-to-one to its column.
            var rehaFall = runtimeEntityType.AddProperty(
                "RehaFall",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("RehaFall", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<RehaFall>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            rehaFall.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey5, covered by the fifth index. Null leaves the
            // Sorgerecht navigation empty.
            var sorgerechtID = runtimeEntityType.AddProperty(
                "SorgerechtID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("SorgerechtID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<SorgerechtID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            sorgerechtID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag with no generation or default.
            var sozialhilfe = runtimeEntityType.AddProperty(
                "Sozialhilfe",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Sozialhilfe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Sozialhilfe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            sozialhilfe.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag. It is not tied to Aussiedler, so both may be set.
            var spätaussiedler = runtimeEntityType.AddProperty(
                "Spätaussiedler",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Spätaussiedler", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Spätaussiedler>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            spätaussiedler.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A string with no maxLength, so unlike most text columns here the model places no
            // length limit on it.
            var umfangBetreuung = runtimeEntityType.AddProperty(
                "UmfangBetreuung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UmfangBetreuung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UmfangBetreuung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            umfangBetreuung.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable flag whose name contains a non-ASCII letter. The reflection lookups must
            // match the CLR names exactly.
            var unbegleiteterFlüchtling = runtimeEntityType.AddProperty(
                "UnbegleiteterFlüchtling",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnbegleiteterFlüchtling", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnbegleiteterFlüchtling>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            unbegleiteterFlüchtling.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Starts the Unterbringung group. UnterbringungEinheit, UnterbringungGruppenleiter,
            // UnterbringungHaus and UnterbringungZimmer are strings of at most 100 characters.
            // UnterbringungEinrichtungID is a foreign key, Unterbringungsform is a plain int, and
            // UnterbringungZeitraum is a complex property.
            var unterbringungEinheit = runtimeEntityType.AddProperty(
                "UnterbringungEinheit",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungEinheit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungEinheit>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            unterbringungEinheit.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey7, covered by the sixth index. Its navigation
            // is named "Unterbringungseinrichtung" and the inverse collection
            // "TeilnehmerInfosUnterbringung". The link rests on the property-name lookup in
            // CreateForeignKey7, not on matching names.
            var unterbringungEinrichtungID = runtimeEntityType.AddProperty(
                "UnterbringungEinrichtungID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungEinrichtungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungEinrichtungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            unterbringungEinrichtungID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string of up to 100 characters. It is stored as text and does not
            // reference a Kontakte row.
            var unterbringungGruppenleiter = runtimeEntityType.AddProperty(
                "UnterbringungGruppenleiter",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungGruppenleiter", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungGruppenleiter>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            unterbringungGruppenleiter.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string limited to 100 characters in the model.
            var unterbringungHaus = runtimeEntityType.AddProperty(
                "UnterbringungHaus",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungHaus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungHaus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            unterbringungHaus.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable string limited to 100 characters. Like the other Unterbringung text
            // fields it has no index.
            var unterbringungZimmer = runtimeEntityType.AddProperty(
                "UnterbringungZimmer",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungZimmer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungZimmer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true,
                maxLength: 100);
            unterbringungZimmer.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // A nullable int with no foreign key, index or converter. Its values are not checked
            // against any list in the model, so any int or null is stored as given.
            var unterbringungsform = runtimeEntityType.AddProperty(
                "Unterbringungsform",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Unterbringungsform", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Unterbringungsform>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            unterbringungsform.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Foreign-key column of CreateForeignKey8 and the subject of the seventh index. It is
            // the last of the seven nullable reference IDs, all of which point at a principal
            // "ID".
            var zivilrechtlicherBetreuerID = runtimeEntityType.AddProperty(
                "ZivilrechtlicherBetreuerID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ZivilrechtlicherBetreuerID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ZivilrechtlicherBetreuerID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                nullable: true);
            zivilrechtlicherBetreuerID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

            // Adds the first complex property. Its two date columns sit in this entity's table.
            // The four calls here account for complexPropertyCount 4 in AddEntityType.
            var kostenTrägerWerkstattZeitraum = TeilnehmerInfosEntityType.KostenträgerWerkstattZeitraumComplexProperty.Create(runtimeEntityType);

            // The Wohnheim counterpart. Its columns get the KostenträgerWohnheimZeitraum prefix,
            // so they don't collide with the Werkstatt columns, although both use ZeitraumType.
            var kostenTrägerWohnheimZeitraum = TeilnehmerInfosEntityType.KostenträgerWohnheimZeitraumComplexProperty.Create(runtimeEntityType);

            // Adds twelve bookkeeping columns, all prefixed "TechDaten", to the same table.
            var techDaten = TeilnehmerInfosEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // The third use of ZeitraumType. Each use gets its own complex type name, so the three
            // never share columns.
            var unterbringungZeitraum = TeilnehmerInfosEntityType.UnterbringungZeitraumComplexProperty.Create(runtimeEntityType);

            // The key is built from the property object returned by AddProperty, so it must come
            // after the TeilnehmerID property is added. It is a single-column key on a column that
            // is also the foreign key of CreateForeignKey6.
            var key = runtimeEntityType.AddKey(
                new[] { tEILNEHMERID });
            // Making it the primary key gives EF its identity map. Tracking two TeilnehmerInfos
            // instances with the same TeilnehmerID in one context makes EF throw.
            runtimeEntityType.SetPrimaryKey(key);

            // Seven non-unique, unnamed indexes, one for each nullable foreign-key column.
            // TeilnehmerID gets none because the primary key already covers it. This one serves
            // AmtsgerichtID, which lets EF and the database find all rows that point at one
            // Kontakte row.
            var index = runtimeEntityType.AddIndex(
                new[] { amtsgerichtID });

            // Index for BezugspersonID, the column of CreateForeignKey2.
            var index0 = runtimeEntityType.AddIndex(
                new[] { bezugspersonID });

            // Index for KostenträgerWerkstattID, the column of CreateForeignKey3.
            var index1 = runtimeEntityType.AddIndex(
                new[] { kostenTrägerWerkstattID });

            // Index for KostenträgerWohnheimID, the column of CreateForeignKey4.
            var index2 = runtimeEntityType.AddIndex(
                new[] { kostenTrägerWohnheimID });

            // Index for SorgerechtID, the column of CreateForeignKey5.
            var index3 = runtimeEntityType.AddIndex(
                new[] { sorgerechtID });

            // Index for UnterbringungEinrichtungID, the column of CreateForeignKey7.
            var index4 = runtimeEntityType.AddIndex(
                new[] { unterbringungEinrichtungID });

            // Index for ZivilrechtlicherBetreuerID, the column of CreateForeignKey8. This makes
            // seven indexes, matching unnamedIndexCount.
            var index5 = runtimeEntityType.AddIndex(
                new[] { zivilrechtlicherBetreuerID });

            // The entity returned here still has no foreign keys, navigations or table
            // annotations. Those are added by the CreateForeignKey methods and CreateAnnotations,
            // once this object exists.
            return runtimeEntityType;
        }

        /// <summary>
        /// The first of seven optional many-to-one links from this entity to Kontakte; only
        /// CreateForeignKey6 differs. The principal's CLR type must be Kontakte, because the
        /// inverse navigation is read from that type. Both entity types must already hold the named
        /// properties and the key on "ID", since everything is looked up by name here.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // unique false and required false let many rows share one Kontakte row and let
            // AmtsgerichtID be null. With NoAction, deleting the Kontakte row does not cascade. EF
            // sets AmtsgerichtID to null on dependents it is tracking, and the database decides
            // for the rest.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("AmtsgerichtID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // onDependent true puts the single-reference navigation on TeilnehmerInfos. It is
            // typed Kontakte and bound to the auto-property and its backing field.
            var amtsgericht = declaringEntityType.AddNavigation("Amtsgericht",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Amtsgericht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Amtsgericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse side is a List on Kontakte. Each foreign key has its own inverse
            // collection, so one row can appear several times. If Kontakte 7 is both Amtsgericht
            // and Bezugsperson of a row, that row is in TeilnehmerInfosAmtsgericht and in
            // TeilnehmerInfosBezugsperson of Kontakte 7.
            var teilnehmerInfosAmtsgericht = principalEntityType.AddNavigation("TeilnehmerInfosAmtsgericht",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosAmtsgericht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosAmtsgericht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the foreign key so the caller can keep a handle on it; the navigations are
            // already attached to both entity types.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but for BezugspersonID: optional, not unique, NoAction
        /// on delete, principal key "ID" on Kontakte.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey2(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // BezugspersonID must already exist on this entity, so Create has to run before this
            // method.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BezugspersonID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // Dependent-side reference named Bezugsperson, typed Kontakte.
            var bezugsperson = declaringEntityType.AddNavigation("Bezugsperson",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Bezugsperson", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Bezugsperson>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Kontakte, separate from the Amtsgericht one even if both point
            // to the same Kontakte row.
            var teilnehmerInfosBezugsperson = principalEntityType.AddNavigation("TeilnehmerInfosBezugsperson",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosBezugsperson", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosBezugsperson>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Links KostenträgerWerkstattID to Kontakte.ID as an optional many-to-one relation.
        /// Deleting the Kontakte row does not cascade to these rows.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey3(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // NoAction with required false: tracked dependents lose their KostenträgerWerkstattID
            // when the principal is deleted, but rows are never removed through this relation.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KostenträgerWerkstattID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // The navigation name string uses "Kostenträger" with a small t; GetProperty needs
            // that exact spelling, whatever the local variable says.
            var kostenTrägerWerkstatt = declaringEntityType.AddNavigation("KostenträgerWerkstatt",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWerkstatt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWerkstatt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection on Kontakte collects every TeilnehmerInfos row whose
            // KostenträgerWerkstattID points at that Kontakte row.
            var teilnehmerInfosKostenTrägerWerkstatt = principalEntityType.AddNavigation("TeilnehmerInfosKostenträgerWerkstatt",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosKostenträgerWerkstatt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosKostenträgerWerkstatt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Wohnheim counterpart of CreateForeignKey3. It uses KostenträgerWohnheimID and the
        /// separate inverse collection TeilnehmerInfosKostenträgerWohnheim.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey4(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Optional and non-unique. One Kontakte row may be the Wohnheim entry of many rows,
            // and null means none.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KostenträgerWohnheimID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // Dependent-side reference typed Kontakte, bound by reflection like the other
            // navigations.
            var kostenTrägerWohnheim = declaringEntityType.AddNavigation("KostenträgerWohnheim",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWohnheim", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWohnheim>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The inverse List on Kontakte is distinct from the Werkstatt collection, so the two
            // roles of one Kontakte row are kept apart.
            var teilnehmerInfosKostenTrägerWohnheim = principalEntityType.AddNavigation("TeilnehmerInfosKostenträgerWohnheim",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosKostenträgerWohnheim", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosKostenträgerWohnheim>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from SorgerechtID to Kontakte.ID with the same rules as the other Kontakte
        /// relations.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey5(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Not unique and not required, with NoAction on delete: deleting the principal never
            // deletes these rows.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("SorgerechtID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // Reference navigation Sorgerecht on the dependent side.
            var sorgerecht = declaringEntityType.AddNavigation("Sorgerecht",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Sorgerecht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Sorgerecht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection TeilnehmerInfosSorgerecht on Kontakte, the inverse of the Sorgerecht
            // reference.
            var teilnehmerInfosSorgerecht = principalEntityType.AddNavigation("TeilnehmerInfosSorgerecht",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosSorgerecht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosSorgerecht>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The only relation that is not to Kontakte. It binds each TeilnehmerInfos row to its
        /// Teilnehmer through the primary key itself, so the principal type must be Teilnehmer and
        /// must already have its "ID" key.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey6(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Cascade, unique, required and ownership together make TeilnehmerInfos an owned
            // one-to-one part of Teilnehmer. Every row needs a Teilnehmer. Deleting a Teilnehmer
            // deletes its row, so deleting Teilnehmer 42 removes TeilnehmerInfos 42. EF loads
            // owned entities together with their owner in queries.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // Reference from the owned row back to its Teilnehmer, set on the dependent side.
            var teilnehmer = declaringEntityType.AddNavigation("Teilnehmer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Teilnehmer),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Teilnehmer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Teilnehmer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // On Teilnehmer the inverse is a single reference named Zusatzinfos, not a collection,
            // because the foreign key is unique.
            var zusatzinfos = principalEntityType.AddNavigation("Zusatzinfos",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmer).GetProperty("Zusatzinfos", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Teilnehmer).GetField("<Zusatzinfos>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returns the ownership foreign key; by now both navigations are registered.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from UnterbringungEinrichtungID to Kontakte.ID. The navigation and
        /// collection names don't repeat the column name, so the column literal here is what
        /// connects them.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey7(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Not unique, not required, NoAction: many rows may share one Unterbringung Kontakte
            // row, and deleting it never cascades here.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("UnterbringungEinrichtungID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // Reference navigation named Unterbringungseinrichtung, typed Kontakte.
            var unterbringungseinrichtung = declaringEntityType.AddNavigation("Unterbringungseinrichtung",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("Unterbringungseinrichtung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<Unterbringungseinrichtung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection TeilnehmerInfosUnterbringung on Kontakte.
            var teilnehmerInfosUnterbringung = principalEntityType.AddNavigation("TeilnehmerInfosUnterbringung",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosUnterbringung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosUnterbringung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The last Kontakte link, from ZivilrechtlicherBetreuerID. It has the same optional,
        /// non-unique, NoAction shape as the other Kontakte relations.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey8(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // Null ZivilrechtlicherBetreuerID means no linked Kontakte row; a non-null value has
            // to match a Kontakte "ID".
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZivilrechtlicherBetreuerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.NoAction,
                unique: false,
                required: false);

            // Dependent-side reference ZivilrechtlicherBetreuer.
            var zivilrechtlicherBetreuer = declaringEntityType.AddNavigation("ZivilrechtlicherBetreuer",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("ZivilrechtlicherBetreuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<ZivilrechtlicherBetreuer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Inverse collection on Kontakte. Together with the six others, one Kontakte row can
            // show up in up to seven TeilnehmerInfos collections.
            var teilnehmerInfosZivilrechtlicherBetreuer = principalEntityType.AddNavigation("TeilnehmerInfosZivilrechtlicherBetreuer",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.TeilnehmerInfos>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("TeilnehmerInfosZivilrechtlicherBetreuer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<TeilnehmerInfosZivilrechtlicherBetreuer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational mapping on the finished entity type: a table and schema, and no
        /// view, SQL query or function. The complex-property Create methods repeat the same table
        /// and schema on their complex types.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // Null function, query and view annotations mean the entity maps to a table only, not
            // to a function, raw SQL or a view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema QBASE; queries target QBASE.TeilnehmerInfos.
            runtimeEntityType.AddAnnotation("Relational:Schema", "QBASE");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name equals the entity name and is stated explicitly. The complex types
            // use the same name, so their columns are read from this same row.
            runtimeEntityType.AddAnnotation("Relational:TableName", "TeilnehmerInfos");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With the OUTPUT clause off, the SQL Server provider writes INSERT and UPDATE
            // statements without OUTPUT. Turning it on would make SQL Server reject saves if the
            // table has enabled triggers.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the KostenträgerWerkstattZeitraum complex property: a ZeitraumType value whose
        /// Von and Bis become two columns of the TeilnehmerInfos table.
        /// </summary>
        public static class KostenträgerWerkstattZeitraumComplexProperty
        {
            /// <summary>
            /// Must be called with the TeilnehmerInfos entity type, because the property and
            /// backing field are looked up on that CLR type. Create calls it after all scalar
            /// properties are in place.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // The third argument names the complex type uniquely per use
                // ("...KostenträgerWerkstattZeitraum#ZeitraumType"), so the three ZeitraumType
                // properties get separate complex types and columns. No nullable argument is
                // passed, so the ZeitraumType instance is expected to be present; no period is
                // expressed as Von and Bis both null. propertyCount 2 matches Bis and Von.
                var complexProperty = declaringType.AddComplexProperty(
                    "KostenträgerWerkstattZeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.TeilnehmerInfos.KostenträgerWerkstattZeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWerkstattZeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWerkstattZeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                // Inner properties go onto the complex type, not onto the entity.
                var complexType = complexProperty.ComplexType;

                // ZeitraumType keeps its data in private fields named "bis" and "von", not in
                // auto-property backing fields. Renaming those fields makes GetField return null
                // here.
                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                // The column name is the property name prefixed with the complex property name.
                // The value of Bis is stored in KostenträgerWerkstattZeitraumBis.
                bis.AddAnnotation("Relational:ColumnName", "KostenträgerWerkstattZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Von is a nullable DateTime, like Bis. The model does not require Von to lie
                // before Bis.
                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                // Stored in the column KostenträgerWerkstattZeitraumVon of the same row.
                von.AddAnnotation("Relational:ColumnName", "KostenträgerWerkstattZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // The complex type carries the same table and schema as the entity, which keeps
                // its columns in QBASE.TeilnehmerInfos and not in a table of its own.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerInfos");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the complex property; Create stores it in a local only.
                return complexProperty;
            }
        }

        /// <summary>
        /// Same structure as KostenträgerWerkstattZeitraumComplexProperty, for the Wohnheim period.
        /// </summary>
        public static class KostenträgerWohnheimZeitraumComplexProperty
        {
            /// <summary>
            /// Also reads its CLR property from TeilnehmerInfos, so it needs that entity type as
            /// declaringType.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // A unique complex type name and two properties; the inner fields are again "bis"
                // and "von".
                var complexProperty = declaringType.AddComplexProperty(
                    "KostenträgerWohnheimZeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.TeilnehmerInfos.KostenträgerWohnheimZeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("KostenträgerWohnheimZeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<KostenträgerWohnheimZeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var complexType = complexProperty.ComplexType;

                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                // The prefix KostenträgerWohnheimZeitraum keeps these columns apart from the
                // Werkstatt and Unterbringung ones.
                bis.AddAnnotation("Relational:ColumnName", "KostenträgerWohnheimZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "KostenträgerWohnheimZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Same table mapping as the entity, so the Wohnheim dates are part of the
                // TeilnehmerInfos row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerInfos");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                return complexProperty;
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property. Its twelve values hold creation, change, archive
        /// and delete data plus V5DbName and V5ID, all as columns of TeilnehmerInfos.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Runs on the TeilnehmerInfos entity type; the property is read from that CLR type.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below. TechDatenType backs
                // its properties with underscore-prefixed private fields.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.TeilnehmerInfos.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12,
                    complexPropertyCount: 0);

                // The twelve inner properties are registered on this complex type.
                var complexType = complexProperty.ComplexType;

                // A non-nullable bool with sentinel false. The column always holds a value, and
                // false is what EF sees as "not set".
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                // Each TechDaten column takes the prefix "TechDaten", as in TechDatenArchiviert.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable timestamp. The model does not tie it to Archiviert, so a true flag
                // with a null date is allowed here.
                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A user string capped at 4 characters. EF does not check the length, so a
                // 5-character value is only stopped, if at all, by the database column.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Non-nullable DateTime whose sentinel equals default(DateTime). A value never
                // assigned is indistinguishable from that sentinel, and nothing here fills it in,
                // since ValueGenerated is Never.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // The only string in this file registered without nullable: true, so the model
                // treats ErstelltUser as required. It is also capped at 4 characters.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable change timestamp. Nothing in the model sets it on update, so the code
                // that saves must assign it.
                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable, at most 4 characters, and filled only by application code.
                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A non-nullable bool with sentinel false. As a plain column it does not filter
                // queries by itself.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable timestamp, independent of Geloescht in the model.
                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // Nullable and limited to 4 characters, like the other user fields.
                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable string of up to 50 characters, stored as TechDatenV5DbName.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                // A nullable int with no key, index or foreign key, stored in TechDatenV5ID.
                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // The same table and schema as the entity, so all twelve TechDaten columns live in
                // the TeilnehmerInfos row.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerInfos");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the TechDaten complex property after its twelve members are added.
                return complexProperty;
            }
        }

        /// <summary>
        /// Builds UnterbringungZeitraum, the third ZeitraumType use, with the same Bis and Von
        /// fields and its own column prefix.
        /// </summary>
        public static class UnterbringungZeitraumComplexProperty
        {
            /// <summary>
            /// Needs the TeilnehmerInfos entity type, because the property and its backing field
            /// are found on that CLR type.
            /// </summary>
            public static Microsoft.EntityFrameworkCore.Metadata.RuntimeComplexProperty Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringType)
            {
                // A complex type name distinct from the two Kostenträger periods, and two inner
                // properties.
                var complexProperty = declaringType.AddComplexProperty(
                    "UnterbringungZeitraum",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.TeilnehmerInfos.UnterbringungZeitraum#ZeitraumType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetProperty("UnterbringungZeitraum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.TeilnehmerInfos).GetField("<UnterbringungZeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 2,
                    complexPropertyCount: 0);

                var complexType = complexProperty.ComplexType;

                var bis = complexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                // UnterbringungZeitraumBis is the column for this Bis, separate from the other two
                // ZeitraumType uses.
                bis.AddAnnotation("Relational:ColumnName", "UnterbringungZeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);

                var von = complexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                    nullable: true);
                // UnterbringungZeitraumVon holds this Von; it may be null independently of Bis.
                von.AddAnnotation("Relational:ColumnName", "UnterbringungZeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.None);
                // Table and schema match the entity, which keeps these two columns in
                // QBASE.TeilnehmerInfos.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QBASE");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "TeilnehmerInfos");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returns the last of the four complex properties that Create adds.
                return complexProperty;
            }
        }
    }
}
