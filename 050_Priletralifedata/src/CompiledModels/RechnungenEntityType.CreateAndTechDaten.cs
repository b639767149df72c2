/*
 * Builds the EF Core runtime metadata for the Rechnungen entity. Create registers the entity type
 * on the given RuntimeModel and adds its 40 scalar properties with their SQL Server column
 * settings. It then passes the entity type to six nested complex-property builders, and finally
 * defines the primary key and eight indexes from the property objects it kept in local variables.
 * The steps must run in that order, because a key or index can only refer to properties that
 * already exist. TechDatenComplexProperty.Create maps the twelve TechDaten members onto prefixed
 * columns of the Rechnungen table. Navigations and foreign keys are never added in this method,
 * although Create reserves room for them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

#pragma warning disable 219, 612, 618
#nullable disable

namespace Priletra.life.data.CompiledModels
{
    // Members of the compiled model that EF Core's compiled-model generator produces for this
    // entity type from the model QlModelBuilder builds; the hand-kept parts lacked them.
    public partial class RechnungenEntityType
    {
        /// <summary>
        /// Returns the entity type it registers on model. baseEntityType is passed straight to
        /// AddEntityType, so a non-null value makes Rechnungen a derived type there. The method
        /// only adds metadata; it runs no queries and touches no instances of Rechnungen.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The count arguments size the runtime collections up front and match what this method
            // adds: 40 AddProperty calls, 6 complex-property builders, 8 AddIndex calls and 1 key.
            // navigationCount and foreignKeyCount reserve room for members this method never adds.
            // When a property, index or complex property is added below or removed, the matching
            // count here needs to change with it.
            var runtimeEntityType = model.AddEntityType(
                "Priletra.life.data.EntityClasses.Rechnungen",
                typeof(Rechnungen),
                baseEntityType,
                propertyCount: 40,
                complexPropertyCount: 6,
                navigationCount: 14,
                foreignKeyCount: 8,
                unnamedIndexCount: 8,
                keyCount: 1);

            // ID is the only store-generated property. With ValueGenerated.OnAdd and sentinel 0,
            // an entity whose ID is still 0 is inserted without it, and the database value is read
            // back into the entity. A non-zero ID is sent as an explicit value instead.
            // afterSaveBehavior Throw makes SaveChanges fail if ID is changed on an entity that
            // has already been saved.
            var iD = runtimeEntityType.AddProperty(
                "ID",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<ID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: 0);
            // IdentityColumn makes ID an SQL Server IDENTITY column, which is what lets the OnAdd
            // setting above obtain values from the database. Changing one of the two without the
            // other leaves EF and the table disagreeing about who supplies the key.
            iD.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Every property is bound through reflection with DeclaredOnly, so the member must be
            // declared on Rechnungen itself, not inherited. fieldInfo names the auto-property's
            // backing field, which EF uses by default when it reads and writes values. If a
            // property is rewritten with its own differently named field, or renamed, these
            // lookups return null and the strings here must change with it.
            var art = runtimeEntityType.AddProperty(
                "Art",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("Art", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Art>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Every property except ID gets strategy None, so SQL Server generates nothing for it.
            // EF always writes the value the entity holds, including 0 for an unset non-nullable
            // int such as Art.
            art.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Strings here are nullable Unicode columns. maxLength 500 caps Bezeichnung at 500
            // characters (nvarchar(500) on SQL Server). Strings given no maxLength, such as
            // Eigenschaften or Rechnungstext, are unbounded (nvarchar(max)).
            var bezeichnung = runtimeEntityType.AddProperty(
                "Bezeichnung",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Bezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Bezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 500);
            bezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DateTime? properties map to nullable date/time columns, so a missing print or
            // invoice date is stored as NULL rather than as default(DateTime).
            var datumDruck = runtimeEntityType.AddProperty(
                "DatumDruck",
                typeof(DateTime?),
                propertyInfo: typeof(Rechnungen).GetProperty("DatumDruck", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<DatumDruck>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            datumDruck.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var datumRe = runtimeEntityType.AddProperty(
                "DatumRe",
                typeof(DateTime?),
                propertyInfo: typeof(Rechnungen).GetProperty("DatumRe", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<DatumRe>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            datumRe.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DebitorAdresseID is int? with nullable: true, so it may stay NULL. KreditorAdresseID
            // below is a plain int: its column is NOT NULL and it is written as 0 if never set.
            var debitorAdresseID = runtimeEntityType.AddProperty(
                "DebitorAdresseID",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("DebitorAdresseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<DebitorAdresseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            debitorAdresseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var debitorNr = runtimeEntityType.AddProperty(
                "DebitorNr",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("DebitorNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<DebitorNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            debitorNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // DruckStatus is a non-nullable int, so its column never holds NULL and an unset value
            // is stored as 0. ZahlStatus, by contrast, is int? and stores NULL when unset.
            var druckStatus = runtimeEntityType.AddProperty(
                "DruckStatus",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("DruckStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<DruckStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            druckStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var eigenschaften = runtimeEntityType.AddProperty(
                "Eigenschaften",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Eigenschaften", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Eigenschaften>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            eigenschaften.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // No column-name annotation is set on the top-level properties, so each maps to a
            // column spelled exactly like the property, umlaut included. Here that is
            // Empfängeradresse; later examples are Fußtext and VorgängerReID.
            var empfängeradresse = runtimeEntityType.AddProperty(
                "Empfängeradresse",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Empfängeradresse", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Empfängeradresse>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            empfängeradresse.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var export = runtimeEntityType.AddProperty(
                "Export",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("Export", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Export>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            export.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // FirmaID is nullable here and gets a single-column index further down, as do the
            // other nullable ID columns DebitorAdresseID, PersonID and VorlageGruppeID.
            var firmaID = runtimeEntityType.AddProperty(
                "FirmaID",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("FirmaID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<FirmaID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            firmaID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Properties are added in ordinal name order, so Fußtext comes before
            // Fälligkeitsdatum: 'u' has a lower code point than 'ä'. Keep that order when
            // inserting a new property.
            var fußtext = runtimeEntityType.AddProperty(
                "Fußtext",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Fußtext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Fußtext>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            fußtext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var fälligkeitsdatum = runtimeEntityType.AddProperty(
                "Fälligkeitsdatum",
                typeof(DateTime?),
                propertyInfo: typeof(Rechnungen).GetProperty("Fälligkeitsdatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Fälligkeitsdatum>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            fälligkeitsdatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The explicit decimal(18,2) type allows 18 digits, 2 of them after the point, so the
            // largest storable amount is 9999999999999999.99. GesamtbetragBrutto is non-nullable
            // with sentinel 0m, so an unset total is written as 0.
            var gesamtbetragBrutto = runtimeEntityType.AddProperty(
                "GesamtbetragBrutto",
                typeof(decimal),
                propertyInfo: typeof(Rechnungen).GetProperty("GesamtbetragBrutto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<GesamtbetragBrutto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0m);
            gesamtbetragBrutto.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            gesamtbetragBrutto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // GesamtbetragNetto uses the same column type as the gross total, so both amounts are
            // held with the same two-decimal scale in the database.
            var gesamtbetragNetto = runtimeEntityType.AddProperty(
                "GesamtbetragNetto",
                typeof(decimal),
                propertyInfo: typeof(Rechnungen).GetProperty("GesamtbetragNetto", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<GesamtbetragNetto>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0m);
            gesamtbetragNetto.AddAnnotation("Relational:ColumnType", "decimal(18,2)");
            gesamtbetragNetto.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Kalkulationsmodus is a non-nullable int like Art and Status. Its column is NOT NULL,
            // and the default 0 is stored whenever no other value was assigned.
            var kalkulationsmodus = runtimeEntityType.AddProperty(
                "Kalkulationsmodus",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("Kalkulationsmodus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Kalkulationsmodus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kalkulationsmodus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KontextArt and KontextId are separate nullable ints. Nothing in this metadata
            // requires them to be set together, so either may be NULL on its own.
            var kontextArt = runtimeEntityType.AddProperty(
                "KontextArt",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("KontextArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<KontextArt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kontextArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var kontextId = runtimeEntityType.AddProperty(
                "KontextId",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("KontextId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<KontextId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            kontextId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // KreditorAdresseID is the only address reference that cannot be NULL. An invoice
            // saved without setting it carries 0 in this column.
            var kreditorAdresseID = runtimeEntityType.AddProperty(
                "KreditorAdresseID",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("KreditorAdresseID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<KreditorAdresseID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            kreditorAdresseID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // MandantID is a required int and is indexed below. Any row saved without an explicit
            // value gets 0.
            var mandantID = runtimeEntityType.AddProperty(
                "MandantID",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("MandantID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<MandantID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            mandantID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var personID = runtimeEntityType.AddProperty(
                "PersonID",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("PersonID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<PersonID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            personID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var quelle = runtimeEntityType.AddProperty(
                "Quelle",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("Quelle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Quelle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            quelle.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // QuelleBezeichnung is limited to 255 characters. The related Quelle and QuelleId are
            // nullable ints with no index of their own.
            var quelleBezeichnung = runtimeEntityType.AddProperty(
                "QuelleBezeichnung",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("QuelleBezeichnung", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<QuelleBezeichnung>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 255);
            quelleBezeichnung.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var quelleId = runtimeEntityType.AddProperty(
                "QuelleId",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("QuelleId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<QuelleId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            quelleId.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Ordinal ordering is why ReNr precedes Rechnungstext: uppercase 'N' sorts before
            // lowercase 'c'. A case-insensitive sort would put them the other way round.
            var reNr = runtimeEntityType.AddProperty(
                "ReNr",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("ReNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<ReNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            reNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var rechnungstext = runtimeEntityType.AddProperty(
                "Rechnungstext",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Rechnungstext", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Rechnungstext>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            rechnungstext.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SchnittstellenArt is a required int, while SchnittstellenVersion right after it is a
            // nullable string limited to 50 characters.
            var schnittstellenArt = runtimeEntityType.AddProperty(
                "SchnittstellenArt",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("SchnittstellenArt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<SchnittstellenArt>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            schnittstellenArt.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var schnittstellenVersion = runtimeEntityType.AddProperty(
                "SchnittstellenVersion",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("SchnittstellenVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<SchnittstellenVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 50);
            schnittstellenVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var status = runtimeEntityType.AddProperty(
                "Status",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("Status", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Status>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            status.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // SteuerNr and UStIdNr are both capped at 20 characters. SQL Server rejects a longer
            // value with a truncation error when the row is saved, rather than shortening it.
            var steuerNr = runtimeEntityType.AddProperty(
                "SteuerNr",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("SteuerNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<SteuerNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            steuerNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Titel allows up to 200 characters and may be NULL.
            var titel = runtimeEntityType.AddProperty(
                "Titel",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("Titel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Titel>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 200);
            titel.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var uStIdNr = runtimeEntityType.AddProperty(
                "UStIdNr",
                typeof(string),
                propertyInfo: typeof(Rechnungen).GetProperty("UStIdNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<UStIdNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true,
                maxLength: 20);
            uStIdNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // Versandart is a required int; like the other status-style ints, its unset value is
            // written as 0 rather than NULL.
            var versandart = runtimeEntityType.AddProperty(
                "Versandart",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("Versandart", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<Versandart>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            versandart.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VertragVersion and VertragsNr are nullable ints that together form the composite
            // index at the end of Create.
            var vertragVersion = runtimeEntityType.AddProperty(
                "VertragVersion",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("VertragVersion", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<VertragVersion>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vertragVersion.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var vertragsNr = runtimeEntityType.AddProperty(
                "VertragsNr",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("VertragsNr", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<VertragsNr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vertragsNr.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VorgängerReID is a nullable int. Unlike the other nullable ID columns, it receives
            // no index below.
            var vorgängerReID = runtimeEntityType.AddProperty(
                "VorgängerReID",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("VorgängerReID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<VorgängerReID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vorgängerReID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // VorlageGruppeID is nullable and indexed.
            var vorlageGruppeID = runtimeEntityType.AddProperty(
                "VorlageGruppeID",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("VorlageGruppeID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<VorlageGruppeID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            vorlageGruppeID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            var zahlStatus = runtimeEntityType.AddProperty(
                "ZahlStatus",
                typeof(int?),
                propertyInfo: typeof(Rechnungen).GetProperty("ZahlStatus", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<ZahlStatus>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zahlStatus.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // ZahlungsbedingungID is the last scalar property alphabetically. It is a required int
            // and gets an index below.
            var zahlungsbedingungID = runtimeEntityType.AddProperty(
                "ZahlungsbedingungID",
                typeof(int),
                propertyInfo: typeof(Rechnungen).GetProperty("ZahlungsbedingungID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Rechnungen).GetField("<ZahlungsbedingungID>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            zahlungsbedingungID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

            // The six complex properties are added after all scalar properties and before the key,
            // again in alphabetical order. Each builder receives the entity type it attaches its
            // properties to, and their return values are not used here.
            AnschriftComplexProperty.Create(runtimeEntityType);
            FirmennameComplexProperty.Create(runtimeEntityType);
            LeistungszeitraumComplexProperty.Create(runtimeEntityType);
            LsKontoComplexProperty.Create(runtimeEntityType);
            PersonnameComplexProperty.Create(runtimeEntityType);
            TechDatenComplexProperty.Create(runtimeEntityType);
            // The primary key consists of ID alone. SetPrimaryKey marks this key as the one EF
            // uses to identify and track Rechnungen instances.
            var key = runtimeEntityType.AddKey(
                new[] { iD });
            runtimeEntityType.SetPrimaryKey(key);

            // AddIndex is called without unique: true, so every index here is non-unique and many
            // invoices may share the same DebitorAdresseID. The seven single-column indexes each
            // cover one ID column.
            var index = runtimeEntityType.AddIndex(
                new[] { debitorAdresseID });

            var index0 = runtimeEntityType.AddIndex(
                new[] { firmaID });

            var index1 = runtimeEntityType.AddIndex(
                new[] { kreditorAdresseID });

            var index2 = runtimeEntityType.AddIndex(
                new[] { mandantID });

            var index3 = runtimeEntityType.AddIndex(
                new[] { personID });

            var index4 = runtimeEntityType.AddIndex(
                new[] { vorlageGruppeID });

            var index5 = runtimeEntityType.AddIndex(
                new[] { zahlungsbedingungID });

            // The composite index lists VertragsNr first. It therefore serves lookups by
            // VertragsNr alone, or by VertragsNr and VertragVersion together, but not by
            // VertragVersion alone. Swapping the array order would change which lookups it
            // supports.
            var index6 = runtimeEntityType.AddIndex(
                new[] { vertragsNr, vertragVersion });

            // Returns the same instance that AddEntityType registered on model, so further members
            // can still be attached to it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Nested static holder for the TechDaten builder. Create above calls it with the entity
        /// type, and it needs no instance state.
        /// </summary>
        public static class TechDatenComplexProperty
        {
            /// <summary>
            /// Adds the TechDaten complex property to declaringType, fills its complex type with
            /// twelve scalar members and table annotations, and returns the complex property.
            /// </summary>
            public static RuntimeComplexProperty Create(RuntimeEntityType declaringType)
            {
                // The complex type gets a model-wide name built from the owning entity, the
                // property name and, after '#', the CLR type. This lets TechDatenType appear on
                // other entity types without a name clash. propertyCount 12 matches the twelve
                // AddProperty calls below. No nullable: true is passed here, so the complex
                // property is required.
                var complexProperty = declaringType.AddComplexProperty("TechDaten",
                    typeof(TechDatenType),
                    "Priletra.life.data.EntityClasses.Rechnungen.TechDaten#TechDatenType",
                    typeof(TechDatenType),
                    propertyInfo: typeof(Rechnungen).GetProperty("TechDaten", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(Rechnungen).GetField("<TechDaten>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    propertyCount: 12);

                // Members are added to complexType, the type created together with the property,
                // not to declaringType.
                var complexType = complexProperty.ComplexType;
                // Unlike Rechnungen, TechDatenType backs its properties with named private fields
                // such as _archiviert. EF reads and writes through these fields by default, so
                // code in the property setters does not run when rows are loaded.
                var archiviert = complexType.AddProperty(
                    "Archiviert",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Archiviert", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviert", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                // Each member gets an explicit column name made of TechDaten plus the member name
                // with no separator. For example, Archiviert maps to TechDatenArchiviert instead
                // of the underscore-separated default. All twelve are plain columns of the
                // Rechnungen row.
                archiviert.AddAnnotation("Relational:ColumnName", "TechDatenArchiviert");
                archiviert.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var archiviertDatum = complexType.AddProperty(
                    "ArchiviertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                archiviertDatum.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertDatum");
                archiviertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // The user columns for archiving, creating, changing and deleting are all limited
                // to 4 characters. A longer value is rejected by SQL Server when saving.
                var archiviertUser = complexType.AddProperty(
                    "ArchiviertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ArchiviertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_archiviertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                archiviertUser.AddAnnotation("Relational:ColumnName", "TechDatenArchiviertUser");
                archiviertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltDatum is a non-nullable DateTime whose sentinel is default(DateTime). A
                // TechDaten that never had it set is written with that minimum value rather than
                // NULL.
                var erstelltDatum = complexType.AddProperty(
                    "ErstelltDatum",
                    typeof(DateTime),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
                erstelltDatum.AddAnnotation("Relational:ColumnName", "TechDatenErstelltDatum");
                erstelltDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // ErstelltUser is the only TechDaten string without nullable: true, so its column
                // is NOT NULL and a row with a null creator cannot be saved.
                var erstelltUser = complexType.AddProperty(
                    "ErstelltUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("ErstelltUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_erstelltUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    maxLength: 4);
                erstelltUser.AddAnnotation("Relational:ColumnName", "TechDatenErstelltUser");
                erstelltUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertDatum = complexType.AddProperty(
                    "GeaendertDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geaendertDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertDatum");
                geaendertDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geaendertUser = complexType.AddProperty(
                    "GeaendertUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeaendertUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geaendertUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geaendertUser.AddAnnotation("Relational:ColumnName", "TechDatenGeaendertUser");
                geaendertUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // Geloescht, like Archiviert, is a non-nullable bool with false as its unset
                // value. It is stored as 0 in an SQL Server bit column, and a deleted flag never
                // reads back as NULL.
                var geloescht = complexType.AddProperty(
                    "Geloescht",
                    typeof(bool),
                    propertyInfo: typeof(TechDatenType).GetProperty("Geloescht", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloescht", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    sentinel: false);
                geloescht.AddAnnotation("Relational:ColumnName", "TechDatenGeloescht");
                geloescht.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtDatum = complexType.AddProperty(
                    "GeloeschtDatum",
                    typeof(DateTime?),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtDatum", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtDatum", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                geloeschtDatum.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtDatum");
                geloeschtDatum.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var geloeschtUser = complexType.AddProperty(
                    "GeloeschtUser",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("GeloeschtUser", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_geloeschtUser", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 4);
                geloeschtUser.AddAnnotation("Relational:ColumnName", "TechDatenGeloeschtUser");
                geloeschtUser.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // V5DbName is limited to 50 characters and V5ID is a nullable int. Both may stay
                // NULL.
                var v5DbName = complexType.AddProperty(
                    "V5DbName",
                    typeof(string),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5DbName", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5DbName", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true,
                    maxLength: 50);
                v5DbName.AddAnnotation("Relational:ColumnName", "TechDatenV5DbName");
                v5DbName.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                var v5ID = complexType.AddProperty(
                    "V5ID",
                    typeof(int?),
                    propertyInfo: typeof(TechDatenType).GetProperty("V5ID", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(TechDatenType).GetField("_v5ID", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                    nullable: true);
                v5ID.AddAnnotation("Relational:ColumnName", "TechDatenV5ID");
                v5ID.AddAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.None);

                // These annotations place the complex type in the same schema and table as
                // Rechnungen. Setting the function, SQL query and view mappings to null means its
                // columns are read and written only as part of that table.
                complexType.AddAnnotation("Relational:FunctionName", null);
                complexType.AddAnnotation("Relational:Schema", "QCASH");
                complexType.AddAnnotation("Relational:SqlQuery", null);
                complexType.AddAnnotation("Relational:TableName", "Rechnungen");
                complexType.AddAnnotation("Relational:ViewName", null);
                complexType.AddAnnotation("Relational:ViewSchema", null);
                // Returns the complex property; Create above calls this builder without using the
                // result.
                return complexProperty;
            }
        }
    }
}
