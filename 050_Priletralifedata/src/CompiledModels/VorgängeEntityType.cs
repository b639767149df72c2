/*
 * Builds Entity Framework Core's runtime metadata for the Vorgänge entity, mapped to SQL Server,
 * as explicit calls on the RuntimeModel instead of conventions applied to the entity classes.
 * Create registers the entity type with its 24 scalar properties, the TechDaten complex property
 * (through the nested TechDatenComplexProperty.Create), the identity primary key on ID and one
 * index per foreign-key column. CreateForeignKey1 through CreateForeignKey8 each tie one of those
 * ID columns to the ID key of another entity type and add a reference navigation on Vorgänge plus
 * a collection navigation on that other type. Because they look up properties by name, Create must
 * have run on the same RuntimeEntityType first, and each principal type must already have a key on
 * its ID property. CreateAnnotations maps the entity to table Vorgänge in schema VALDELOR; all
 * state lives in the metadata objects passed in, none in this class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    /// <summary>
    /// Holds only static builder methods; each fills the metadata objects it receives and returns
    /// what it added. The attribute marks the class as Entity Framework internal API, not part of
    /// the application's own surface.
    /// </summary>
    [EntityFrameworkInternal]
    public class VorgängeEntityType
    {
        /// <summary>
        /// Registers Vorgänge in the model, adds its scalar columns, the TechDaten complex
        /// property, the primary key and the indexes, then returns the entity type for the
        /// foreign-key and annotation methods to build on. Properties come first because AddKey and
        /// AddIndex take the property objects held in the locals. baseEntityType is passed straight
        /// to AddEntityType; with the default null, Vorgänge gets no base entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The entity is identified by its full CLR name and typeof(Vorgänge). The counts state
            // the members the type ends up with: 24 matches the AddProperty calls below, the one
            // complex property is TechDaten, 8 foreign keys match CreateForeignKey1 to
            // CreateForeignKey8, and the 8 unnamed indexes and 1 key match the calls at the end of
            // this method.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Vorgänge",
                typeof(Vorgänge),
                baseEntityType,
                propertyCount: 24,
                complexPropertyCount: 1,
                navigationCount: 14,
                foreignKeyCount: 8,
                unnamedIndexCount: 8,
                keyCount: 1);

            // ID is the store-generated key. ValueGenerated.OnAdd with sentinel 0 means a new
            // entity whose ID is still 0 is treated as having no key yet, and the database
            // supplies one on insert. afterSaveBehavior Throw makes SaveChanges throw if ID is
            // changed after the row was saved. The auto-property backing field is bound too, so EF
            // can read and write the value through the field rather than the setter.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<ID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.OnAdd,
                sentinel: 0);
            // IdentityColumn makes SQL Server's IDENTITY produce the value; SaveChanges reads it
            // back after the insert and writes it into ID, which is how tracked entities get their
            // key.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Optional text limited to 100 characters; nullable true lets the column hold NULL. EF
            // does not shorten longer strings, so an over-long value reaches the database as is.
            var ansprechpartner = runtimeEntityType.AddProperty(
                "Ansprechpartner",
                typeof(string),
                propertyInfo: typeof(Vorgänge).GetProperty("Ansprechpartner", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Ansprechpartner>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 100);
            // ValueGenerationStrategy None is set on every column except ID, so ID is the only
            // identity column; a new numeric column added in the same pattern stays a plain value
            // column.
            ansprechpartner.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Beschreibung and Eigenschaften have no maxLength, unlike Ansprechpartner, Ergebnis
            // and Titel, so they are unbounded text; on SQL Server an unlimited string maps to
            // nvarchar(max).
            var beschreibung = runtimeEntityType.AddProperty(
                "Beschreibung",
                typeof(string),
                propertyInfo: typeof(Vorgänge).GetProperty("Beschreibung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Beschreibung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            beschreibung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Vorgänge).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Eigenschaften>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ergebnis allows up to 500 characters and may be null.
            var ergebnis = runtimeEntityType.AddProperty(
                "Ergebnis",
                typeof(string),
                propertyInfo: typeof(Vorgänge).GetProperty("Ergebnis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Ergebnis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            ergebnis.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GeschlossenDurchMaID, like NachfolgeTicketID and VorgängerTicketID further down, is
            // a nullable int that none of the foreign-key or index calls in this class use, so
            // here it is just a value column.
            var geschlossenDurchMaID = runtimeEntityType.AddProperty(
                "GeschlossenDurchMaID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("GeschlossenDurchMaID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<GeschlossenDurchMaID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geschlossenDurchMaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable date-time column; null means no value, and the DateTimeKind of a stored
            // value is not kept by this mapping.
            var geschlossenZeit = runtimeEntityType.AddProperty(
                "GeschlossenZeit",
                typeof(DateTime?),
                propertyInfo: typeof(Vorgänge).GetProperty("GeschlossenZeit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<GeschlossenZeit>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            geschlossenZeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key used by CreateForeignKey1. It has no value generation, so an
            // entity left at the sentinel 0 is inserted with 0 unless the Kontaktart navigation is
            // set, in which case EF copies the principal's ID into this property before saving.
            var kontaktartID = runtimeEntityType.AddProperty(
                "KontaktartID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("KontaktartID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<KontaktartID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kontaktartID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key used by CreateForeignKey2; null means the KundeAnsprechpartner
            // navigation has no target.
            var kundeAnsprechpartnerID = runtimeEntityType.AddProperty(
                "KundeAnsprechpartnerID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("KundeAnsprechpartnerID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<KundeAnsprechpartnerID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kundeAnsprechpartnerID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key used by CreateForeignKey3; as a non-nullable int it always
            // points to some FirmenBase ID once saved.
            var kundeID = runtimeEntityType.AddProperty(
                "KundeID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("KundeID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<KundeID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kundeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key used by CreateForeignKey4; null leaves the Kundenadresse
            // navigation empty.
            var kundenadresseID = runtimeEntityType.AddProperty(
                "KundenadresseID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("KundenadresseID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<KundenadresseID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kundenadresseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no relationship or index in this class, so EF treats it as an
            // ordinary value and does not check it against any other table.
            var nachfolgeTicketID = runtimeEntityType.AddProperty(
                "NachfolgeTicketID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("NachfolgeTicketID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<NachfolgeTicketID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            nachfolgeTicketID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Priorität has sentinel 0 but no database default or generation, so 0 is stored like
            // any other value; the sentinel only matters for columns whose value the database may
            // fill in.
            var priorität = runtimeEntityType.AddProperty(
                "Priorität",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("Priorität", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Priorität>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            priorität.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Optional foreign key used by CreateForeignKey5, pointing to
            // PriletraVerträgeDatenbanken.
            var priletraDatenbankID = runtimeEntityType.AddProperty(
                "PriletraDatenbankID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("PriletraDatenbankID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<PriletraDatenbankID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            priletraDatenbankID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Nullable int with no unit or converter attached; whatever the code writes is stored
            // unchanged.
            var reaktionszeit = runtimeEntityType.AddProperty(
                "Reaktionszeit",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("Reaktionszeit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Reaktionszeit>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            reaktionszeit.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key used by CreateForeignKey6, pointing to VorgängeStatus.
            var statusID = runtimeEntityType.AddProperty(
                "StatusID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("StatusID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<StatusID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            statusID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key used by CreateForeignKey7, pointing to
            // VorgängeStatuswechselGründe.
            var statuswechselgrundID = runtimeEntityType.AddProperty(
                "StatuswechselgrundID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("StatuswechselgrundID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<StatuswechselgrundID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            statuswechselgrundID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // TicketTyp is a plain nullable int; no value converter is attached, so any int the
            // code sets is written as is.
            var ticketTyp = runtimeEntityType.AddProperty(
                "TicketTyp",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("TicketTyp", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<TicketTyp>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            ticketTyp.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Titel omits nullable: true, which makes it the only required string among the scalar
            // properties; in a schema built from this model the column is NOT NULL and limited to
            // 200 characters, so a null Titel fails on save.
            var titel = runtimeEntityType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(Vorgänge).GetProperty("Titel", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Titel>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                maxLength: 200);
            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vorgängerTicketID = runtimeEntityType.AddProperty(
                "VorgängerTicketID",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("VorgängerTicketID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<VorgängerTicketID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vorgängerTicketID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZufriedenheitLautKunde and the two ZufriedenheitTicket properties after it are
            // independent nullable ints with no range limit in this mapping.
            var zufriedenheitLautKunde = runtimeEntityType.AddProperty(
                "ZufriedenheitLautKunde",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("ZufriedenheitLautKunde", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<ZufriedenheitLautKunde>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zufriedenheitLautKunde.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zufriedenheitTicketAbschluss = runtimeEntityType.AddProperty(
                "ZufriedenheitTicketAbschluss",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("ZufriedenheitTicketAbschluss", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<ZufriedenheitTicketAbschluss>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zufriedenheitTicketAbschluss.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zufriedenheitTicketEröffnung = runtimeEntityType.AddProperty(
                "ZufriedenheitTicketEröffnung",
                typeof(int?),
                propertyInfo: typeof(Vorgänge).GetProperty("ZufriedenheitTicketEröffnung", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<ZufriedenheitTicketEröffnung>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zufriedenheitTicketEröffnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Required foreign key used by CreateForeignKey8, pointing to Mitarbeiter.
            var zuständigkeitID = runtimeEntityType.AddProperty(
                "ZuständigkeitID",
                typeof(int),
                propertyInfo: typeof(Vorgänge).GetProperty("ZuständigkeitID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<ZuständigkeitID>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            zuständigkeitID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Adds TechDaten and its 12 columns. Those properties belong to the complex type, not
            // to Vorgänge, which is why they are not among the 24 counted in AddEntityType.
            VorgängeEntityType.TechDatenComplexProperty.Create(runtimeEntityType);

            // Single-column key on ID.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            // AddKey only registers the key; SetPrimaryKey makes it the key EF uses to track
            // Vorgänge instances and that foreign keys from other types resolve to.
            runtimeEntityType.SetPrimaryKey(key);

            // One non-unique, single-column index per foreign-key column, eight in all: exactly
            // the columns CreateForeignKey1 to CreateForeignKey8 use, so looking up the Vorgänge
            // rows of a given principal can use an index.
            var index = runtimeEntityType.AddIndex(
                new[] { kontaktartID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { kundeAnsprechpartnerID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { kundeID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { kundenadresseID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { priletraDatenbankID });

            var index4 = runtimeEntityType.AddIndex(
                new[] { statusID });

            var index5 = runtimeEntityType.AddIndex(
                new[] { statuswechselgrundID });

            var index6 = runtimeEntityType.AddIndex(
                new[] { zuständigkeitID });
            // Returned so the caller can pass the same object to the CreateForeignKey methods and
            // to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Links KontaktartID to the ID key of principalEntityType, which must be the entity type
        /// for VorgängeKontaktarten because the navigations below bind to that class. required true
        /// matches the non-nullable column. ClientSetNull does not delete Vorgänge rows with their
        /// principal; since this key cannot be set to null, deleting a VorgängeKontaktarten row
        /// that Vorgänge rows still reference fails instead of leaving them orphaned.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KontaktartID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation on the dependent side (onDependent true): each Vorgänge points
            // to one VorgängeKontaktarten, read and written through the auto-property backing
            // field.
            var kontaktart = declaringEntityType.AddNavigation("Kontaktart",
                runtimeForeignKey,
                onDependent: true,
                typeof(VorgängeKontaktarten),
                propertyInfo: typeof(Vorgänge).GetProperty("Kontaktart", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Kontaktart>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation on the principal side; VorgängeKontaktarten must have a
            // List<Vorgänge> property named Vorgänge, and EF fills it with the rows whose
            // KontaktartID equals that principal's ID.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(VorgängeKontaktarten).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VorgängeKontaktarten).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returned so the caller can hold the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from KundeAnsprechpartnerID to PersonenBase.ID; without required, a null
        /// value is allowed. Restrict means EF never changes the dependents when the principal is
        /// deleted, so a PersonenBase still referenced by any Vorgänge cannot be deleted until
        /// those rows are cleared or pointed elsewhere.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey2(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KundeAnsprechpartnerID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Reference navigation typed PersonenBase, filled from the row whose ID equals
            // KundeAnsprechpartnerID; it stays null when that column is null.
            var kundeAnsprechpartner = declaringEntityType.AddNavigation("KundeAnsprechpartner",
                runtimeForeignKey,
                onDependent: true,
                typeof(PersonenBase),
                propertyInfo: typeof(Vorgänge).GetProperty("KundeAnsprechpartner", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<KundeAnsprechpartner>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // The collection on PersonenBase is also named Vorgänge; navigation names only have to
            // be unique within their own type, so reusing the name on every principal does not
            // clash.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(PersonenBase).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PersonenBase).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from KundeID to FirmenBase.ID with the same ClientSetNull handling as
        /// CreateForeignKey1: a FirmenBase that still has Vorgänge rows cannot be deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey3(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KundeID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation Kunde on Vorgänge, typed FirmenBase.
            var kunde = declaringEntityType.AddNavigation("Kunde",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenBase),
                propertyInfo: typeof(Vorgänge).GetProperty("Kunde", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Kunde>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // FirmenBase.Vorgänge collects rows by KundeID only; KundenadresseID leads to
            // FirmenAdressen through CreateForeignKey4, a separate relationship and principal.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(FirmenBase).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenBase).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from KundenadresseID to FirmenAdressen.ID with Restrict: deleting an
        /// address still referenced by Vorgänge rows fails, and EF does not null the column on its
        /// own.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey4(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("KundenadresseID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Reference navigation Kundenadresse, null whenever KundenadresseID is null.
            var kundenadresse = declaringEntityType.AddNavigation("Kundenadresse",
                runtimeForeignKey,
                onDependent: true,
                typeof(FirmenAdressen),
                propertyInfo: typeof(Vorgänge).GetProperty("Kundenadresse", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Kundenadresse>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on FirmenAdressen listing the Vorgänge that use that address.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(FirmenAdressen).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(FirmenAdressen).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Optional link from PriletraDatenbankID to PriletraVerträgeDatenbanken.ID, also with
        /// Restrict, so referenced rows of that type cannot be deleted while Vorgänge point at
        /// them.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey5(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("PriletraDatenbankID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Restrict);

            // Reference navigation PriletraDatenbank, typed PriletraVerträgeDatenbanken.
            var priletraDatenbank = declaringEntityType.AddNavigation("PriletraDatenbank",
                runtimeForeignKey,
                onDependent: true,
                typeof(PriletraVerträgeDatenbanken),
                propertyInfo: typeof(Vorgänge).GetProperty("PriletraDatenbank", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<PriletraDatenbank>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation Vorgänge on PriletraVerträgeDatenbanken, bound through its
            // backing field.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(PriletraVerträgeDatenbanken).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(PriletraVerträgeDatenbanken).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from StatusID to VorgängeStatus.ID; the five required relationships (here,
        /// and in CreateForeignKey1, 3, 7 and 8) all use ClientSetNull, while the three optional
        /// ones use Restrict.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey6(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StatusID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation Status, typed VorgängeStatus; setting it makes EF copy that
            // status's ID into StatusID.
            var status = declaringEntityType.AddNavigation("Status",
                runtimeForeignKey,
                onDependent: true,
                typeof(VorgängeStatus),
                propertyInfo: typeof(Vorgänge).GetProperty("Status", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Status>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection on VorgängeStatus listing every Vorgänge currently in that status.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(VorgängeStatus).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VorgängeStatus).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from StatuswechselgrundID to VorgängeStatuswechselGründe.ID, so every
        /// saved row names one such entry.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey7(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("StatuswechselgrundID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation Statuswechselgrund, typed VorgängeStatuswechselGründe.
            var statuswechselgrund = declaringEntityType.AddNavigation("Statuswechselgrund",
                runtimeForeignKey,
                onDependent: true,
                typeof(VorgängeStatuswechselGründe),
                propertyInfo: typeof(Vorgänge).GetProperty("Statuswechselgrund", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Statuswechselgrund>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Collection navigation Vorgänge on VorgängeStatuswechselGründe.
            var vorgänge = principalEntityType.AddNavigation("Vorgänge",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(VorgängeStatuswechselGründe).GetProperty("Vorgänge", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(VorgängeStatuswechselGründe).GetField("<Vorgänge>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            return runtimeForeignKey;
        }

        /// <summary>
        /// Required link from ZuständigkeitID to Mitarbeiter.ID; a Mitarbeiter that Vorgänge rows
        /// still reference through this column cannot be deleted.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey8(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("ZuständigkeitID") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("ID") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.ClientSetNull,
                required: true);

            // Reference navigation Zuständigkeit on Vorgänge, typed Mitarbeiter.
            var zuständigkeit = declaringEntityType.AddNavigation("Zuständigkeit",
                runtimeForeignKey,
                onDependent: true,
                typeof(Mitarbeiter),
                propertyInfo: typeof(Vorgänge).GetProperty("Zuständigkeit", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Vorgänge).GetField("<Zuständigkeit>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Unlike the other principals, Mitarbeiter's collection is named
            // VorgängeZuständigkeiten rather than Vorgänge, so code on Mitarbeiter must use that
            // name for the rows linked through ZuständigkeitID.
            var vorgängeZuständigkeiten = principalEntityType.AddNavigation("VorgängeZuständigkeiten",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<Vorgänge>),
                propertyInfo: typeof(Mitarbeiter).GetProperty("VorgängeZuständigkeiten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Mitarbeiter).GetField("<VorgängeZuständigkeiten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));

            // Returned so the caller can hold the relationship.
            return runtimeForeignKey;
        }

        /// <summary>
        /// Table-level annotations. The entity maps to table Vorgänge in schema VALDELOR and is not
        /// a view, function or raw SQL query.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // The same schema and table name are set again on the TechDaten complex type; changing
            // one without the other would give the entity and its complex columns different table
            // mappings.
            runtimeEntityType.AddAnnotation("Relational:Schema", "VALDELOR");
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Vorgänge");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
            // With false, SaveChanges does not use an OUTPUT clause to read back the generated ID
            // and uses a different SQL Server statement shape for inserts and updates on this
            // table instead.
            runtimeEntityType.AddAnnotation("SqlServer:UseSqlOutputClause", false);
        }
        /// <summary>
        /// Builds the TechDaten complex property; its 12 values are stored as columns of the
        /// Vorgänge row itself, each prefixed with TechDaten, rather than in a separate table.
        /// Create calls it once, after the scalar properties.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type's name joins the owner, the property and the CLR type, so this
                // TechDatenType metadata belongs to Vorgänge.TechDaten alone. propertyCount 12
                // matches the AddProperty calls that follow. No nullable flag is passed, so the
                // complex property is registered as non-nullable.
                var runtimeComplexProperty = declaringType.AddComplexProperty(
                    "TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Vorgänge.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Vorgänge).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Vorgänge).GetField("<TechDaten>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // The following properties are added to the complex type behind TechDaten, not to
                // the Vorgänge entity type.
                var runtimeComplexType = runtimeComplexProperty.ComplexType;

                // Bound to the explicit field _archiviert, as are all the TechDatenType
                // properties, instead of an auto-property backing field. ValueGenerated.Never
                // means EF always sends the current value, so false is stored as false.
                var archiviert = runtimeComplexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                // Columns get a TechDaten prefix, for example Archiviert becomes
                // TechDatenArchiviert, which keeps them apart from Vorgänge's own columns in the
                // shared table.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date-time, stored as NULL when no value is set.
                var archiviertDatum = runtimeComplexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ArchiviertUser, ErstelltUser, GeaendertUser and GeloeschtUser are each limited
                // to 4 characters; EF does not shorten longer values before saving.
                var archiviertUser = runtimeComplexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required DateTime whose sentinel is the default value 0001-01-01 00:00. With
                // ValueGenerated.Never nothing fills it in, so a new entity that never sets
                // ErstelltDatum is saved with that default date.
                var erstelltDatum = runtimeComplexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Unlike the other user columns it omits nullable: true, so every saved Vorgänge
                // row needs a non-null ErstelltUser.
                var erstelltUser = runtimeComplexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional timestamp; it stays NULL until code assigns a value.
                var geaendertDatum = runtimeComplexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional user value, same 4-character limit as the other user columns.
                var geaendertUser = runtimeComplexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Required flag like Archiviert; with no value generation a new row stores false
                // unless code sets it.
                var geloescht = runtimeComplexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    valueGenerated: ValueGenerated.Never,
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Optional date stored under TechDatenGeloeschtDatum.
                var geloeschtDatum = runtimeComplexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = runtimeComplexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName (up to 50 characters) and V5ID are both optional and follow the same
                // TechDaten prefix rule for their column names.
                var v5DbName = runtimeComplexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = runtimeComplexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);
                // The complex type repeats the table mapping of the owning entity, which keeps its
                // columns in the same Vorgänge table under VALDELOR.
                runtimeComplexType.AddAnnotation("Relational:FunctionName", null);
                runtimeComplexType.AddAnnotation("Relational:Schema", "VALDELOR");
                runtimeComplexType.AddAnnotation("Relational:SqlQuery", null);
                runtimeComplexType.AddAnnotation("Relational:TableName", "Vorgänge");
                runtimeComplexType.AddAnnotation("Relational:ViewName", null);
                runtimeComplexType.AddAnnotation("Relational:ViewSchema", null);

                // Returned for callers that need the property object; at this point the complex
                // property is already registered on declaringType.
                return runtimeComplexProperty;
            }
        }
    }
}
