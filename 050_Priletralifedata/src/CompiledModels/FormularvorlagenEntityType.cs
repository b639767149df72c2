/*
 * Describes the Formularvorlagen entity to EF Core as ready-made runtime metadata, so the model is
 * assembled by direct calls instead of by scanning the classes. Create registers the scalar
 * properties and then calls the two nested Create methods, which attach the complex types. The
 * primary key on ID and the index on MandantID come last, because both are built from property
 * objects made earlier. CreateForeignKey1 is a separate step that needs the Mandanten entity type
 * to exist already; it wires the foreign key and a navigation on each side. CreateAnnotations
 * places the entity in its table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Compiled-model type for the Formularvorlagen entity: maps it to ZALLELIO.Formularvorlagen, with
    /// two complex properties stored as columns of the same table and an optional many-to-one link
    /// to Mandanten. Every name, type, length and nullability here has to match both the entity
    /// classes and the database schema, because nothing is rediscovered from the classes at
    /// runtime.
    /// </summary>
    [EntityFrameworkInternal]
    public class FormularvorlagenEntityType
    {
        /// <summary>
        /// Adds the entity type to the model and returns it. baseEntityType is passed straight to
        /// AddEntityType, so the default null registers Formularvorlagen with no base type. The
        /// returned object is what CreateForeignKey1 expects as declaringEntityType and what
        /// CreateAnnotations takes as its argument.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The counts give the sizes the runtime type expects. Ten scalar properties, two
            // complex properties, one key, one foreign key and one unnamed index match what this
            // file adds. If a property or index is added or removed, the matching count changes
            // with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Formularvorlagen",
                typeof(Priletra.life.data.EntityClasses.Formularvorlagen),
                baseEntityType,
                propertyCount: 10,
                complexPropertyCount: 2,
                navigationCount: 2,
                foreignKeyCount: 1,
                unnamedIndexCount: 1,
                keyCount: 1);

            // The database fills ID on insert. With sentinel 0, an entity whose ID still holds 0
            // counts as having no key yet, so EF leaves the value out of the INSERT and takes the
            // generated one. AfterSaveBehavior Throw makes SaveChanges fail if code changes ID on
            // an entity that is already saved. The property and its auto-property backing field
            // are looked up with DeclaredOnly, so both must be declared on Formularvorlagen itself
            // and not on a base class.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                valueGenerated: ValueGenerated.OnAdd,
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("ID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes the SQL Server provider treat ID as an IDENTITY column. ID is
            // the only property in this file not marked None.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // No maxLength is given, so the model sets no length limit on this column; unlike
            // Bezeichnung it may be null.
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Beschreibung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            // None keeps the provider from generating values for this column. Every other scalar
            // and complex-type property below carries the same annotation, so only ID gets
            // database-generated values.
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Bezeichnung is the only required string on the entity itself. No nullable flag is
            // passed, so null is not allowed, and maxLength 200 caps its length.
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                maxLength: 200);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DokumentID is a required int that is never generated, so whatever value the code
            // sets is stored, 0 included. The one foreign key in this file is on MandantID, so EF
            // treats DokumentID as a plain number.
            var dokumentID = runtimeEntityType.AddProperty(
                "DokumentID",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("DokumentID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<DokumentID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            dokumentID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Eigenschaften, and Hilfelink after it, are optional strings with no length limit in
            // the model.
            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var hilfelink = runtimeEntityType.AddProperty(
                "Hilfelink",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Hilfelink", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Hilfelink>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            hilfelink.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required bool with no value generation; the sentinel false is the CLR default, so a
            // flag never set is stored as false.
            var istIntern = runtimeEntityType.AddProperty(
                "IstIntern",
                typeof(bool),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("IstIntern", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<IstIntern>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: false);
            istIntern.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is an int?, which makes the link to Mandanten optional: a row with null
            // here has no Mandant. CreateForeignKey1 finds this property by the name "MandantID",
            // and the index at the end of Create is built on it, so a rename touches both places.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int?),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("MandantID", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Modus is a required int with no value generation, and the model puts no range on it.
            var modus = runtimeEntityType.AddProperty(
                "Modus",
                typeof(int),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Modus", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Modus>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                sentinel: 0);
            modus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional string capped at 50 characters.
            var versionsnummer = runtimeEntityType.AddProperty(
                "Versionsnummer",
                typeof(string),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Versionsnummer", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Versionsnummer>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                nullable: true,
                maxLength: 50);
            versionsnummer.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Registers the Gültigkeitszeitraum value object and its two date columns; the nested
            // class below sets their column names.
            var gültigkeitszeitraum = GültigkeitszeitraumComplexProperty.Create(runtimeEntityType);

            // Registers the TechDaten value object and its twelve columns, all stored in the same
            // row as the entity.
            var techDaten = TechDatenComplexProperty.Create(runtimeEntityType);

            // The key is built from the iD object returned above rather than looked up by name, so
            // it has to follow the property registration.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only declares the key; SetPrimaryKey makes it the key EF uses to identify and
            // track entities.
            runtimeEntityType.SetPrimaryKey(key);

            // Unnamed index over the foreign key column MandantID alone. No unique flag is passed,
            // so many rows may share one MandantID.
            var index = runtimeEntityType.AddIndex(
                new[] { mandantID });

            return runtimeEntityType;
        }

        /// <summary>
        /// Creates the foreign key from Formularvorlagen.MandantID to Mandanten.ID. The principal
        /// type must already have an ID property and a key over it, because FindProperty and
        /// FindKey are called on it here. The declaring type must be the one returned by Create, so
        /// that MandantID can be found.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // ClientSetNull means that when a Mandant is deleted, EF sets MandantID to null on the
            // Formularvorlagen it is tracking. The database is not told to cascade or null the
            // column. Rows not loaded into the context keep their MandantID, so the database
            // constraint decides whether such a delete succeeds.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MandantID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull);

            // Dependent-side navigation: Formularvorlagen.Mandant holds the Mandanten object the
            // key points to, or null when MandantID is null.
            var mandant = declaringEntityType.AddNavigation("Mandant",
                runtimeForeignKey,
                onDependent: true,
                typeof(Priletra.life.data.EntityClasses.Mandanten),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Mandant", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Mandant>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));

            // Principal-side navigation: Mandanten.Formularvorlagen, a List, gathers each
            // Formularvorlage whose MandantID equals that Mandant's ID. It is added to
            // principalEntityType, so this method also changes the Mandanten metadata.
            var formularvorlagen = principalEntityType.AddNavigation("Formularvorlagen",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Priletra.life.data.EntityClasses.Formularvorlagen>),
                propertyInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetProperty("Formularvorlagen", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                fieldInfo: typeof(Priletra.life.data.EntityClasses.Mandanten).GetField("<Formularvorlagen>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance));
            return runtimeForeignKey;
        }

        /// <summary>
        /// The null annotations say the entity maps to no function, SQL query or view, so reads and
        /// writes go straight to the ZALLELIO.Formularvorlagen table.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", "ZALLELIO");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Formularvorlagen");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, the SQL Server provider saves to this table without an OUTPUT clause and
            // reads generated values such as the identity ID by other means.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Maps the ZeitraumType value in Formularvorlagen.Gültigkeitszeitraum to two columns of
        /// the owning row; it has no key or table of its own.
        /// </summary>
        public static class GültigkeitszeitraumComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The third argument is the complex type's model name: owner type, then property,
                // then "#ZeitraumType", which makes it unique to this property. propertyCount 2
                // matches Bis and Von below.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "Gültigkeitszeitraum",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    "Priletra.life.data.EntityClasses.Formularvorlagen.Gültigkeitszeitraum#ZeitraumType",
                    typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("Gültigkeitszeitraum", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<Gültigkeitszeitraum>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 2);

                // Inner properties are added to the ComplexType and not to the entity type, but
                // their columns still sit in the entity's row.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // Bis and Von are reached through the private fields bis and von and not through
                // auto-property backing fields, so those field names in ZeitraumType must stay as
                // written here. Both dates may be null.
                var bis = runtimeComplexType.AddProperty(
                    "Bis",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Bis", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("bis", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                // The column name joins the complex property name and the inner name:
                // Gültigkeitszeitraum plus Bis gives GültigkeitszeitraumBis. This keeps the
                // columns of different complex properties in one row from colliding.
                bis.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumBis");
                bis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var von = runtimeComplexType.AddProperty(
                    "Von",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetProperty("Von", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.ZeitraumType).GetField("von", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                von.AddAnnotation("Relational:ColumnName", "GültigkeitszeitraumVon");
                von.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The complex type repeats the entity's table mapping: the same schema and table,
                // and no function, query or view. If CreateAnnotations changes the table or
                // schema, these values have to change with it.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Formularvorlagen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                return runtimeComplexProperty;
            }
        }
        /// <summary>
        /// Maps the TechDatenType value in Formularvorlagen.TechDaten to twelve columns of the same
        /// row. They hold the creation, change, archive and delete stamps plus V5DbName and V5ID.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // propertyCount 12 matches the twelve AddProperty calls below; the model name ends
                // in "#TechDatenType", built the same way as Gültigkeitszeitraum's.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    "Priletra.life.data.EntityClasses.Formularvorlagen.TechDaten#TechDatenType",
                    typeof(Priletra.life.data.ValueTypeClasses.TechDatenType),
                    propertyInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    fieldInfo: typeof(Priletra.life.data.EntityClasses.Formularvorlagen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.Instance),
                    propertyCount: 12);

                var runtimeComplexType = runtimeComplexProperty.ComplexType;
                // TechDatenType members are reached through underscore fields such as _archiviert,
                // so those field names must stay as written here. Archiviert is a required bool
                // whose sentinel is the CLR default false.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Archiviert", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviert", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // All four user columns (ArchiviertUser, ErstelltUser, GeaendertUser and
                // GeloeschtUser) allow at most 4 characters in the model.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_archiviertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is the only non-nullable date in TechDaten. Its sentinel equals
                // default(DateTime): year 1, January 1, midnight, kind Unspecified. With no value
                // generation, EF stores whatever the property holds.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only TechDaten string that must not be null. No nullable
                // flag is passed, unlike the other three user columns and V5DbName.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("ErstelltUser", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_erstelltUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // GeaendertDatum and GeaendertUser are both optional, so either or both may be
                // null.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeaendertUser", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geaendertUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht is a required bool, and GeloeschtDatum and GeloeschtUser are its
                // optional stamps. The model does not tie them together, so it accepts Geloescht
                // true with a null date, or the reverse.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("Geloescht", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloescht", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtDatum", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_geloeschtUser", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is optional and capped at 50 characters, the same cap as Versionsnummer
                // on the entity.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5DbName", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5DbName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5ID is an optional int? with no foreign key in this model, so EF stores it
                // without checking it against another entity.
                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetProperty("V5ID", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Priletra.life.data.ValueTypeClasses.TechDatenType).GetField("_v5ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // This is the same table mapping as the entity and Gültigkeitszeitraum. All three
                // name the same schema and table, so the TechDaten columns are read from the
                // Formularvorlagen row.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "ZALLELIO");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Formularvorlagen");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);
                return runtimeComplexProperty;
            }

        }

    }
}
