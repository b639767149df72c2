/*
 * Builds the EF Core runtime metadata for the Ereignisse entity, mapped to the SQL Server table
 * EMAW.Ereignisse. Create registers the entity on the RuntimeModel and adds, in order, 21 scalar
 * properties, the complex properties Kunde, Maßnahme (nesting Massnahmenummer) and TechDaten, the
 * primary key and two indexes. The members of the complex properties become further columns of the
 * same table. CreateForeignKey1 and CreateForeignKey2 tie DokumentID and MandantID to the ID keys
 * of Dokumente and Mandanten, with navigations at both ends. They look everything up by name, so
 * all three entity types must already be built. CreateAnnotations adds the table mapping to the
 * instance Create returned.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Type = System.Type;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds static factory methods only and stores nothing, so all state lives in the RuntimeModel
    /// and RuntimeEntityType passed in. Create must run before the other methods, which all take
    /// the entity type it returns. EntityFrameworkInternal marks the class as EF Core internal API
    /// rather than application code.
    /// </summary>
    [EntityFrameworkInternal]
    public class EreignisseEntityType
    {
        /// <summary>
        /// Returns the registered entity type so the foreign-key methods and CreateAnnotations can
        /// extend it. A null baseEntityType, the default, makes Ereignisse a root type without
        /// inheritance.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Snapshot change tracking keeps a copy of each tracked entity's original values and
            // finds changes by comparing against it, so Ereignisse needs no change notifications.
            // Among the trailing counts, 21 equals the scalar properties and 3 the complex
            // properties this method adds. Adding or removing a property leaves these numbers out
            // of step unless they are edited too.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Ereignisse",
                typeof(Ereignisse),
                baseEntityType,
                false,
                ChangeTrackingStrategy.Snapshot,
                null,
                false,
                null,
                null,
                0,
                21,
                3,
                9,
                0,
                0,
                2,
                2,
                0,
                1,
                0);

            // Primary key, set by SetPrimaryKey below. ValueGenerated.OnAdd with no SQL default
            // lets EF Core create the Guid on the client when a newly added entity still holds the
            // sentinel value; a Guid set by the caller is kept. PropertySaveBehavior.Throw makes
            // SaveChanges throw if the key of an already saved entity was changed.
            var ereignisID = runtimeEntityType.AddProperty(
                "EreignisID",
                typeof(Guid),
                propertyInfo: typeof(Ereignisse).GetProperty("EreignisID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<EreignisID>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"),
                valueGenerated: ValueGenerated.OnAdd);
            // Strategy None keeps SQL Server from applying IDENTITY or a sequence to the column,
            // so the key value comes from EF Core. Each property in this file, including the
            // members of the complex types, carries the same annotation.
            ereignisID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string, since nullable: true is absent. maxLength 10 sizes the column and
            // its parameters. EF Core does not check the length itself, so SQL Server rejects a
            // longer value on save.
            var benutzer = runtimeEntityType.AddProperty(
                "Benutzer",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("Benutzer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Benutzer>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 10);
            benutzer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional Guid whose sentinel is null, so null means no value. Unlike EreignisID,
            // nothing is generated for it.
            var bezugID = runtimeEntityType.AddProperty(
                "BezugID",
                typeof(Guid?),
                propertyInfo: typeof(Ereignisse).GetProperty("BezugID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<BezugID>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            bezugID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The three Dateiname columns share one shape: optional strings of at most 100
            // characters. Each limit is set on its own property, so changing one leaves the other
            // two unchanged.
            var dateinameQuit = runtimeEntityType.AddProperty(
                "DateinameQuit",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("DateinameQuit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<DateinameQuit>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 100);
            dateinameQuit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var dateinameXml = runtimeEntityType.AddProperty(
                "DateinameXml",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("DateinameXml", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<DateinameXml>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 100);
            dateinameXml.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var dateinameZip = runtimeEntityType.AddProperty(
                "DateinameZip",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("DateinameZip", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<DateinameZip>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 100);
            dateinameZip.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key to Dokumente, wired in CreateForeignKey1 and indexed below. The
            // sentinel 0 only marks an unset value, and nothing generates one. A new Ereignisse
            // therefore needs either a real DokumentID or a tracked Dokument navigation from which
            // EF Core fixes up the key.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int),
                propertyInfo: typeof(Ereignisse).GetProperty("DokumentID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<DokumentID>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string with no maxLength, so on SQL Server it maps by convention to
            // nvarchar(max) and has no length bound in the model.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string of at most 10 characters, mapped like Benutzer.
            var emawVersion = runtimeEntityType.AddProperty(
                "EmawVersion",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("EmawVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<EmawVersion>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 10);
            emawVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required string of at most 64 characters; the mapping puts no list of allowed values
            // on it.
            var ereignisArt = runtimeEntityType.AddProperty(
                "EreignisArt",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("EreignisArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<EreignisArt>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                maxLength: 64);
            ereignisArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime. The sentinel is DateTime's default, 0001-01-01, which EF Core
            // uses only to recognise an unset value; it is neither generated nor written as a
            // database default. DateTimeKind.Unspecified means the mapping implies no time-zone
            // conversion.
            var ereignisDatum = runtimeEntityType.AddProperty(
                "EreignisDatum",
                typeof(DateTime),
                propertyInfo: typeof(Ereignisse).GetProperty("EreignisDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<EreignisDatum>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            ereignisDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string; at 500 characters it is the widest bounded string in this mapping.
            var fehlerBA = runtimeEntityType.AddProperty(
                "FehlerBA",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("FehlerBA", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<FehlerBA>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 500);
            fehlerBA.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 36 characters. It is a separate column from the Guid
            // Kunde.CoSachID, which is mapped below to KundeCoSachID1. The computed column reads
            // that Guid column, not this string.
            var kundeCosachID = runtimeEntityType.AddProperty(
                "KundeCosachID",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("KundeCosachID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<KundeCosachID>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 36);
            kundeCosachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key to Mandanten, wired in CreateForeignKey2 and indexed below. As
            // with DokumentID, 0 is only the sentinel and no value is generated.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Ereignisse).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<MandantID>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters, stored apart from the Maßnahme complex
            // members further down.
            var massnahmeNr = runtimeEntityType.AddProperty(
                "MassnahmeNr",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("MassnahmeNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<MassnahmeNr>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 50);
            massnahmeNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Read-only to EF Core: OnAddOrUpdate with Ignore before and after save keeps the
            // value out of every INSERT and UPDATE, and EF Core reads it back from the database
            // after each save. maxLength 73 is 36 + 1 + 36: two Guids in their 36-character text
            // form joined by one colon. For example, the Maßnahme Guid, then ':', then the Kunde
            // Guid.
            var massnahmeIdAndTnIdCalculated = runtimeEntityType.AddProperty(
                "MaßnahmeIdAndTnIdCalculated",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("MaßnahmeIdAndTnIdCalculated", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<MaßnahmeIdAndTnIdCalculated>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                valueGenerated: ValueGenerated.OnAddOrUpdate,
                afterSaveBehavior: PropertySaveBehavior.Ignore,
                beforeSaveBehavior: PropertySaveBehavior.Ignore,
                sentinel: null,
                maxLength: 73);
            // The SQL names the columns MaßnahmeCoSachID and KundeCoSachID1, which are set by
            // ColumnName annotations on the complex properties below. Renaming either annotation
            // therefore means changing this expression too. Under SQL Server's default
            // CONCAT_NULL_YIELDS_NULL setting, a null in either Guid makes the whole result null,
            // matching nullable: true.
            massnahmeIdAndTnIdCalculated.AddAnnotation("Relational:ComputedColumnSql", "CONVERT(NVARCHAR(36), MaßnahmeCoSachID) + N':' + CONVERT(NVARCHAR(36), KundeCoSachID1)");
            // IsStored makes this a persisted computed column: SQL Server stores the value and
            // recomputes it whenever a source column changes, instead of evaluating it on each
            // read.
            massnahmeIdAndTnIdCalculated.AddAnnotation("Relational:IsStored", true);
            massnahmeIdAndTnIdCalculated.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 200 characters, the same bound as TraegerBezeichnung.
            var namenszusatz = runtimeEntityType.AddProperty(
                "Namenszusatz",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("Namenszusatz", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Namenszusatz>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 200);
            namenszusatz.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int with no generation; 0 is only the sentinel. The mapping sets no range
            // or converter, so any int value is stored as it is.
            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Ereignisse).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 200 characters.
            var traegerBezeichnung = runtimeEntityType.AddProperty(
                "TraegerBezeichnung",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("TraegerBezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<TraegerBezeichnung>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 200);
            traegerBezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string of at most 50 characters.
            var traegerNr = runtimeEntityType.AddProperty(
                "TraegerNr",
                typeof(string),
                propertyInfo: typeof(Ereignisse).GetProperty("TraegerNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<TraegerNr>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                nullable: true,
                sentinel: null,
                maxLength: 50);
            traegerNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required DateTime handled like EreignisDatum: the 0001-01-01 sentinel only marks an
            // unset value, and no value is generated or defaulted.
            var uebertragungszeit = runtimeEntityType.AddProperty(
                "Uebertragungszeit",
                typeof(DateTime),
                propertyInfo: typeof(Ereignisse).GetProperty("Uebertragungszeit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Uebertragungszeit>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            uebertragungszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The complex properties are added after the scalar ones and before the key. Each
            // Create call adds its members as further columns of this same table, under the
            // ColumnName annotations it sets.
            KundeComplexProperty.Create(runtimeEntityType);
            MaßnahmeComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column primary key on EreignisID. AddKey needs a property already added
            // above, and SetPrimaryKey makes it the key EF Core uses for identity resolution and
            // change tracking.
            var key = runtimeEntityType.AddKey(
                new[] { ereignisID });
            runtimeEntityType.SetPrimaryKey(key);

            // Non-unique index on DokumentID, the column the Dokumente relationship joins on. No
            // name is given, so the database name comes from EF Core conventions.
            var index = runtimeEntityType.AddIndex(
                new[] { dokumentID });

            // Second non-unique index, on MandantID, the column of the Mandanten relationship.
            var index0 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            // Returned without foreign keys or table annotations; CreateForeignKey1,
            // CreateForeignKey2 and CreateAnnotations add them to this instance.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links Ereignisse.DokumentID to the key on the ID property of Dokumente and returns the
        /// new foreign key. FindProperty and FindKey look up by name, so both entity types must
        /// already be built and Dokumente must have a key on ID.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Required with Cascade: every Ereignisse needs a Dokumente. When a tracked Dokumente
            // is deleted, EF Core also deletes its tracked Ereignisse.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("DokumentID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation Dokument on the dependent side (onDependent: true). Because the
            // auto-property's backing field is given, EF Core can set the navigation without going
            // through the setter.
            var ereignisse = declaringEntityType.AddNavigation("Dokument",
                runtimeForeignKey,
                onDependent: true,
                typeof(Dokumente),
                propertyInfo: typeof(Ereignisse).GetProperty("Dokument", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Dokument>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Inverse collection Ereignis on Dokumente, typed List<Ereignisse>. During fix-up EF
            // Core adds each tracked Ereignisse with a matching DokumentID to it.
            var dokumente = principalEntityType.AddNavigation("Ereignis",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Ereignisse>),
                propertyInfo: typeof(Dokumente).GetProperty("Ereignis", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Dokumente).GetField("<Ereignis>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // The returned foreign key is the one both navigations above are attached to.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Same shape as CreateForeignKey1, but for MandantID and the ID key of Mandanten. The
        /// collection on Mandanten is named EmawEreignisse, not Ereignis, so navigation code
        /// starting from Mandanten must use that name.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Also required and cascading: deleting a tracked Mandanten makes EF Core delete its
            // tracked Ereignisse. One Ereignisse can therefore be removed through either its
            // Dokumente or its Mandanten.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true);

            // Reference navigation Mandant on Ereignisse, accessed through its backing field like
            // Dokument.
            var ereignisse = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mandanten),
                propertyInfo: typeof(Ereignisse).GetProperty("Mandant", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Ereignisse).GetField("<Mandant>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            // Collection EmawEreignisse on Mandanten, filled during fix-up with tracked Ereignisse
            // whose MandantID matches.
            var emawEreignisse = principalEntityType.AddNavigation("EmawEreignisse",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Ereignisse>),
                propertyInfo: typeof(Mandanten).GetProperty("EmawEreignisse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mandanten).GetField("<EmawEreignisse>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Adds the relational mapping to the entity type returned by Create: table Ereignisse in
        /// schema EMAW. Function, SQL query, view and view schema are set to null, so EF Core reads
        /// and writes the table directly.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "EMAW");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Ereignisse");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With UseSqlOutputClause false, EF Core does not put an OUTPUT clause in INSERT and
            // UPDATE statements for this table. It reads back store values, such as the computed
            // column, by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Builds the Kunde complex property: six optional columns in the Ereignisse table that EF
        /// Core reads into one KundeTyp value on the entity.
        /// </summary>
        public static class KundeComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable: false requires the Kunde object itself on each Ereignisse, even though
                // all six of its members may be null. propertyCount 6 matches the members added
                // below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Kunde",
                    typeof(ValueTypeClasses.KundeTyp),
                    "Priletra.life.data.EntityClasses.Ereignisse.Kunde#KundeTyp",
                    typeof(ValueTypeClasses.KundeTyp),
                    propertyInfo: typeof(Ereignisse).GetProperty("Kunde", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignisse).GetField("<Kunde>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 6);

                // Members go onto the complex type owned by this property, not onto the entity
                // type. They are reached through private fields such as _arbeitsamtsnummer instead
                // of auto-property backing fields.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Save before and after save means the value is written on insert and on update,
                // the opposite of the computed column. maxLength 3 is the smallest bound in this
                // mapping.
                var arbeitsamtsnummer = runtimeComplexType.AddProperty(
                    "Arbeitsamtsnummer",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("Arbeitsamtsnummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_arbeitsamtsnummer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 3);
                // Column names are set explicitly per member. They start with Kunde but are not
                // always Kunde plus the property name.
                arbeitsamtsnummer.AddAnnotation("Relational:ColumnName", "KundeArbeitsamtsnummer");
                arbeitsamtsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var coSachID = runtimeComplexType.AddProperty(
                    "CoSachID",
                    typeof(Guid?),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("CoSachID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_coSachID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                // Column KundeCoSachID1 is the Kunde half of the computed
                // MaßnahmeIdAndTnIdCalculated expression; changing this name breaks that SQL.
                coSachID.AddAnnotation("Relational:ColumnName", "KundeCoSachID1");
                coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geschlecht = runtimeComplexType.AddProperty(
                    "Geschlecht",
                    typeof(int?),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("Geschlecht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_geschlecht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                // Optional int with no converter, so any int is stored unchanged.
                geschlecht.AddAnnotation("Relational:ColumnName", "KundeGeschlecht");
                geschlecht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var kundennummer = runtimeComplexType.AddProperty(
                    "Kundennummer",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("Kundennummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_kundennummer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 10);
                // Kundennummer is stored in column KundeBANr, not KundeKundennummer, so raw SQL
                // against the table must use that name.
                kundennummer.AddAnnotation("Relational:ColumnName", "KundeBANr");
                kundennummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var name = runtimeComplexType.AddProperty(
                    "Name",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 64);
                // Name and Vorname share the same optional 64-character mapping.
                name.AddAnnotation("Relational:ColumnName", "KundeName");
                name.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var vorname = runtimeComplexType.AddProperty(
                    "Vorname",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.KundeTyp).GetProperty("Vorname", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.KundeTyp).GetField("_vorname", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 64);
                vorname.AddAnnotation("Relational:ColumnName", "KundeVorname");
                vorname.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping, EMAW.Ereignisse, so its
                // columns resolve to the same table. These values have to match CreateAnnotations
                // if the table moves.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Ereignisse");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }

        /// <summary>
        /// Builds the Maßnahme complex property: five optional columns plus the nested
        /// Massnahmenummer complex property, all stored in the Ereignisse table.
        /// </summary>
        public static class MaßnahmeComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 5 counts the scalar members below, and complexPropertyCount 1
                // counts the nested Massnahmenummer. nullable: false requires a Maßnahme object on
                // each Ereignisse.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Maßnahme",
                    typeof(ValueTypeClasses.MassnahmeTyp),
                    "Priletra.life.data.EntityClasses.Ereignisse.Maßnahme#MassnahmeTyp",
                    typeof(ValueTypeClasses.MassnahmeTyp),
                    propertyInfo: typeof(Ereignisse).GetProperty("Maßnahme", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignisse).GetField("<Maßnahme>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 5,
                    complexPropertyCount: 1);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Bezeichnung is stored in column MassnahmeBezeichnung, spelled with ss, while the
                // other Maßnahme columns here are spelled with ß.
                var bezeichnung = runtimeComplexType.AddProperty(
                    "Bezeichnung",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_bezeichnung", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 64);
                bezeichnung.AddAnnotation("Relational:ColumnName", "MassnahmeBezeichnung");
                bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var coSachID = runtimeComplexType.AddProperty(
                    "CoSachID",
                    typeof(Guid?),
                    propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("CoSachID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_coSachID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                // Column MaßnahmeCoSachID is the first half of the computed
                // MaßnahmeIdAndTnIdCalculated expression; changing this name breaks that SQL.
                coSachID.AddAnnotation("Relational:ColumnName", "MaßnahmeCoSachID");
                coSachID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var losLfdNr = runtimeComplexType.AddProperty(
                    "LosLfdNr",
                    typeof(int?),
                    propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("LosLfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_losLfdNr", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                // LosLfdNr and LosNr are optional ints with null sentinels, stored without
                // conversion.
                losLfdNr.AddAnnotation("Relational:ColumnName", "MaßnahmeLosLfdNr");
                losLfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var losNr = runtimeComplexType.AddProperty(
                    "LosNr",
                    typeof(int?),
                    propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("LosNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_losNr", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                losNr.AddAnnotation("Relational:ColumnName", "MaßnahmeLosNr");
                losNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var vergabeNr = runtimeComplexType.AddProperty(
                    "VergabeNr",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("VergabeNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_vergabeNr", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 30);
                // Optional string of at most 30 characters, in column MaßnahmeVergabeNr.
                vergabeNr.AddAnnotation("Relational:ColumnName", "MaßnahmeVergabeNr");
                vergabeNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The nested complex property is built on this complex type, not on the entity. It
                // still maps into the Ereignisse table through its own annotations.
                MassnahmenummerComplexProperty.Create(runtimeComplexType);

                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Ereignisse");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }

            /// <summary>
            /// Builds Massnahmenummer, a complex property two levels deep
            /// (Ereignisse.Maßnahme.Massnahmenummer) of type MRF with four optional int columns.
            /// </summary>
            public static class MassnahmenummerComplexProperty
            {
                public static RuntimeComplexProperty Create(RuntimeComplexType declaringType)
                {
                    // The type name string spells out the nesting path. nullable: false requires
                    // the MRF object on each Maßnahme, and propertyCount 4 matches the members
                    // below.
                    var runtimeComplexProperty = declaringType.AddComplexProperty(
                        "Massnahmenummer",
                        typeof(ValueTypeClasses.MRF),
                        "Priletra.life.data.EntityClasses.Ereignisse.Maßnahme#MassnahmeTyp.Massnahmenummer#MRF",
                        typeof(ValueTypeClasses.MRF),
                        propertyInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetProperty("Massnahmenummer", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ValueTypeClasses.MassnahmeTyp).GetField("_massnahmenummer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: false,
                        propertyCount: 4);

                    var runtimeComplexType = runtimeComplexProperty.ComplexType;

                    // fieldInfo is null, so EF Core reads and writes AANr through the property
                    // itself. The other three members go through fields.
                    var aANr = runtimeComplexType.AddProperty(
                        "AANr",
                        typeof(int?),
                        propertyInfo: typeof(ValueTypeClasses.MRF).GetProperty("AANr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: null,
                        nullable: true,
                        afterSaveBehavior: PropertySaveBehavior.Save,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        sentinel: null);
                    // AANr and Jahr carry the full prefix MaßnahmeMassnahmenummer, while LfdNr and
                    // Quelle below use only Maßnahme. Check each ColumnName before renaming
                    // anything.
                    aANr.AddAnnotation("Relational:ColumnName", "MaßnahmeMassnahmenummerAANr");
                    aANr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var jahr = runtimeComplexType.AddProperty(
                        "Jahr",
                        typeof(int?),
                        propertyInfo: typeof(ValueTypeClasses.MRF).GetProperty("Jahr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ValueTypeClasses.MRF).GetField("_jahr", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        afterSaveBehavior: PropertySaveBehavior.Save,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        sentinel: null);
                    jahr.AddAnnotation("Relational:ColumnName", "MaßnahmeMassnahmenummerJahr");
                    jahr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var lfdNr = runtimeComplexType.AddProperty(
                        "LfdNr",
                        typeof(int?),
                        propertyInfo: typeof(ValueTypeClasses.MRF).GetProperty("LfdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ValueTypeClasses.MRF).GetField("_lfdNr", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        afterSaveBehavior: PropertySaveBehavior.Save,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        sentinel: null);
                    // Column MaßnahmeLfdNr, distinct from MaßnahmeLosLfdNr of the outer Maßnahme
                    // type.
                    lfdNr.AddAnnotation("Relational:ColumnName", "MaßnahmeLfdNr");
                    lfdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    var quelle = runtimeComplexType.AddProperty(
                        "Quelle",
                        typeof(int?),
                        propertyInfo: typeof(ValueTypeClasses.MRF).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                        fieldInfo: typeof(ValueTypeClasses.MRF).GetField("_quelle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        nullable: true,
                        afterSaveBehavior: PropertySaveBehavior.Save,
                        beforeSaveBehavior: PropertySaveBehavior.Save,
                        sentinel: null);
                    quelle.AddAnnotation("Relational:ColumnName", "MaßnahmeQuelle");
                    quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                    runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                    runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                    runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                    runtimeComplexType.AddAnnotation("Relational:TableName", "Ereignisse");
                    runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                    runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                    return runtimeComplexProperty;
                }
            }
        }

        /// <summary>
        /// Builds the TechDaten complex property: twelve columns prefixed TechDaten, grouped as
        /// Archiviert, Erstellt, Geaendert and Geloescht entries plus V5DbName and V5ID.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the members below, and nullable: false requires a
                // TechDaten object on each Ereignisse.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Ereignisse.TechDaten#TechDatenType",
                    typeof(ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Ereignisse).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Ereignisse).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Required bool whose sentinel is false. It is one of two bool flags here, next to
                // Geloescht, and its date and user are the two properties after it.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional DateTime with a null sentinel.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns in this type allow at most 4 characters.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum and ErstelltUser are the only required members here besides the
                // two bool flags, so every Ereignisse must supply them on insert. The 0001-01-01
                // sentinel only marks an unset value.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required string of at most 4 characters. GeaendertUser, GeloeschtUser and
                // ArchiviertUser share the same bound but are optional.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required bool flag with sentinel false, stored in column TechDatenGeloescht;
                // GeloeschtDatum and GeloeschtUser follow it as optional values.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional string of at most 50 characters.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional int with a null sentinel.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: null);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Same table mapping as the other complex types, pointing at EMAW.Ereignisse.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "EMAW");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Ereignisse");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                return runtimeComplexProperty;
            }
        }
    }
}
