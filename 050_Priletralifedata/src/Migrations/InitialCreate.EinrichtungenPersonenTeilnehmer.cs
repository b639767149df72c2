/*
 * Builds the first PostgreSQL schema for the data context with Entity Framework Core migration
 * builder calls. Up creates six tables in dependency order: the three independent tables
 * Einrichtungen, Personen and Teilnehmer first, then Kontakte, which points at all three, then the
 * PersonenZuEinrichtungen link table, and last TeilnehmerInfos, which hangs off Teilnehmer and
 * Kontakte. Each CreateTable call runs only after every table its foreign keys name already
 * exists, so reordering the calls breaks the migration. Key columns use the PostgreSQL serial
 * type. Most other columns are nullable text, and some integer and boolean columns are declared
 * NOT NULL.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
#nullable disable
namespace Priletra.life.data.Migrations
{
	/// <inheritdoc />
	[DbContext(typeof(QlDataContext))]
	[Migration("20250103134155_InitialCreate")]
	public partial class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration {
		/// <inheritdoc />
		protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
		{
			// Einrichtungen is an independent table with no foreign keys, so it can be created
			// first. Every column except ID and PerNr is nullable text with no length limit, so
			// inserts may leave them out and values of any length are stored. PerNr is a NOT NULL
			// smallint with no default, so each insert must supply it within -32768 to 32767.
			// Entity Framework sends the property's CLR value, which is 0 for an unset short. Many
			// columns, such as the Fax, Konto, Liefer, Rech, PerNa and Web groups, have the same
			// names in Personen below.
			migrationBuilder.CreateTable(
				name: "Einrichtungen",
				columns: table => new
				{
					ID = table.Column<int>(type: "serial", nullable: false),
					Title = table.Column<string>(type: "text", nullable: true),
					Info = table.Column<string>(type: "text", nullable: true),
					AdresseHerr = table.Column<string>(type: "text", nullable: true),
					Adresse = table.Column<string>(type: "text", nullable: true),
					AdresseLand = table.Column<string>(type: "text", nullable: true),
					AdressePLZ = table.Column<string>(type: "text", nullable: true),
					AdresseOrt = table.Column<string>(type: "text", nullable: true),
					AdresseStrasse = table.Column<string>(type: "text", nullable: true),
					KurzName = table.Column<string>(type: "text", nullable: true),
					VollName = table.Column<string>(type: "text", nullable: true),
					FaxKontakt = table.Column<string>(type: "text", nullable: true),
					FaxStatus = table.Column<string>(type: "text", nullable: true),
					Fax_Typ = table.Column<string>(type: "text", nullable: true),
					Fax_KontaktFähig = table.Column<string>(type: "text", nullable: true),
					Fax_Status = table.Column<string>(type: "text", nullable: true),
					KBP_WichtigY_N = table.Column<string>(type: "text", nullable: true),
					ObjektiveWichtigkeitDes = table.Column<string>(type: "text", nullable: true),
					Konto_Bezeichnung = table.Column<string>(type: "text", nullable: true),
					KontoBIC = table.Column<string>(type: "text", nullable: true),
					KontoBLZ = table.Column<string>(type: "text", nullable: true),
					KontoKontonummer = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichUmsatzsteuerID = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsbedingId = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsfre = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsziel = table.Column<string>(type: "text", nullable: true),
					Liefer_KontaktEmail = table.Column<string>(type: "text", nullable: true),
					Liefer_Land = table.Column<string>(type: "text", nullable: true),
					Liefer_Bemerkung = table.Column<string>(type: "text", nullable: true),
					Liefer_Ort = table.Column<string>(type: "text", nullable: true),
					Liefer_PLZ = table.Column<string>(type: "text", nullable: true),
					Liefer_Straße = table.Column<string>(type: "text", nullable: true),
					NachrichtenEstKatEmailan = table.Column<string>(type: "text", nullable: true),
					NachrichtenEstKatEmailvon = table.Column<string>(type: "text", nullable: true),
					PerNaStelleDerVerwaltung = table.Column<string>(type: "text", nullable: true),
					PerNa_FaxDirekt = table.Column<string>(type: "text", nullable: true),
					PerNa_FaxDurchwahl = table.Column<string>(type: "text", nullable: true),
					PerNa_Funktion = table.Column<string>(type: "text", nullable: true),
					PerNa_Name = table.Column<string>(type: "text", nullable: true),
					PerNa_Telefon = table.Column<string>(type: "text", nullable: true),
					PerNa_TelefonDurchwahl = table.Column<string>(type: "text", nullable: true),
					PerNa_TelefonHandy = table.Column<string>(type: "text", nullable: true),
					PerNr = table.Column<short>(type: "smallint", nullable: false),
					Rech_KontaktEmail = table.Column<string>(type: "text", nullable: true),
					Rech_Land = table.Column<string>(type: "text", nullable: true),
					Rech_Bemerkung = table.Column<string>(type: "text", nullable: true),
					Rech_Ort = table.Column<string>(type: "text", nullable: true),
					Rech_PLZ = table.Column<string>(type: "text", nullable: true),
					Rech_Straße = table.Column<string>(type: "text", nullable: true),
					WebAdresse = table.Column<string>(type: "text", nullable: true),
					WebKontaktEmail = table.Column<string>(type: "text", nullable: true),
					SendungSendeartFax = table.Column<string>(type: "text", nullable: true),
					SendungWarenbewegArt = table.Column<string>(type: "text", nullable: true)
				},
				constraints: table =>
				{
					// The key makes ID unique and non-null. Its serial type fills it from a
					// PostgreSQL sequence when an insert leaves it out, so the values start at 1
					// and rise with each generated row. If an ID is inserted explicitly, the
					// sequence does not advance. A later generated value can then equal that row's
					// key, and the insert fails with a unique violation. Kontakte.EInrichtungenID
					// and both foreign keys on PersonenZuEinrichtungen point at this column.
					table.PrimaryKey("PK_Einrichtungen", x => x.ID);
				});

			// Personen has the same address, fax, bank, delivery, billing and web column groups as
			// Einrichtungen, under identical names and types. It adds salutation and name-part
			// columns, BuKat reference-person columns and a Kostenträger address group. Like
			// Einrichtungen, PerNr is a NOT NULL smallint with no default. The four Ls flags are
			// NOT NULL booleans with no default, so a raw SQL insert that leaves out any of them
			// is rejected. Inserts through Entity Framework carry the property value, which is
			// false when unset.
			migrationBuilder.CreateTable(
				name: "Personen",
				columns: table => new
				{
					ID = table.Column<int>(type: "serial", nullable: false),
					Title = table.Column<string>(type: "text", nullable: true),
					Info = table.Column<string>(type: "text", nullable: true),
					Adresse = table.Column<string>(type: "text", nullable: true),
					AdresseHerr = table.Column<string>(type: "text", nullable: true),
					AdresseLand = table.Column<string>(type: "text", nullable: true),
					AdressePLZ = table.Column<string>(type: "text", nullable: true),
					AdresseOrt = table.Column<string>(type: "text", nullable: true),
					AdresseStrasse = table.Column<string>(type: "text", nullable: true),
					Anrede = table.Column<string>(type: "text", nullable: true),
					Anredefrau = table.Column<string>(type: "text", nullable: true),
					Anredeherr = table.Column<string>(type: "text", nullable: true),
					AutEstKostenträgerAuthentif = table.Column<string>(type: "text", nullable: true),
					BuKatAnredeform = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonAnAmtsgeri = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonAnTräger = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonArt = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonArzt = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonPersonal = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonSonstig = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonBeschützer = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonKlienten = table.Column<string>(type: "text", nullable: true),
					BuKatBezugspersonÜbertraen = table.Column<string>(type: "text", nullable: true),
					BuKatErnennungsurkWerktärt = table.Column<string>(type: "text", nullable: true),
					BuKatGlaubensrichtung = table.Column<string>(type: "text", nullable: true),
					FaxKontakt = table.Column<string>(type: "text", nullable: true),
					FaxStatus = table.Column<string>(type: "text", nullable: true),
					Fax_Typ = table.Column<string>(type: "text", nullable: true),
					Fax_KontaktFähig = table.Column<string>(type: "text", nullable: true),
					Fax_Status = table.Column<string>(type: "text", nullable: true),
					FormatierterName = table.Column<string>(type: "text", nullable: true),
					Herr = table.Column<string>(type: "text", nullable: true),
					Frau = table.Column<string>(type: "text", nullable: true),
					KBP_WichtigY_N = table.Column<string>(type: "text", nullable: true),
					ObjektiveWichtigkeitDes = table.Column<string>(type: "text", nullable: true),
					KatInterneIDKlient = table.Column<string>(type: "text", nullable: true),
					KatLeistungsanbieterKlient = table.Column<string>(type: "text", nullable: true),
					Konto_Bezeichnung = table.Column<string>(type: "text", nullable: true),
					KontoBIC = table.Column<string>(type: "text", nullable: true),
					KontoBLZ = table.Column<string>(type: "text", nullable: true),
					KontoKontonummer = table.Column<string>(type: "text", nullable: true),
					Kostenträger_KontaktEmail = table.Column<string>(type: "text", nullable: true),
					Kostenträger_Land = table.Column<string>(type: "text", nullable: true),
					Kostenträger_Bemerkung = table.Column<string>(type: "text", nullable: true),
					Kostenträger_Ort = table.Column<string>(type: "text", nullable: true),
					Kostenträger_PLZ = table.Column<string>(type: "text", nullable: true),
					Kostenträger_Straße = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichUmsatzsteuerID = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsbedingId = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsfre = table.Column<string>(type: "text", nullable: true),
					KostenträgerAbweichZahlungsziel = table.Column<string>(type: "text", nullable: true),
					KostenträgerKostenträgerVon = table.Column<string>(type: "text", nullable: true),
					KostenträgerKostenträgerBei = table.Column<string>(type: "text", nullable: true),
					KostenträgerKostenträgerArt = table.Column<string>(type: "text", nullable: true),
					Liefer_KontaktEmail = table.Column<string>(type: "text", nullable: true),
					Liefer_Land = table.Column<string>(type: "text", nullable: true),
					Liefer_Bemerkung = table.Column<string>(type: "text", nullable: true),
					Liefer_Ort = table.Column<string>(type: "text", nullable: true),
					Liefer_PLZ = table.Column<string>(type: "text", nullable: true),
					Liefer_Straße = table.Column<string>(type: "text", nullable: true),
					LsBetreuerArbeit = table.Column<bool>(type: "boolean", nullable: false),
					LsBetreuerWohn = table.Column<bool>(type: "boolean", nullable: false),
					LsEhrenamtlBetreuer = table.Column<bool>(type: "boolean", nullable: false),
					LsWohnheime = table.Column<bool>(type: "boolean", nullable: false),
					NachrichtenEstKatEmailan = table.Column<string>(type: "text", nullable: true),
					NachrichtenEstKatEmailvon = table.Column<string>(type: "text", nullable: true),
					Name = table.Column<string>(type: "text", nullable: true),
					NameErsteZeile = table.Column<string>(type: "text", nullable: true),
					Namensvorsätze = table.Column<string>(type: "text", nullable: true),
					NamenszusätzeaufdenNa = table.Column<string>(type: "text", nullable: true),
					NamenszusätzevorNameaufdenNa = table.Column<string>(type: "text", nullable: true),
					NamenszusätzevorVornamen = table.Column<string>(type: "text", nullable: true),
					NaMatch = table.Column<string>(type: "text", nullable: true),
					NrZiel = table.Column<string>(type: "text", nullable: true),
					PerNr = table.Column<short>(type: "smallint", nullable: false),
					Rech_KontaktEmail = table.Column<string>(type: "text", nullable: true),
					Rech_Land = table.Column<string>(type: "text", nullable: true),
					Rech_Bemerkung = table.Column<string>(type: "text", nullable: true),
					Rech_Ort = table.Column<string>(type: "text", nullable: true),
					Rech_PLZ = table.Column<string>(type: "text", nullable: true),
					Rech_Straße = table.Column<string>(type: "text", nullable: true),
					TitelNachdenNamen = table.Column<string>(type: "text", nullable: true),
					WebAdresse = table.Column<string>(type: "text", nullable: true),
					WebKontaktEmail = table.Column<string>(type: "text", nullable: true),
					SendungSendeartFax = table.Column<string>(type: "text", nullable: true),
					SendungWarenbewegArt = table.Column<string>(type: "text", nullable: true)
				},
				constraints: table =>
				{
					// ID is the key, and serial fills it from its own sequence, apart from the
					// Einrichtungen sequence, so a Personen row and an Einrichtungen row can have
					// the same number. For that reason, Kontakte and PersonenZuEinrichtungen keep
					// the two references in separate columns rather than one shared column.
					table.PrimaryKey("PK_Personen", x => x.ID);
				});

			// Teilnehmer holds only nine columns: the serial ID plus eight nullable text fields
			// for salutation, name parts and info. So a row can be inserted with nothing but its
			// generated key. The larger set of per-participant data lives in TeilnehmerInfos,
			// which is created last and keyed on this table's ID.
			migrationBuilder.CreateTable(
				name: "Teilnehmer",
				columns: table => new
				{
					ID = table.Column<int>(type: "serial", nullable: false),
					Anrede = table.Column<string>(type: "text", nullable: true),
					Frau = table.Column<string>(type: "text", nullable: true),
					Herr = table.Column<string>(type: "text", nullable: true),
					Info = table.Column<string>(type: "text", nullable: true),
					Name2 = table.Column<string>(type: "text", nullable: true),
					NameM = table.Column<string>(type: "text", nullable: true),
					Namensvorsätze = table.Column<string>(type: "text", nullable: true),
					Vorname = table.Column<string>(type: "text", nullable: true)
				},
				constraints: table =>
				{
					// ID is the key, numbered by its own serial sequence. Two foreign keys point
					// at it: the nullable Kontakte.TeilnehmerID and the non-null, cascading
					// TeilnehmerInfos.TeilnehmerID. A Teilnehmer row still referenced by a
					// Kontakte row cannot be deleted. One referenced only by its TeilnehmerInfos
					// row can be deleted, and that info row is removed with it.
					table.PrimaryKey("PK_Teilnehmer", x => x.ID);
				});

			// Kontakte is created after Einrichtungen, Personen and Teilnehmer because its three
			// foreign keys need those tables to exist. Discriminator is NOT NULL and limited to 8
			// characters, so an eight-letter value is stored while a ten-letter one makes
			// PostgreSQL reject the row. The three reference columns are all nullable, and no
			// check constraint ties them together, so a row may point at none, one or several of
			// the three tables at once. The database alone does not decide which reference a row
			// uses.
			migrationBuilder.CreateTable(
				name: "Kontakte",
				columns: table => new
				{
					ID = table.Column<int>(type: "serial", nullable: false),
					Discriminator = table.Column<string>(type: "character varying(8)", maxLength: 8, nullable: false),
					PersonenID = table.Column<int>(type: "integer", nullable: true),
					TeilnehmerID = table.Column<int>(type: "integer", nullable: true),
					EInrichtungenID = table.Column<int>(type: "integer", nullable: true)
				},
				constraints: table =>
				{
					// The serial ID is the target of all seven Kontakte foreign keys on
					// TeilnehmerInfos, so this key must exist before that table is created.
					table.PrimaryKey("PK_Kontakte", x => x.ID);
					// No onDelete action is given, so the builder uses NoAction. Deleting or
					// re-keying an Einrichtungen row that any Kontakte row still points at fails
					// at the database. The referencing Kontakte row has to be cleared or removed
					// first. A NULL in EInrichtungenID skips the check entirely, and that is how a
					// Kontakte row without an Einrichtungen link is stored.
					table.ForeignKey(
						name: "FK_Kontakte_Einrichtungen_EInrichtungenID",
						column: x => x.EInrichtungenID,
						principalTable: "Einrichtungen",
						principalColumn: "ID");
					// Like the Einrichtungen key above, this one has no delete action, so it
					// defaults to NoAction. A Personen row with a Kontakte row pointing at it
					// cannot be deleted until that reference is set to NULL or the Kontakte row is
					// gone. This differs from PersonenZuEinrichtungen, where deleting the person
					// cascades.
					table.ForeignKey(
						name: "FK_Kontakte_Personen_PersonenID",
						column: x => x.PersonenID,
						principalTable: "Personen",
						principalColumn: "ID");
					// The reference to Teilnehmer also uses the default NoAction. So a participant
					// with a Kontakte row cannot be deleted, even though its TeilnehmerInfos row
					// would cascade. The Kontakte reference has to be cleared before the delete,
					// or the whole statement fails and nothing is removed.
					table.ForeignKey(
						name: "FK_Kontakte_Teilnehmer_TeilnehmerID",
						column: x => x.TeilnehmerID,
						principalTable: "Teilnehmer",
						principalColumn: "ID");
				});

			// PersonenZuEinrichtungen is a many-to-many link between Personen and Einrichtungen
			// with no surrogate ID. Each row is just a pair of keys. Both columns are NOT NULL, so
			// a half-filled link cannot be stored. It comes after both principal tables because
			// its two foreign keys need them.
			migrationBuilder.CreateTable(
				name: "PersonenZuEinrichtungen",
				columns: table => new
				{
					PersonenID = table.Column<int>(type: "integer", nullable: false),
					EinrichtungenID = table.Column<int>(type: "integer", nullable: false)
				},
				constraints: table =>
				{
					// The composite key makes each (PersonenID, EinrichtungenID) pair unique.
					// Inserting (3, 7) twice fails on the second row, while (3, 8) and (4, 7) are
					// both accepted. So a person can belong to many Einrichtungen and an
					// Einrichtung can have many persons, but each pair appears once. PersonenID is
					// the leading key column, so lookups by person use this key's index.
					table.PrimaryKey("PK_PersonenZuEinrichtungen", x => new
					{
						x.PersonenID,
						x.EinrichtungenID
					});
					// Cascade deletes every link row for an Einrichtungen row when that row is
					// deleted. So removing an Einrichtung never fails because of memberships,
					// unlike the NoAction reference from Kontakte, which still blocks the delete
					// if present.
					table.ForeignKey(
						name: "FK_PersonenZuEinrichtungen_Einrichtungen_EinrichtungenID",
						column: x => x.EinrichtungenID,
						principalTable: "Einrichtungen",
						principalColumn: "ID",
						onDelete: ReferentialAction.Cascade);
					// Cascade also applies from the Personen side: deleting a person removes all
					// of that person's link rows in the same statement. The Einrichtungen rows
					// themselves stay untouched.
					table.ForeignKey(
						name: "FK_PersonenZuEinrichtungen_Personen_PersonenID",
						column: x => x.PersonenID,
						principalTable: "Personen",
						principalColumn: "ID",
						onDelete: ReferentialAction.Cascade);
				});

			// TeilnehmerInfos is created last because it references both Teilnehmer and Kontakte.
			// The date columns drop any time of day, so a DateTime with 14:30 comes back at
			// midnight. LetzteÄnderungUhrzeit uses timestamp, keeping the time without a zone.
			// These columns are NOT NULL with no default and must be supplied on every insert:
			// TeilnehmerID, the two smallint counters, EinVomReha_oderTräg, the integer
			// Fahrkosten2 and every boolean. Most text columns are nullable. The seven nullable
			// integer columns ending in ID are references into Kontakte.
			migrationBuilder.CreateTable(
				name: "TeilnehmerInfos",
				columns: table => new
				{
					ID = table.Column<int>(type: "serial", nullable: false),
					TeilnehmerID = table.Column<int>(type: "integer", nullable: false),
					AmtsgerichtID = table.Column<int>(type: "integer", nullable: true),
					AnzRechnungsanschriften = table.Column<short>(type: "smallint", nullable: false),
					Anz_offene_Monate = table.Column<short>(type: "smallint", nullable: false),
					AOF_Datum = table.Column<DateTime>(type: "date", nullable: true),
					AOM_Datum = table.Column<DateTime>(type: "date", nullable: true),
					ArbeitsStatus = table.Column<string>(type: "text", nullable: true),
					AusschlussWGA_EA_WKERA_Resonanz = table.Column<string>(type: "text", nullable: true),
					AusschlussWGaEaWkErAusschl = table.Column<bool>(type: "boolean", nullable: false),
					BankverbindungBankName = table.Column<string>(type: "text", nullable: true),
					BankverbindungIBAN = table.Column<string>(type: "text", nullable: true),
					BankverbindungKontoinhaber = table.Column<string>(type: "text", nullable: true),
					BelegungFallstatus = table.Column<string>(type: "text", nullable: true),
					BelegungStatus = table.Column<string>(type: "text", nullable: true),
					BelegungZiel = table.Column<string>(type: "text", nullable: true),
					BeratungWGaLetzteÄnderung = table.Column<DateTime>(type: "date", nullable: true),
					BeratungWGa_Phase = table.Column<string>(type: "text", nullable: true),
					BeratungWGA_Status = table.Column<string>(type: "text", nullable: true),
					Betreuungsaufträgevorhanden = table.Column<bool>(type: "boolean", nullable: false),
					BetreuungZifferZuletzt = table.Column<string>(type: "text", nullable: true),
					BezugspersonID = table.Column<int>(type: "integer", nullable: true),
					DatumLFortschreibung2 = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibung3 = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibung4 = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibung5 = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibungAnkunft = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibungImWgA = table.Column<DateTime>(type: "date", nullable: true),
					DatumLFortschreibungVorgabej = table.Column<DateTime>(type: "date", nullable: true),
					Diagnosen = table.Column<string>(type: "text", nullable: true),
					DokumenteAufnahme = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteArzneimittelverordnung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteBehindertenausweis = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteBewilligungen = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteDiagnosen = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteEntlassung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteErreichtePlanziele = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteFahrtenbuchblätter = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteGeschätzteKosten = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteGeschäftsbesorgung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteGutachten = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteHeilmittel = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteHilfsmittel = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteHilfsplan = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteJagdscheinvorhanden = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteJobscrips = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteKostenvorauskrabgelehnt = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteKrabAbsichtsschreiben = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteKrabAbsichtsschreibenSchreiben = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteKrankenkassenkarte = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteMedikamentenkartei = table.Column<bool>(type: "boolean", nullable: false),
					DokumentePersonalangaben = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteSchulungsplan = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteSozialversichnachweise = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteStellungnahmen = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteSwbSachstandsberichte = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTeilhabeplan = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTestat = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTestierung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesbescheinigung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesErsatzerwerb = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesFachbescheinigung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesLeichenschau = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesPatientenverfügung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesVarios = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesVorsorgeverfügung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteTodesÜberweisung = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteVollstreckungsunterlag = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteVormundschaftsplan = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteWärmeunterstützEntlass = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteWärmeinstiegsbericht = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteZieleVerantAusfüll = table.Column<bool>(type: "boolean", nullable: false),
					DokumenteZielvereinbarungen = table.Column<bool>(type: "boolean", nullable: false),
					EinVomReha_oderTräg = table.Column<short>(type: "smallint", nullable: false),
					EinVonReha_Datum = table.Column<DateTime>(type: "date", nullable: true),
					ElKatEmailadressenCc = table.Column<string>(type: "text", nullable: true),
					ElKatEmailadressenCcUndBcc = table.Column<string>(type: "text", nullable: true),
					El_KatEmailadressenDirekt = table.Column<string>(type: "text", nullable: true),
					Entlassgrund = table.Column<bool>(type: "boolean", nullable: false),
					Entlass_Anlass = table.Column<bool>(type: "boolean", nullable: false),
					Entlass_Anlass_Matchcode = table.Column<string>(type: "text", nullable: true),
					Entlass_Datum = table.Column<DateTime>(type: "date", nullable: true),
					Entlass_Grund = table.Column<string>(type: "text", nullable: true),
					Entlass_Grund_Matchcode = table.Column<string>(type: "text", nullable: true),
					Entlass_Ziel = table.Column<string>(type: "text", nullable: true),
					Entlass_Ziel_Matchcode = table.Column<string>(type: "text", nullable: true),
					Erstes_WGA_Gespräch_angeboten = table.Column<string>(type: "text", nullable: true),
					Erstes_WGA_Gespräch_Typ = table.Column<string>(type: "text", nullable: true),
					Fahrkosten2 = table.Column<int>(type: "integer", nullable: false),
					FamilienstandStatus = table.Column<string>(type: "text", nullable: true),
					Fdb_771_Krit = table.Column<string>(type: "text", nullable: true),
					Feri3 = table.Column<bool>(type: "boolean", nullable: false),
					Feri4 = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellDatum = table.Column<DateTime>(type: "date", nullable: true),
					FertigstellDatumKlienten = table.Column<DateTime>(type: "date", nullable: true),
					FertigstellGrund = table.Column<string>(type: "text", nullable: true),
					FertigstellungsprotokollFertigstellungsprotokollda = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollFertigstellungsvorschlag = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollKeinWeitererHandlungsbedarf = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollQsBericht = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollRückführungVorbereitet = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollStellenplan = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungsprotokollStellungnahmeHausleitung = table.Column<bool>(type: "boolean", nullable: false),
					FertigstellungPlanungGrund = table.Column<string>(type: "text", nullable: true),
					GerätenehmerNameVorname2 = table.Column<string>(type: "text", nullable: true),
					GerätenehmerPersonennummer = table.Column<string>(type: "text", nullable: true),
					GesundheitszustandStatus = table.Column<string>(type: "text", nullable: true),
					Istpersönlichesbudget = table.Column<string>(type: "text", nullable: true),
					IXG_IxBetreuteID = table.Column<string>(type: "text", nullable: true),
					IXG_IxGeschäftsfall = table.Column<string>(type: "text", nullable: true),
					IXG_IxIstBetreut = table.Column<string>(type: "text", nullable: true),
					IXClientGUIDWHPD = table.Column<string>(type: "text", nullable: true),
					IXTransfer = table.Column<string>(type: "text", nullable: true),
					KatEmailadressenBcc = table.Column<string>(type: "text", nullable: true),
					KatRehatraeger = table.Column<string>(type: "text", nullable: true),
					KatSVTräger1und2 = table.Column<string>(type: "text", nullable: true),
					KdNrBeimKostenträger = table.Column<string>(type: "text", nullable: true),
					KdVxHinweisVx0210NichtRelevant = table.Column<bool>(type: "boolean", nullable: false),
					KdVxVertreterEAbBuGeld = table.Column<bool>(type: "boolean", nullable: false),
					KdVx_Anspr_erfüllt_andWeise = table.Column<bool>(type: "boolean", nullable: false),
					KdVx_Anspr_erfüllt_ohneAnspruch = table.Column<bool>(type: "boolean", nullable: false),
					KjhArt = table.Column<string>(type: "text", nullable: true),
					KjhEigenanteile1 = table.Column<string>(type: "text", nullable: true),
					KjhEigenanteile2 = table.Column<string>(type: "text", nullable: true),
					KjhEigenanteile3 = table.Column<string>(type: "text", nullable: true),
					KjhRechnungsart = table.Column<string>(type: "text", nullable: true),
					KlientennrZeichenBeiZuweisu = table.Column<string>(type: "text", nullable: true),
					Kontaktverlust = table.Column<string>(type: "text", nullable: true),
					KostenträgerWerkstattID = table.Column<int>(type: "integer", nullable: true),
					KostenträgerWohnheimID = table.Column<int>(type: "integer", nullable: true),
					KostenträgerAbweichungRechnungsstellung = table.Column<bool>(type: "boolean", nullable: false),
					KratWeiterer2 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_FzaKlienNr = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_GlüStufInt = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_HzoFlagStat = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_HzoGdbZiel = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_InVerstUi = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J400 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J410 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J411 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J412 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J413 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J720 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J800 = table.Column<string>(type: "text", nullable: true),
					Kriterien_erfüllt_J812 = table.Column<string>(type: "text", nullable: true),
					KundenfaktorBl = table.Column<string>(type: "text", nullable: true),
					KundenfaktorFl = table.Column<string>(type: "text", nullable: true),
					LAC_LACAllfZuständigUnternehmF = table.Column<string>(type: "text", nullable: true),
					LAC_LACVorgAutomBediensReisekos = table.Column<bool>(type: "boolean", nullable: false),
					LAC_UnternehmensfaktorDesLacs = table.Column<string>(type: "text", nullable: true),
					LeistungFmW_2000 = table.Column<string>(type: "text", nullable: true),
					LeistungIxgW_2004 = table.Column<string>(type: "text", nullable: true),
					LeistungZeitwertungW_1080 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_407 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_407_Vb = table.Column<string>(type: "text", nullable: true),
					LeistungJ_408 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_408_Vb = table.Column<string>(type: "text", nullable: true),
					LeistungJ_409 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_409_Vb = table.Column<string>(type: "text", nullable: true),
					LeistungJ_803 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_804 = table.Column<string>(type: "text", nullable: true),
					LeistungJ_805 = table.Column<string>(type: "text", nullable: true),
					LetzteÄnderung = table.Column<string>(type: "text", nullable: true),
					LetzteÄnderungDatum = table.Column<DateTime>(type: "date", nullable: true),
					LetzteÄnderungUhrzeit = table.Column<DateTime>(type: "timestamp", nullable: true),
					Mail_Datum = table.Column<DateTime>(type: "date", nullable: true),
					Mail_Genehmigt = table.Column<string>(type: "text", nullable: true),
					Mail_User = table.Column<string>(type: "text", nullable: true),
					MassnahmenGefühlt = table.Column<string>(type: "text", nullable: true),
					MassnahmenGenehmigt = table.Column<string>(type: "text", nullable: true),
					MassnahmenLaufend = table.Column<string>(type: "text", nullable: true),
					MassnahmenLaufend2 = table.Column<string>(type: "text", nullable: true),
					Multimatch = table.Column<string>(type: "text", nullable: true),
					NachAnkunft_Datum = table.Column<DateTime>(type: "date", nullable: true),
					Nutzungsträger = table.Column<string>(type: "text", nullable: true),
					PflegegradBeantragtModul = table.Column<string>(type: "text", nullable: true),
					PflegegradModulEingestuft = table.Column<string>(type: "text", nullable: true),
					ProzBeginnEvaluation_Datum = table.Column<DateTime>(type: "date", nullable: true),
					ProzDurchführungMaßnahme_Datum = table.Column<DateTime>(type: "date", nullable: true),
					QmaUserAngelFall = table.Column<string>(type: "text", nullable: true),
					QmaUserSachbearFall = table.Column<string>(type: "text", nullable: true),
					RechnungsanschrInAmtsvormundschaft = table.Column<string>(type: "text", nullable: true),
					RechtsbetreuungJnEu = table.Column<bool>(type: "boolean", nullable: false),
					RechtspflegeJnEu = table.Column<bool>(type: "boolean", nullable: false),
					RehatraegerWeiterer = table.Column<string>(type: "text", nullable: true),
					RetiLeistung = table.Column<string>(type: "text", nullable: true),
					RetiLeistungNeben = table.Column<string>(type: "text", nullable: true),
					RetiLeistungNebenOhne = table.Column<string>(type: "text", nullable: true),
					RetiLeistungNebenOhneZusatz = table.Column<string>(type: "text", nullable: true),
					SgbIxLeistungsgruppen = table.Column<string>(type: "text", nullable: true),
					SgXiPflegegrad1Antrag = table.Column<string>(type: "text", nullable: true),
					SgXiPflegegradPflegeheim = table.Column<string>(type: "text", nullable: true),
					SgXiEingestuftHöherZulStufe = table.Column<string>(type: "text", nullable: true),
					SgxiMitwirkungKoordination = table.Column<string>(type: "text", nullable: true),
					SgxiMitwirkungKoordinationBesch = table.Column<string>(type: "text", nullable: true),
					SgxiMitwirkungspflichtKoordination = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeheimerstuntersuchung = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeheimkostenAnerkannt = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeheimkostenBeantragt = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeberatungErforderlich = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeberatungPflegekasse = table.Column<string>(type: "text", nullable: true),
					SgxiPflegeberatungStadt = table.Column<string>(type: "text", nullable: true),
					SgxiPflegebedürftigkeit = table.Column<string>(type: "text", nullable: true),
					ServicenumMaterial = table.Column<string>(type: "text", nullable: true),
					ServicenumMaterialStatus = table.Column<string>(type: "text", nullable: true),
					SichtbarkeitAbgelehnt = table.Column<string>(type: "text", nullable: true),
					SichtbarkeitAktiv = table.Column<string>(type: "text", nullable: true),
					SichtbarkeitAktualdatenLaden = table.Column<bool>(type: "boolean", nullable: false),
					Skriterien_erfüllt_utwXml = table.Column<string>(type: "text", nullable: true),
					SorgerechtID = table.Column<int>(type: "integer", nullable: true),
					SozialamtsDokuErforderlich = table.Column<bool>(type: "boolean", nullable: false),
					SpPflegedienstName = table.Column<string>(type: "text", nullable: true),
					SpPflegedienstTelNr = table.Column<string>(type: "text", nullable: true),
					SpVorlageÄrztlSchweigepflichten = table.Column<bool>(type: "boolean", nullable: false),
					SpzfmlLfdReihenfolge = table.Column<string>(type: "text", nullable: true),
					SpzfmlOriginales = table.Column<string>(type: "text", nullable: true),
					SsvDatumAnmeldung = table.Column<DateTime>(type: "date", nullable: true),
					SsvIxArtderbearbeitungAnzeige = table.Column<string>(type: "text", nullable: true),
					SsvKm = table.Column<bool>(type: "boolean", nullable: false),
					SsvKuDiagnosedaten = table.Column<bool>(type: "boolean", nullable: false),
					SsvKuFläche = table.Column<bool>(type: "boolean", nullable: false),
					SsvW_2011_Anspruch_WohneinrAnmeld = table.Column<bool>(type: "boolean", nullable: false),
					SsvW_2011_Rechtsg_InwbeworfAnlass = table.Column<string>(type: "text", nullable: true),
					Status = table.Column<string>(type: "text", nullable: true),
					StatusAdresse = table.Column<string>(type: "text", nullable: true),
					TaetigkeitStatus = table.Column<string>(type: "text", nullable: true),
					TeilnVRehaTrägerBeendigung = table.Column<string>(type: "text", nullable: true),
					Träger_zuletzt = table.Column<string>(type: "text", nullable: true),
					Unterbringung_GerFrist = table.Column<string>(type: "text", nullable: true),
					UnterbringungEinrichtungID = table.Column<int>(type: "integer", nullable: true),
					Unterbringungszeitraum = table.Column<string>(type: "text", nullable: true),
					Unterbringungszw = table.Column<bool>(type: "boolean", nullable: false),
					UpdateCeAmtsgericht = table.Column<bool>(type: "boolean", nullable: false),
					UpdateCeBezugsperson = table.Column<bool>(type: "boolean", nullable: false),
					UpdateCeWerkstatt = table.Column<bool>(type: "boolean", nullable: false),
					UpdateCeWohnheim = table.Column<bool>(type: "boolean", nullable: false),
					VtStatus = table.Column<string>(type: "text", nullable: true),
					Vx_InvermNamensvorsatz = table.Column<string>(type: "text", nullable: true),
					Wa_dbfNrZuletzt = table.Column<string>(type: "text", nullable: true),
					Wanschbetreiben = table.Column<bool>(type: "boolean", nullable: false),
					WgA_BeendigungsDatum = table.Column<DateTime>(type: "date", nullable: true),
					WgA_BeendigungsGrund = table.Column<string>(type: "text", nullable: true),
					WgA_BeendigungsZiel = table.Column<string>(type: "text", nullable: true),
					WgA_Grund = table.Column<string>(type: "text", nullable: true),
					WgA_StatusKlient = table.Column<string>(type: "text", nullable: true),
					WgaAktRegion = table.Column<string>(type: "text", nullable: true),
					WgaWerkstattWohnen = table.Column<bool>(type: "boolean", nullable: false),
					WintermonateGanzes = table.Column<bool>(type: "boolean", nullable: false),
					WintermonateTeiles = table.Column<bool>(type: "boolean", nullable: false),
					WunschWfbmEinrichtungIdDerWer = table.Column<string>(type: "text", nullable: true),
					XmlMaßnahmen = table.Column<string>(type: "text", nullable: true),
					XmlQa = table.Column<string>(type: "text", nullable: true),
					XmlQa2 = table.Column<string>(type: "text", nullable: true),
					XmlQa3 = table.Column<string>(type: "text", nullable: true),
					XmlZahlungsbedingungen = table.Column<string>(type: "text", nullable: true),
					YdkatTeiln = table.Column<string>(type: "text", nullable: true),
					YdmemTeiln = table.Column<string>(type: "text", nullable: true),
					YdTeilnDatelEin = table.Column<DateTime>(type: "date", nullable: true),
					ZdOtaPünktlichkeit = table.Column<string>(type: "text", nullable: true),
					ZdOtaSelbstReinlichkeit = table.Column<string>(type: "text", nullable: true),
					ZdOtaSelbstversorgung = table.Column<string>(type: "text", nullable: true),
					ZdOtaSteuerung = table.Column<string>(type: "text", nullable: true),
					ZivilrechtlicherBetreuerID = table.Column<int>(type: "integer", nullable: true),
					ZwischenmedGrund = table.Column<string>(type: "text", nullable: true),
					ZwischenmedicalKrankenhausUndZ = table.Column<bool>(type: "boolean", nullable: false),
					ZwischenmedicalZwischenmedical = table.Column<bool>(type: "boolean", nullable: false),
					ZwischenUrlaub = table.Column<string>(type: "text", nullable: true)
				},
				constraints: table =>
				{
					// The key is TeilnehmerID, not the serial ID column, so each Teilnehmer has at
					// most one TeilnehmerInfos row: a second row for participant 5 is rejected as
					// a duplicate key. ID still gets a value from its sequence on insert, but it
					// is not part of the key, and no foreign key in this schema targets it.
					table.PrimaryKey("PK_TeilnehmerInfos", x => x.TeilnehmerID);
					// The seven foreign keys from here through ZivilrechtlicherBetreuerID each
					// point a nullable column at Kontakte.ID. Each is qualified with the QBASE
					// schema and has no delete action, so NoAction applies. A NULL means no link
					// and skips the check. A non-null value must match an existing Kontakte ID, or
					// the insert or update fails.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_AmtsgerichtID",
						column: x => x.AmtsgerichtID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// BezugspersonID follows the same rule. A Kontakte row named here cannot be
					// deleted while this info row still holds its ID, because NoAction blocks the
					// delete rather than setting the column to NULL.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_BezugspersonID",
						column: x => x.BezugspersonID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// KostenträgerWerkstattID and the KostenträgerWohnheimID key below may name
					// the same Kontakte row or two different ones. Nothing in the constraints
					// forces them apart, or makes either match the UnterbringungEinrichtungID
					// reference.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_KostenträgerWerkstattID",
						column: x => x.KostenträgerWerkstattID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// Same NoAction reference to Kontakte for KostenträgerWohnheimID. Removing the
					// referenced Kontakte row first requires setting this column to NULL or
					// deleting the info row.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_KostenträgerWohnheimID",
						column: x => x.KostenträgerWohnheimID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// SorgerechtID is another optional Kontakte reference with the same NoAction
					// behaviour. The constraint only checks that the ID exists in Kontakte. It
					// does not check the row's Discriminator, so any kind of Kontakte row is
					// accepted.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_SorgerechtID",
						column: x => x.SorgerechtID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// UnterbringungEinrichtungID points at Kontakte rather than directly at
					// Einrichtungen. Reaching the Einrichtungen data goes through
					// Kontakte.EInrichtungenID, which may itself be NULL.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_UnterbringungEinrichtungID",
						column: x => x.UnterbringungEinrichtungID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// ZivilrechtlicherBetreuerID is the last of the seven optional Kontakte
					// references. Like the others, it stays valid only while the Kontakte row
					// exists, and it blocks that row's deletion until cleared.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Kontakte_ZivilrechtlicherBetreuerID",
						column: x => x.ZivilrechtlicherBetreuerID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID");
					// This is the only key on TeilnehmerInfos with Cascade. Deleting a Teilnehmer
					// deletes its info row in the same statement, while the seven Kontakte
					// references above never delete anything. Because TeilnehmerID is both this
					// foreign key and the primary key, an info row cannot exist without its
					// participant.
					table.ForeignKey(
						name: "FK_TeilnehmerInfos_Teilnehmer_TeilnehmerID",
						column: x => x.TeilnehmerID,
						principalSchema: "QBASE",
						principalTable: "Teilnehmer",
						principalColumn: "ID",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
