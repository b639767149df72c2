/*
 * Builds Entity Framework Core runtime metadata for the Schuldaten entity: 35 scalar properties,
 * the TechDaten complex property, a primary key on TeilnehmerID, three indexes, four foreign keys
 * with their navigations, and the mapping to table ZALLELIO.Schuldaten. Create must run first,
 * because it returns the RuntimeEntityType that each CreateForeignKeyN method takes as its
 * declaring type. Each of those methods also needs the principal type's ID property and key to
 * exist already. The foreign-key methods find properties by name string, so a property renamed in
 * Create must be renamed there too. CreateAnnotations then adds table, schema and save settings,
 * and the nested TechDatenComplexProperty adds twelve more columns to the same table.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;

#pragma warning disable 219, 612
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// A static holder of metadata builders for the Schuldaten entity, with no instance state. The
    /// caller decides the call order: Create for the entity, then the four foreign-key methods once
    /// their principal types exist, then CreateAnnotations for the table mapping.
    /// </summary>
    [EntityFrameworkInternal]
    public class SchuldatenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and attaches its scalar properties, then the complex
        /// property, then the key, then the indexes. It returns the type for the later foreign-key
        /// and annotation calls. With baseEntityType left null, the type is a root with no
        /// inheritance parent.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts set the expected size of the type's collections and should agree with the
            // calls that follow. This method adds 35 scalar properties, TechDaten is the one
            // complex property, CreateForeignKey1 to 4 add four foreign keys, and there are three
            // unnamed indexes and one key. Adding or removing a property or index below means
            // changing the matching count here.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Schuldaten",
                typeof(global::Priletra.life.data.EntityClasses.Schuldaten),
                baseEntityType,
                propertyCount: 35,
                complexPropertyCount: 1,
                navigationCount: 7,
                foreignKeyCount: 4,
                unnamedIndexCount: 3,
                keyCount: 1);

            // TeilnehmerID is the primary key, and CreateForeignKey4 also uses it as the foreign
            // key to PersonenBase. PropertySaveBehavior.Throw makes a change to it on an already
            // saved row raise an error rather than be written. Sentinel 0 marks the value as not
            // set, so an entity still holding 0 has no key yet.
            var TeilnehmerID = runtimeEntityType.AddProperty(
                "TeilnehmerID",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("TeilnehmerID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<TeilnehmerID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // With no generation strategy the column is not an IDENTITY column, so the database
            // does not produce the key. The value has to come from the related person. For
            // example, Schuldaten for the person with ID 42 is stored with TeilnehmerID 42.
            TeilnehmerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable string with no maxLength gets an unbounded text column; on SQL Server
            // that is nvarchar(max) by default. Compare IscedLevel or Muttersprache below, which
            // set explicit limits.
            var AngabeEinschränkung = runtimeEntityType.AddProperty(
                "AngabeEinschränkung",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("AngabeEinschränkung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<AngabeEinschränkung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The generation strategy None is repeated on every property in this method. On these
            // non-key columns it only states that SQL Server supplies no value, so whatever the
            // entity holds is what gets saved.
            AngabeEinschränkung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? has three states, and the column allows NULL. Null means nothing has been
            // entered, which is kept apart from an explicit false.
            var AngabeKibe = runtimeEntityType.AddProperty(
                "AngabeKibe",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("AngabeKibe", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<AngabeKibe>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            AngabeKibe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable double allows fractional values such as 9.5. On SQL Server it maps to a
            // floating-point column, so values are stored as approximate binary fractions.
            var AnzahlSchuljahre = runtimeEntityType.AddProperty(
                "AnzahlSchuljahre",
                typeof(double?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("AnzahlSchuljahre", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<AnzahlSchuljahre>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            AnzahlSchuljahre.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable DateTime maps by default to a nullable datetime2 column on SQL Server.
            // Null means no date has been recorded.
            var BamfAnmeldedatum = runtimeEntityType.AddProperty(
                "BamfAnmeldedatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfAnmeldedatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfAnmeldedatum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfAnmeldedatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A second nullable date, independent of BamfAnmeldedatum. The model sets no ordering
            // or dependency between the two.
            var BamfAnmeldedatumWdh = runtimeEntityType.AddProperty(
                "BamfAnmeldedatumWdh",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfAnmeldedatumWdh", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfAnmeldedatumWdh>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfAnmeldedatumWdh.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Unlike the bool? properties, this column is NOT NULL. Sentinel false is the CLR
            // default, so a new entity that never sets the flag is saved with false.
            var BamfAntragKostenbefreiung = runtimeEntityType.AddProperty(
                "BamfAntragKostenbefreiung",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfAntragKostenbefreiung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfAntragKostenbefreiung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            BamfAntragKostenbefreiung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var BamfEinstufungstestZentralisiert = runtimeEntityType.AddProperty(
                "BamfEinstufungstestZentralisiert",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfEinstufungstestZentralisiert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfEinstufungstestZentralisiert>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            BamfEinstufungstestZentralisiert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable where the neighbouring Bamf flags are plain bool. Code reading it has to
            // handle null as well as true and false.
            var BamfEntgeltUnterhalbGrenze = runtimeEntityType.AddProperty(
                "BamfEntgeltUnterhalbGrenze",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfEntgeltUnterhalbGrenze", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfEntgeltUnterhalbGrenze>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfEntgeltUnterhalbGrenze.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A nullable decimal; the precision comes from the column type annotation that
            // follows.
            var BamfFahrkostenVorleistung = runtimeEntityType.AddProperty(
                "BamfFahrkostenVorleistung",
                typeof(decimal?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfFahrkostenVorleistung", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfFahrkostenVorleistung>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // decimal(18,2) gives 18 digits in total, 2 of them after the point. For example,
            // 1234.5 is stored as 1234.50. Changing this annotation changes the database column,
            // so it belongs with a schema migration.
            BamfFahrkostenVorleistung.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            BamfFahrkostenVorleistung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A plain nullable int. The model adds no converter or range check, so any int value,
            // or null, is accepted at this layer.
            var BamfKursabschnitt = runtimeEntityType.AddProperty(
                "BamfKursabschnitt",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfKursabschnitt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfKursabschnitt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfKursabschnitt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Like BamfKursabschnitt, a nullable int with no converter and no range set in the
            // model.
            var BamfKursart = runtimeEntityType.AddProperty(
                "BamfKursart",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfKursart", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfKursart>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfKursart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A required flag kept apart from BamfTestExternID below. The model does not tie the
            // flag to whether that ID is set.
            var BamfTestExtern = runtimeEntityType.AddProperty(
                "BamfTestExtern",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestExtern", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestExtern>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            BamfTestExtern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key column used by CreateForeignKey1 to reference Kontakte.ID, and
            // indexed at the first AddIndex call. Null means no related contact.
            var BamfTestExternID = runtimeEntityType.AddProperty(
                "BamfTestExternID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestExternID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestExternID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestExternID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Another nullable int with no converter. The meaning of each number is not fixed by
            // this model.
            var BamfTestStatus = runtimeEntityType.AddProperty(
                "BamfTestStatus",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestStatus", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestStatus>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with sentinel false, stored NOT NULL like the other plain bool flags.
            var BamfTestVerzicht = runtimeEntityType.AddProperty(
                "BamfTestVerzicht",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestVerzicht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestVerzicht>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            BamfTestVerzicht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date. BamfTestdatumOkurs and BamfTestdatumSprachkurs below are separate
            // columns, each with its own IstExtern flag.
            var BamfTestdatum = runtimeEntityType.AddProperty(
                "BamfTestdatum",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestdatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestdatum>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date paired with BamfTestdatumOkursIstExtern. Either one can be null
            // regardless of the other.
            var BamfTestdatumOkurs = runtimeEntityType.AddProperty(
                "BamfTestdatumOkurs",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestdatumOkurs", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestdatumOkurs>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestdatumOkurs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? companion to BamfTestdatumOkurs. Null leaves the external state unspecified
            // even when a date is set.
            var BamfTestdatumOkursIstExtern = runtimeEntityType.AddProperty(
                "BamfTestdatumOkursIstExtern",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestdatumOkursIstExtern", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestdatumOkursIstExtern>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestdatumOkursIstExtern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date paired with BamfTestdatumSprachkursIstExtern, following the same
            // pattern as the Okurs pair above.
            var BamfTestdatumSprachkurs = runtimeEntityType.AddProperty(
                "BamfTestdatumSprachkurs",
                typeof(DateTime?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestdatumSprachkurs", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestdatumSprachkurs>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestdatumSprachkurs.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? companion to BamfTestdatumSprachkurs, with no constraint linking it to the
            // date.
            var BamfTestdatumSprachkursIstExtern = runtimeEntityType.AddProperty(
                "BamfTestdatumSprachkursIstExtern",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestdatumSprachkursIstExtern", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestdatumSprachkursIstExtern>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfTestdatumSprachkursIstExtern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable foreign key to FirmenBase.ID, used by CreateForeignKey2. Its column name
            // differs from the property name; see the annotation that follows.
            var BamfTrägerErstverfahrenID = runtimeEntityType.AddProperty(
                "BamfTrägerErstverfahrenID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTrägerErstverfahrenID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTrägerErstverfahrenID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // The Bamf prefix is dropped in the database, so the property
            // BamfTrägerErstverfahrenID reads and writes the column TrägerErstverfahrenID.
            // CreateForeignKey2 looks the property up by its property name, not by this column
            // name.
            BamfTrägerErstverfahrenID.AddAnnotation("Relational:ColumnName", "TrägerErstverfahrenID");
            BamfTrägerErstverfahrenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // A second nullable foreign key to FirmenBase.ID, used by CreateForeignKey3. This lets
            // one Schuldaten row reference two different FirmenBase rows.
            var BamfTrägerWiederholerverfahrenID = runtimeEntityType.AddProperty(
                "BamfTrägerWiederholerverfahrenID",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTrägerWiederholerverfahrenID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTrägerWiederholerverfahrenID>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            // As with the first-procedure column, the property name keeps the Bamf prefix while
            // the column drops it.
            BamfTrägerWiederholerverfahrenID.AddAnnotation("Relational:ColumnName", "TrägerWiederholerverfahrenID");
            BamfTrägerWiederholerverfahrenID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required int. Sentinel 0 is the CLR default, so an unset value is saved as 0 and not
            // as NULL.
            var BamfVerfahren = runtimeEntityType.AddProperty(
                "BamfVerfahren",
                typeof(int),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfVerfahren", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfVerfahren>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: 0);
            BamfVerfahren.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int status code, with no converter or range set here.
            var BamfZulassungsstatus = runtimeEntityType.AddProperty(
                "BamfZulassungsstatus",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfZulassungsstatus", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfZulassungsstatus>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            BamfZulassungsstatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool, NOT NULL in the table, defaulting to false on new entities.
            var DeutschFremdsprache = runtimeEntityType.AddProperty(
                "DeutschFremdsprache",
                typeof(bool),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("DeutschFremdsprache", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<DeutschFremdsprache>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: false,
                sentinel: false);
            DeutschFremdsprache.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string limited to 2 characters. For example, "3" and "10" fit, while a
            // three-character value exceeds the column length.
            var IscedLevel = runtimeEntityType.AddProperty(
                "IscedLevel",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("IscedLevel", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<IscedLevel>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2);
            IscedLevel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int type code, with no converter or range set here.
            var KbTyp = runtimeEntityType.AddProperty(
                "KbTyp",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("KbTyp", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<KbTyp>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            KbTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of at most 100 characters.
            var Muttersprache = runtimeEntityType.AddProperty(
                "Muttersprache",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Muttersprache", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Muttersprache>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            Muttersprache.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // bool? flag, so the column allows NULL alongside true and false.
            var Niederschwellig = runtimeEntityType.AddProperty(
                "Niederschwellig",
                typeof(bool?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Niederschwellig", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Niederschwellig>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            Niederschwellig.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, with no converter or range set here.
            var Schreibkundigkeit = runtimeEntityType.AddProperty(
                "Schreibkundigkeit",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Schreibkundigkeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Schreibkundigkeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            Schreibkundigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int, with no converter or range set here.
            var Schulpflicht = runtimeEntityType.AddProperty(
                "Schulpflicht",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Schulpflicht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Schulpflicht>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            Schulpflicht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of at most 2 characters, the same limit as IscedLevel.
            var Sprachkundigkeit = runtimeEntityType.AddProperty(
                "Sprachkundigkeit",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Sprachkundigkeit", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Sprachkundigkeit>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 2);
            Sprachkundigkeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable string of at most 5 characters. It is kept as its own column next to
            // Sprachkundigkeit, and the model does not link the two.
            var SprachkundigkeitExt = runtimeEntityType.AddProperty(
                "SprachkundigkeitExt",
                typeof(string),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("SprachkundigkeitExt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<SprachkundigkeitExt>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 5);
            SprachkundigkeitExt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Last scalar property, the 35th counted by propertyCount in AddEntityType.
            var TnTyp = runtimeEntityType.AddProperty(
                "TnTyp",
                typeof(int?),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("TnTyp", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<TnTyp>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                nullable: true);
            TnTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten as a complex property of this type. Its twelve values are stored as
            // extra columns in this type's own table, not in a separate table.
            var TechDaten = TechDatenComplexProperty.Create(runtimeEntityType);

            // The key consists of TeilnehmerID alone. SetPrimaryKey makes it the primary key that
            // identifies rows and serves as the principal end for other types.
            var key = runtimeEntityType.AddKey(
                new[] { TeilnehmerID });
            runtimeEntityType.SetPrimaryKey(key);

            // One index is built for each nullable foreign-key column referenced by
            // CreateForeignKey1 to 3. The fourth foreign-key column, TeilnehmerID, gets no
            // separate index here because it is already the primary key.
            var index = runtimeEntityType.AddIndex(
                new[] { BamfTestExternID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { BamfTrägerErstverfahrenID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { BamfTrägerWiederholerverfahrenID });

            // The returned type is what the caller passes as declaringEntityType to the
            // CreateForeignKeyN methods and to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Relates Schuldaten to Kontakte through BamfTestExternID, adding a navigation on each
        /// side. No required flag is passed, and the column is int?, so a Schuldaten row may have
        /// no contact.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent column is looked up by name, so it must match the name used in Create.
            // The principal's key is found from its property "ID", so Kontakte must already have
            // been built with that key before this runs. No delete behavior is passed here, unlike
            // CreateForeignKey2.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BamfTestExternID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Dependent-side reference from Schuldaten to one Kontakte. Its name, BamfTestTräger,
            // is not derived from the foreign-key property name.
            var BamfTestTräger = declaringEntityType.AddNavigation("BamfTestTräger",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.Kontakte),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("BamfTestTräger", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<BamfTestTräger>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on Kontakte. Many Schuldaten rows can point at one contact, so
            // the principal side holds a List<Schuldaten>.
            var SchuldatenBamfTräger = principalEntityType.AddNavigation("SchuldatenBamfTräger",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Schuldaten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetProperty("SchuldatenBamfTräger", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Kontakte).GetField("<SchuldatenBamfTräger>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Relates Schuldaten to FirmenBase through BamfTrägerErstverfahrenID. The optional key
        /// gets cascade delete.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // DeleteBehavior.Cascade makes deleting a FirmenBase row also delete every Schuldaten
            // row whose TrägerErstverfahrenID points at it. For example, deleting firm 7 removes
            // all Schuldaten rows holding 7 in that column.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BamfTrägerErstverfahrenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade);

            // Dependent-side reference to the FirmenBase row for the first procedure.
            var TrägerErstverfahren = declaringEntityType.AddNavigation("TrägerErstverfahren",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("TrägerErstverfahren", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<TrägerErstverfahren>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on FirmenBase. It has its own name so that it stays separate from
            // the Wiederholerverfahren collection that targets the same type.
            var SchuldatenBamfErstverfahren = principalEntityType.AddNavigation("SchuldatenBamfErstverfahren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Schuldaten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("SchuldatenBamfErstverfahren", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<SchuldatenBamfErstverfahren>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// The second relationship from Schuldaten to FirmenBase, through
        /// BamfTrägerWiederholerverfahrenID. No delete behavior is passed here, unlike
        /// CreateForeignKey2.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Uses the same principal type and key as CreateForeignKey2 but a different dependent
            // column. Because the foreign-key properties differ, the two relationships do not
            // collide.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BamfTrägerWiederholerverfahrenID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType);

            // Dependent-side reference to the FirmenBase row for the repeat procedure.
            var TrägerWiederholerverfahren = declaringEntityType.AddNavigation("TrägerWiederholerverfahren",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.FirmenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("TrägerWiederholerverfahren", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<TrägerWiederholerverfahren>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // Inverse collection on FirmenBase, paired only with this foreign key and not with the
            // one built in CreateForeignKey2.
            var SchuldatenBamfWiederholerverfahren = principalEntityType.AddNavigation("SchuldatenBamfWiederholerverfahren",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<global::Priletra.life.data.EntityClasses.Schuldaten>),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetProperty("SchuldatenBamfWiederholerverfahren", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.FirmenBase).GetField("<SchuldatenBamfWiederholerverfahren>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Builds the one-to-one link between Schuldaten and PersonenBase, in which TeilnehmerID is
        /// both the primary key and the foreign key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // required: true means every Schuldaten row needs a matching person. unique: true
            // allows at most one Schuldaten row per person. Cascade means deleting the person with
            // ID 42 also deletes the Schuldaten row with TeilnehmerID 42.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("TeilnehmerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true);

            // Dependent-side reference from Schuldaten to its person, typed as PersonenBase.
            var Person = declaringEntityType.AddNavigation("Person",
                runtimeForeignKey,
                onDependent: true,
                typeof(global::Priletra.life.data.EntityClasses.PersonenBase),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("Person", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<Person>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            // The inverse side is a single Schuldaten reference, not a List, because the unique
            // foreign key allows only one row per person.
            var Schuldaten = principalEntityType.AddNavigation("Schuldaten",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::Priletra.life.data.EntityClasses.Schuldaten),
                propertyInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetProperty("Schuldaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::Priletra.life.data.EntityClasses.PersonenBase).GetField("<Schuldaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Attaches the relational table mapping to the finished entity type. It should be called
        /// with the type returned by Create.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, SQL query and view names mean the type maps only to the table
            // ZALLELIO.Schuldaten, for both queries and saves.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The schema set here must match the schema set on the TechDaten complex type further
            // down, so that both resolve to one table.
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Schuldaten");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // Tells the SQL Server provider not to use an OUTPUT clause in the insert and update
            // statements it issues for this table.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }

        /// <summary>
        /// Nested builder for the TechDaten complex property, called only from Create above with
        /// the Schuldaten type as declaringType.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds TechDaten to declaringType, then its twelve properties with prefixed column
            /// names, then the table annotations. It returns the complex property to Create.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // nullable: false means every Schuldaten instance must carry a TechDaten value.
                // propertyCount 12 matches the twelve AddProperty calls below. The string argument
                // is the complex type's name within the model, built from the owning entity, the
                // property and the CLR type.
                var complexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Schuldaten.TechDaten#TechDatenType",
                    typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetProperty("TechDaten", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.EntityClasses.Schuldaten).GetField("<TechDaten>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    propertyCount: 12
                );

                // Properties of the complex property are added to its ComplexType, not to the
                // entity type, yet they still map to columns of the owner's table.
                var complexType = complexProperty.ComplexType;

                // Unlike the entity properties above, TechDatenType exposes named private fields
                // such as _archiviert, which are passed as fieldInfo instead of auto-property
                // backing fields.
                var Archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                // Each TechDaten column gets a TechDaten prefix, so Archiviert becomes
                // TechDatenArchiviert. This keeps the names distinct from the entity's own columns
                // in the shared table.
                Archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                Archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable archive date that sits next to the required Archiviert flag. The model
                // does not require the date to be set when the flag is true.
                var ArchiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                ArchiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                ArchiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of at most 4 characters. ErstelltUser, GeaendertUser and
                // GeloeschtUser share the same limit.
                var ArchiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                ArchiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                ArchiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime with the sentinel default(DateTime). A TechDaten value that
                // never sets it holds that default and is saved with it, since the model generates
                // no value.
                var ErstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                ErstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                ErstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The only required string in TechDaten: NOT NULL and at most 4 characters. A null
                // here does not satisfy the model's required column.
                var ErstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    maxLength: 4);
                ErstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                ErstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable change date. It is independent of ErstelltDatum in the model, which
                // enforces no ordering between them.
                var GeaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                GeaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                GeaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable user string of at most 4 characters, matching the other user columns.
                var GeaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                GeaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                GeaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required deletion flag, false by default. It forms a group with GeloeschtDatum
                // and GeloeschtUser, which the model does not tie together.
                var Geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: false,
                    sentinel: false);
                Geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                Geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable deletion date, column TechDatenGeloeschtDatum.
                var GeloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                GeloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                GeloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of at most 4 characters, column TechDatenGeloeschtUser.
                var GeloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                GeloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                GeloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable string of at most 50 characters, column TechDatenV5DbName.
                var V5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                V5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                V5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Nullable int, column TechDatenV5ID. It is the twelfth property counted by
                // propertyCount.
                var V5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(global::Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                    nullable: true);
                V5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                V5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations repeat the entity's table mapping on the complex type. They
                // must name the same ZALLELIO.Schuldaten table as CreateAnnotations, or the
                // TechDaten columns would not resolve to the owner's table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Schuldaten");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned to Create, which keeps it in the local TechDaten.
                return complexProperty;
            }
        }
    }
}
