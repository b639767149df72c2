/*
 * Reverts the initial migration by dropping every table it covers, spread over schemas such as
 * QBASE, QCASH, ZALLELIO, VELNONIX, FILTER and SELTANIA. EF Core runs Down when the database is
 * migrated back to before InitialCreate. Each DropTable call only records an operation on
 * migrationBuilder, and the provider emits one DROP TABLE per call in the order the calls were
 * made. That order is the method's rule: a table still referenced by another table's foreign key
 * cannot be dropped, so every referencing table must come before the table it references. All rows
 * go with their tables, and no schema is dropped.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // SEC.AccessRights is dropped long before SEC.Objects and SEC.User, which come further
            // down. Dropping a table also removes the foreign keys it owns, so any reference from
            // AccessRights into those tables stops blocking their later drop. Moving Objects or
            // User above this call would make the database refuse that drop if such a reference
            // exists.
            migrationBuilder.DropTable(
                name: "AccessRights",
                schema: "SEC");

            // AdressenTelefonIndex goes here, while AdressenBase waits until near the end, after
            // PersonenAdressen and FirmenAdressen. A reference from any of these tables to
            // AdressenBase is therefore gone by the time AdressenBase itself is dropped.
            migrationBuilder.DropTable(
                name: "AdressenTelefonIndex",
                schema: "QBASE");

            // Both AghAbrechnungen* tables at this point are dropped before AghAbrechnungen, which
            // follows right after SEC.Objects. AghAbrechnungenEreignisse also precedes Ereignisse,
            // which is dropped much later. For example, if AghAbrechnungenEreignisse held keys
            // into both AghAbrechnungen and Ereignisse, this one early drop clears both
            // references.
            migrationBuilder.DropTable(
                name: "AghAbrechnungenEreignisse",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "AghAbrechnungenTn",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "AghBerichte",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Aktivierung",
                schema: "QBASE");

            // AnwesenheitAUB and, a few calls later, AnwesenheitTnTexte are dropped ahead of
            // AnwesenheitTn, which appears only after SEC.Objects. A new table tied to
            // AnwesenheitTn belongs in this early run.
            migrationBuilder.DropTable(
                name: "AnwesenheitAUB",
                schema: "ZALLELIO");

            // The three Anwesenheitsschluessel* tables go first, Anwesenheitsschluessel follows
            // near the end, and AnwesenheitsschluesselSummen comes after it. With this order, any
            // foreign key between the last two can only run from Anwesenheitsschluessel to
            // AnwesenheitsschluesselSummen; a key in the opposite direction would block the drop
            // of Anwesenheitsschluessel.
            migrationBuilder.DropTable(
                name: "AnwesenheitsschluesselMandanten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AnwesenheitsschluesselMassnahmen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AnwesenheitsschluesselVorlagen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AnwesenheitTnTexte",
                schema: "ZALLELIO");

            // ArbeitszeitenTage is removed before Arbeitszeiten, which is dropped shortly after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "ArbeitszeitenTage",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AsaAbrechnungenTn",
                schema: "EMAW");

            // AspNetUserClaims, AspNetUserLogins and AspNetUserRoles are dropped before
            // AspNetRoles and, much later, AspNetUsers. In the standard ASP.NET Core Identity
            // model, these three tables hold foreign keys to AspNetUsers, and AspNetUserRoles also
            // holds one to AspNetRoles. Their schema here is VELNONIX, and it must stay as written
            // for the statements to find them.
            migrationBuilder.DropTable(
                name: "AspNetUserClaims",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "AspNetUserLogins",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "AspNetUserRoles",
                schema: "VELNONIX");

            // Aufgaben also ends several table names in other schemas, such as QRENT and ZALLELIO.
            // Each DropTable addresses one table by its pair of name and schema, so this call
            // touches only QBASE.Aufgaben.
            migrationBuilder.DropTable(
                name: "Aufgaben",
                schema: "QBASE");

            // The name mixes the spelling ae with the letter ü. The drop must name the table
            // exactly as stored, so normalizing it to Durchfuehrungsorte would target a table that
            // does not exist, and the DROP TABLE would fail.
            migrationBuilder.DropTable(
                name: "AuftraegeDurchführungsorte",
                schema: "QBASE");

            // These EMAW Auftraege tables live in a different schema from the QBASE Auftraege
            // tables around them. The schema argument decides which table is meant, and a wrong
            // schema makes the statement fail rather than drop a similarly named table.
            migrationBuilder.DropTable(
                name: "AuftraegeEmawAwAutomatikLog",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "AuftraegeEmawDaten",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "AuftraegeEmawNummern",
                schema: "EMAW");

            // AuftraegeInGeDatenUnterrichtszeiten goes now, and AuftraegeInGeDaten follows only
            // after SEC.Objects.
            migrationBuilder.DropTable(
                name: "AuftraegeInGeDatenUnterrichtszeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AuftraegeKonfig",
                schema: "QBASE");

            // AuftraegeKosten is dropped here, yet AuftraegeKostenfaktoren, despite its longer
            // name, waits until after SEC.Objects. Name length alone does not set the order in
            // this method, so a similar-looking name is no guide when placing a new drop.
            migrationBuilder.DropTable(
                name: "AuftraegeKosten",
                schema: "QCASH");

            // AuftraegeLehrmittel precedes Lehrmittel, which is dropped after SEC.Objects.
            migrationBuilder.DropTable(
                name: "AuftraegeLehrmittel",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AuftraegePlatzkapazitaeten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AuftraegeTypenStandardstufen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AuftraegeUnterbrechungen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AuftraegeZustaendigkeiten",
                schema: "QBASE");

            // This name is spelled with ä and lives in ZALLELIO, unlike the Auftraege tables of
            // QBASE. Name and schema together identify the table, so both must be kept exactly as
            // written.
            migrationBuilder.DropTable(
                name: "AufträgeKompetenzen",
                schema: "ZALLELIO");

            // AuftragschecklistenTN comes before Auftragschecklisten. Keep the uppercase TN as
            // written: whether a differently cased name would still find the table depends on the
            // database collation.
            migrationBuilder.DropTable(
                name: "AuftragschecklistenTN",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AusschreibungenVergabearten",
                schema: "QBASE");

            // Bankleitzahlen sits in the Common schema, not QCASH where the other bank tables are.
            // Its position here puts it ahead of every table dropped after SEC.Objects.
            migrationBuilder.DropTable(
                name: "Bankleitzahlen",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "Banktransaktionen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Bausteinfilter",
                schema: "FILTER");

            // Berichte in ZALLELIO is a separate table from Berichtshefte in QNOTE. Only the
            // schema argument keeps their drops apart.
            migrationBuilder.DropTable(
                name: "Berichte",
                schema: "ZALLELIO");

            // BerichtshefteEinträgeTexte, BerichtshefteEinträge and Berichtshefte are dropped in
            // that order, three levels spread across the method, all in QNOTE. Any key from the
            // texts to the entries, or from the entries to Berichtshefte, is removed before its
            // target is dropped.
            migrationBuilder.DropTable(
                name: "BerichtshefteEinträgeTexte",
                schema: "QNOTE");

            migrationBuilder.DropTable(
                name: "Berichtsprofile",
                schema: "ZALLELIO");

            // The three Berufsdaten* tables here come before BerufsdatenAusbildungen, and
            // Berufsdaten itself is dropped after that, near the end.
            migrationBuilder.DropTable(
                name: "BerufsdatenPraktika",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "BerufsdatenQualifikationen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "BerufsdatenWerdegang",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Berufsfelder",
                schema: "ZALLELIO");

            // BetriebeAusbildungsberufe and BetriebeTätigkeiten are dropped before Betriebe, which
            // comes shortly after SEC.Objects.
            migrationBuilder.DropTable(
                name: "BetriebeAusbildungsberufe",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "BetriebeTätigkeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Beurteilungen",
                schema: "ZALLELIO");

            // The booking tables come down in stages. Buchungen, the BuchungExport* detail tables
            // and the Buchungslisten* detail tables go first. Buchungsstapel, BuchungExportStapel
            // and Buchungslisten follow after SEC.Objects.
            migrationBuilder.DropTable(
                name: "Buchungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungExportBuchungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungExportPersonenkonten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungExportSachkonten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungslistenBuchungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungslistenFestschreibungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungslistenKostenarten",
                schema: "QCASH");

            // CertificatesHistory precedes Certificates in EMAW, which is dropped later, after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "CertificatesHistory",
                schema: "EMAW");

            // Config (Common), Configuration (CUSTOM) and RibbonConfiguration (CUSTOM) are
            // separate tables. Each one is dropped on its own with its own schema.
            migrationBuilder.DropTable(
                name: "Config",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "Configuration",
                schema: "CUSTOM");

            migrationBuilder.DropTable(
                name: "ControllingStatus",
                schema: "Common");

            // CountryStates is dropped before Countries in VELNONIX. In the same way,
            // Bundeslaender precedes Laender in Common near the end.
            migrationBuilder.DropTable(
                name: "CountryStates",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "DeBeVUsers",
                schema: "BAMF");

            // The LIB document tables go in stages: DokumenteMeta here, DokumenteDaten after
            // SEC.Objects, and then Dokumente. DokumentPfade and Dokumententypen come next, with
            // Dokumentkategorien after them.
            migrationBuilder.DropTable(
                name: "DokumenteMeta",
                schema: "LIB");

            migrationBuilder.DropTable(
                name: "EintraegeAusbildungsdoku",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EintraegeNotizen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EintraegeSozpaedBetreuung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EintraegeVerlaufsErfolgskontrolle",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EinträgeGesprächsnotizenPartner",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EinträgeThemen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EntryBaseCategoryLinks",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EntryLinks",
                schema: "ZALLELIO");

            // EreignisseAnlagen is removed before Ereignisse, which also outlasts
            // AghAbrechnungenEreignisse.
            migrationBuilder.DropTable(
                name: "EreignisseAnlagen",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Errorcodes",
                schema: "BAMF");

            migrationBuilder.DropTable(
                name: "Export",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "ExternalProviders",
                schema: "SEC");

            // Fachverbände is one of the QCLUB tables; the rest of that schema is dropped further
            // down.
            migrationBuilder.DropTable(
                name: "Fachverbände",
                schema: "QCLUB");

            // FahrkostenlistenTnFehlzeiten and FahrkostenlistenTnPositionen precede
            // FahrkostenlistenTn, and Fahrkostenlisten is dropped after that.
            migrationBuilder.DropTable(
                name: "FahrkostenlistenTnFehlzeiten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "FahrkostenlistenTnPositionen",
                schema: "QCASH");

            // FeiertageBundesländer is spelled with ä, while the Common table Bundeslaender uses
            // ae. Each drop must keep its own spelling. Feiertage itself follows after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "FeiertageBundesländer",
                schema: "QBASE");

            // FeinzieleAufgaben goes before Feinziele.
            migrationBuilder.DropTable(
                name: "FeinzieleAufgaben",
                schema: "ZALLELIO");

            // The Filterfelder* tables from here through FilterfelderVorgängeArbeitsschritte come
            // first. FilterfelderRessourcenarten, then Filterfelder, and finally
            // FilterCategoriesBase follow later in FILTER, so each level is gone before the one it
            // may reference.
            migrationBuilder.DropTable(
                name: "FilterfelderAdressen",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderAufträge",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderEintraege",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderGruppen",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderKontakte",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderMitgliedschaften",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderRessourcenEinträge",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderTn",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderUnterrichte",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderVerträge",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderVorgänge",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "FilterfelderVorgängeArbeitsschritte",
                schema: "FILTER");

            // GästeReg keeps its ä in the VELNONIX schema.
            migrationBuilder.DropTable(
                name: "GästeReg",
                schema: "VELNONIX");

            // The transfer-list tables drop in four steps: Spalteneinstellungen and Werte here,
            // then GeldtransferlistenBuchungen and GeldtransferlistenFelder, then
            // Geldtransferlisten, and finally GeldtransferlistenProfile.
            migrationBuilder.DropTable(
                name: "GeldtransferlistenSpalteneinstellungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "GeldtransferlistenWerte",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Geräte",
                schema: "QBASE");

            // Although its name reads like a query result, GetLeistungenByGroupIdResult is dropped
            // with DropTable like every other table here, and it is the only one in the dbo
            // schema.
            migrationBuilder.DropTable(
                name: "GetLeistungenByGroupIdResult",
                schema: "dbo");

            // HaushaltPositionen precedes Haushalt in QCLUB.
            migrationBuilder.DropTable(
                name: "HaushaltPositionen",
                schema: "QCLUB");

            // InstitutionenAnsprechpartner comes before Institutionen, and Institutionsarten after
            // that, near the end.
            migrationBuilder.DropTable(
                name: "InstitutionenAnsprechpartner",
                schema: "QBASE");

            // JobnetzwerkLog precedes Jobnetzwerk in JNW.
            migrationBuilder.DropTable(
                name: "JobnetzwerkLog",
                schema: "JNW");

            // KbDokumenteArtikel, KbDokumenteHistorie and KbDokumenteVorgänge are dropped before
            // KbDokumente.
            migrationBuilder.DropTable(
                name: "KbDokumenteArtikel",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "KbDokumenteHistorie",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "KbDokumenteVorgänge",
                schema: "VALDELOR");

            // KontaktefilterReg in FILTER is dropped well before Kontaktefilter.
            migrationBuilder.DropTable(
                name: "KontaktefilterReg",
                schema: "FILTER");

            // KontakteGesprächsnotizen goes first, KontakteAnsprechpartner follows in the final
            // block, and Kontakte comes after that.
            migrationBuilder.DropTable(
                name: "KontakteGesprächsnotizen",
                schema: "QBASE");

            // KontenBWAEintraege is removed before Konten and KontenBWA, both dropped after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "KontenBWAEintraege",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Kostenpauschalen",
                schema: "QRENT");

            migrationBuilder.DropTable(
                name: "Kostenstellen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Krankenkassen",
                schema: "QBASE");

            // The Lehrpläne and Unterrichte tables interleave late in the method. LehrpläneInhalte
            // comes before Unterrichte, and Lehrpläne only after it, then UnterrichteKategorien.
            // Any link from Unterrichte into Lehrpläne is therefore gone before Lehrpläne is
            // dropped.
            migrationBuilder.DropTable(
                name: "LehrpläneAusbildungsbausteine",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "LehrpläneQualifizierungsbausteine",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Leistungen",
                schema: "ZALLELIO");

            // LockEntry, Log and LogChanges in Common go here, while LogAp is dropped after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "LockEntry",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "Log",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "LogChanges",
                schema: "Common");

            // MandantAccess in SEC and MandantenBgRegistration in QBASE are dropped long before
            // Mandanten, which is the next-to-last table. The ordering rule holds across schemas,
            // not only within one.
            migrationBuilder.DropTable(
                name: "MandantAccess",
                schema: "SEC");

            migrationBuilder.DropTable(
                name: "MandantenBgRegistration",
                schema: "QBASE");

            // Massnahmeergebnisse uses ss, and the next table,
            // MaßnahmeergebnisseWeitereEntwicklung, uses ß. Both spellings must stay as they are
            // for the drops to find their tables.
            migrationBuilder.DropTable(
                name: "Massnahmeergebnisse",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MaßnahmeergebnisseWeitereEntwicklung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Massnahmeplanung",
                schema: "ZALLELIO");

            // MassnahmeplanungTnSchritte precedes MassnahmeplanungTn, which comes after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "MassnahmeplanungTnSchritte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Massnahmeziele",
                schema: "ZALLELIO");

            // The seven MedDat* detail tables are dropped here, and MedDat follows after
            // SEC.Objects.
            migrationBuilder.DropTable(
                name: "MedDatDiagnosen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatImpfungen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatMedikation",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatPBetreuung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatTBetreuung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatUntersuchungen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDatZuständigkeiten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Meilensteine",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Messages",
                schema: "VELNONIX");

            // Mieter and the three Mietobjekte* tables precede Mietobjekte in QRENT.
            migrationBuilder.DropTable(
                name: "Mieter",
                schema: "QRENT");

            migrationBuilder.DropTable(
                name: "MietobjekteAufgaben",
                schema: "QRENT");

            migrationBuilder.DropTable(
                name: "MietobjekteAufwendungen",
                schema: "QRENT");

            migrationBuilder.DropTable(
                name: "MietobjekteSperrzeiten",
                schema: "QRENT");

            // The membership tables go in stages: Mitgliedsbeiträge and MitgliedschaftenHistorie
            // here, then Beiträge and Mitgliedschaften, then MitgliederFunktionen, and finally
            // Funktionen and Mitglieder.
            migrationBuilder.DropTable(
                name: "Mitgliedsbeiträge",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "MitgliedschaftenHistorie",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "ObjectStateChanges",
                schema: "VELNONIX");

            // PersonenAdressen, PersonenFirmenadressenReg and PersonenInfosKinder go first,
            // PersonenInfos follows, and PersonenBase is dropped near the end, before
            // AdressenBase.
            migrationBuilder.DropTable(
                name: "PersonenAdressen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "PersonenFirmenadressenReg",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "PersonenInfosKinder",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Postleitzahlen",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "ProducerObjectclassesReg",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "Produktbilder",
                schema: "QBASE");

            // The profiling tables span four stages. First come the results, values and form
            // indicators here. Next are ProfilingTnFormulare and the VorlagenPunkte and
            // VorlagenIndikatoren tables, then ProfilingTn, VorlagenFormulare and
            // VorlagenKompetenzen, and last ProfilingVorlagen.
            migrationBuilder.DropTable(
                name: "ProfilingTnErgebnisse1",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingTnErgebnisse2",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingTnWerte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagenFormulareIndikatoren",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Pruefungsergebnisse",
                schema: "ZALLELIO");

            // Several SELTANIA Priletra* tables go here, ahead of PriletraAktivierungsnummern and
            // PriletraVerträgeDatenbanken, which come later.
            migrationBuilder.DropTable(
                name: "PriletraAktivierungsnummernDbReg",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "PriletraInstallations",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "PriletraRechnungenTn",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "PriletraSupportReports",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "PriletraTnStatistik",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "PriletraVerträgeBedingungen",
                schema: "SELTANIA");

            // RechnungenZahlungen and Rechnungskonfig precede Rechnungspositionen, then
            // Rechnungen, and finally RechnungsvorlageGruppen and RechnungenZahlungsbedingungen in
            // the closing block.
            migrationBuilder.DropTable(
                name: "RechnungenZahlungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Rechnungskonfig",
                schema: "QCASH");

            // Referenznummern is removed before Referenznummerarten.
            migrationBuilder.DropTable(
                name: "Referenznummern",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RegisteredCodes",
                schema: "VELNONIX");

            // Reisende and Reiseziele precede Reisen.
            migrationBuilder.DropTable(
                name: "Reisende",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Reiseziele",
                schema: "QBASE");

            // The English-named Resources* tables and the German-named Ressourcen* tables are
            // distinct. Resources is dropped after SEC.Objects, while Ressourcen and
            // Ressourcenarten come later still.
            migrationBuilder.DropTable(
                name: "ResourcesActivities",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "ResourcesCalendar",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RessourcenVerfügbarkeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RessourcenZuweisung",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RibbonConfiguration",
                schema: "CUSTOM");

            migrationBuilder.DropTable(
                name: "Saisonzeiten",
                schema: "QRENT");

            // SchedulerAppointmentParticipants and SchedulerResources go here, and
            // SchedulerAppointments follows after SEC.Objects.
            migrationBuilder.DropTable(
                name: "SchedulerAppointmentParticipants",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "SchedulerResources",
                schema: "QBASE");

            // The three Schuldaten* detail tables are dropped first, then SchuldatenBase, and
            // Schuldaten right after it.
            migrationBuilder.DropTable(
                name: "SchuldatenAkademisch",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "SchuldatenAllgemein",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "SchuldatenBeruflich",
                schema: "ZALLELIO");

            // SendeaufträgePositionen precedes Sendeaufträge in VALDELOR.
            migrationBuilder.DropTable(
                name: "SendeaufträgePositionen",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "ServerLog",
                schema: "VELNONIX");

            // ShopCartContent and ShopOrderPositions go first, Products and ShopCarts follow, and
            // Productcategories and ShopOrders are dropped last of the shop tables.
            migrationBuilder.DropTable(
                name: "ShopCartContent",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "ShopOrderPositions",
                schema: "VELNONIX");

            // SozialanalyseTnProfileAntworten comes first, then SozialanalyseTnProfile and
            // SozialanalyseprofileIndikatoren, then SozialanalyseprofileBereiche, and finally
            // Sozialanalyseprofile.
            migrationBuilder.DropTable(
                name: "SozialanalyseTnProfileAntworten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Sprachen",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "Sprachkenntnisse",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Staatsangehörigkeiten",
                schema: "QBASE");

            // The three Standardkontenrahmen* detail tables precede StandardkontenrahmenBWA, and
            // Standardkontenrahmen itself comes later.
            migrationBuilder.DropTable(
                name: "StandardkontenrahmenBWAEintraege",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "StandardkontenrahmenFunktionen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "StandardkontenrahmenKonten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Straßen",
                schema: "GEO");

            migrationBuilder.DropTable(
                name: "SummenSaldenKonfig",
                schema: "QCASH");

            // TeamZuordnung goes before Teams.
            migrationBuilder.DropTable(
                name: "TeamZuordnung",
                schema: "QBASE");

            // Every Teilnehmer* and Teilnehmerprofil* detail table from here on is dropped before
            // Teilnehmer and Teilnehmerprofil, which sit side by side after SEC.Objects.
            migrationBuilder.DropTable(
                name: "TeilnehmerEmawDaten",
                schema: "EMAW");

            // TeilnehmerfilterReg, TeilnehmerFilterzuordnung and TeilnehmerfilterZuständigkeiten
            // mix their casing and are dropped long before Teilnehmerfilter. Each name must be
            // kept exactly as written.
            migrationBuilder.DropTable(
                name: "TeilnehmerfilterReg",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "TeilnehmerFilterzuordnung",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "TeilnehmerfilterZuständigkeiten",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "TeilnehmerFotos",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "TeilnehmerInfos",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "TeilnehmerMaßnahmedaten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "TeilnehmerprofilBerufsorte",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "TeilnehmerprofilBerufswuensche",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "TeilnehmerprofilEigenschaften",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "TeilnehmerprofilKenntnisse",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "TeilnehmerZustaendigkeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Telefonjournal",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "Termine",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Testergebnisse",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "TextbausteinfilterReg",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "TnListenProfile",
                schema: "QBASE");

            // TransaktionenMeldungen precedes Transaktionen in BAMF.
            migrationBuilder.DropTable(
                name: "TransaktionenMeldungen",
                schema: "BAMF");

            migrationBuilder.DropTable(
                name: "UnterrichteFehlzeiten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "UnterrichteKlassenbuchAnwesenheiten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Unterrichtsdurchfuehrung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Unterrichtsplanung",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Urlaub",
                schema: "QBASE");

            // UserCodesStateChanges goes before UserCodes, which is dropped late in VELNONIX.
            migrationBuilder.DropTable(
                name: "UserCodesStateChanges",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "UserMessageReg",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "VereinsdatenSportarten",
                schema: "QCLUB");

            // The four Verträge* detail tables precede Verträge, and Vertragsarten follows it in
            // the closing block.
            migrationBuilder.DropTable(
                name: "VerträgeBedingungen",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VerträgePersonen",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VerträgeStandorte",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VerträgeZuständigkeiten",
                schema: "VALDELOR");

            // VitaCheckTnAktionen and VitaCheckVorlagenAktionen go first. The Kategorien and
            // Status tables follow, then VitaCheckTn, and last VitaCheckVorlagen.
            migrationBuilder.DropTable(
                name: "VitaCheckTnAktionen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenAktionen",
                schema: "ZALLELIO");

            // VorgängeOutlookConversations and VorgängeWiedervorlage come first. Next are
            // VorgängeArbeitsschritte, then VorgängeArbeitsschritteStatus and Vorgänge, and
            // finally the three lookup tables for Kontaktarten, Status and StatuswechselGründe.
            migrationBuilder.DropTable(
                name: "VorgängeOutlookConversations",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VorgängeWiedervorlage",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VorgangsfilterReg",
                schema: "FILTER");

            // ZeiterfassungskontoBuchungen precedes Zeiterfassungsarten and Zeiterfassungskonten.
            migrationBuilder.DropTable(
                name: "ZeiterfassungskontoBuchungen",
                schema: "QBASE");

            // ZeugnisseEintraege and ZeugnisseVorlagenEintraege go before Zeugnisse,
            // ZeugnisseFaecher and ZeugnisseVorlagen.
            migrationBuilder.DropTable(
                name: "ZeugnisseEintraege",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ZeugnisseVorlagenEintraege",
                schema: "ZALLELIO");

            // The three Zielvereinbarungen* detail tables precede Zielvereinbarungen.
            migrationBuilder.DropTable(
                name: "ZielvereinbarungenAufgaben",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ZielvereinbarungenFoerderbedarf",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ZielvereinbarungenInhalte",
                schema: "ZALLELIO");

            // Every table dropped above is already gone when this drop and all below it run. A
            // table above may reference any table from here on without blocking, but a reference
            // in the other direction would make one of the drops above fail.
            migrationBuilder.DropTable(
                name: "Objects",
                schema: "SEC");

            migrationBuilder.DropTable(
                name: "AghAbrechnungen",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Formulare",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AnwesenheitTn",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Arbeitszeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AsaAbrechnungen",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "AspNetRoles",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "AuftraegeInGeDaten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Konten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Lehrmittel",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Auftragschecklisten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "BausteineTnAbschnitte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "BerichtshefteEinträge",
                schema: "QNOTE");

            migrationBuilder.DropTable(
                name: "Betriebe",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Buchungsstapel",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BuchungExportStapel",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "AuftraegeKostenfaktoren",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Buchungslisten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Certificates",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Countries",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "DokumenteDaten",
                schema: "LIB");

            migrationBuilder.DropTable(
                name: "EintraegeGespraechsnotizen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "EntryCategories",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "FahrkostenlistenTn",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Feiertage",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Feinziele",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "FilterfelderRessourcenarten",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "VorgängeArbeitsschritte",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "GeldtransferlistenBuchungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "GeldtransferlistenFelder",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Haushalt",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "Jobnetzwerk",
                schema: "JNW");

            migrationBuilder.DropTable(
                name: "KbDokumente",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "KontenBWA",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "LogAp",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "TeilnahmeverlaufsStufen",
                schema: "QBASE");

            // Beendigungsgruende and Verbleibsgruende in EMAW go here, after the EMAW tables
            // dropped earlier.
            migrationBuilder.DropTable(
                name: "Beendigungsgruende",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Verbleibsgruende",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "MassnahmeplanungTn",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MedDat",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Beiträge",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "Mitgliedschaften",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "LostFoundObjects",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "PersonenInfos",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "ProfilingTnFormulare",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagenPunkte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagenIndikatoren",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "PriletraAktivierungsnummern",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "Rechnungspositionen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "BankverbindungenUmsätze",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Akquise",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Referenznummerarten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Reisen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Resources",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Mietobjekte",
                schema: "QRENT");

            migrationBuilder.DropTable(
                name: "SchedulerAppointments",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "SchuldatenBase",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Schuldaten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Sendeaufträge",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "Products",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "ShopCarts",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "SozialanalyseTnProfile",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "SozialanalyseprofileIndikatoren",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "StandardkontenrahmenBWA",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Teams",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Verfahrenszweige",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Teilnehmer",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Teilnehmerprofil",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Textbausteine",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Textbausteinfilter",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "Transaktionen",
                schema: "BAMF");

            migrationBuilder.DropTable(
                name: "UnterrichteKlassenbuch",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "UnterrichteTnReg",
                schema: "ZALLELIO");

            // SEC.User comes after both AccessRights and MandantAccess, so those SEC tables are
            // gone before it.
            migrationBuilder.DropTable(
                name: "User",
                schema: "SEC");

            migrationBuilder.DropTable(
                name: "Sportarten",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "ZustaendigkeitenBase",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "VitaCheckTnKategorien",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenKategorien",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenStatus",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Vorgangsfilter",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "Zeiterfassungsarten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Zeiterfassungskonten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Zeugnisse",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ZeugnisseFaecher",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ZeugnisseVorlagen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Zielvereinbarungen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Ereignisse",
                schema: "EMAW");

            migrationBuilder.DropTable(
                name: "Formularvorlagen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "BausteineTn",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Berichtshefte",
                schema: "QNOTE");

            migrationBuilder.DropTable(
                name: "Branchen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Kostenarten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "EintraegeBase",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Fahrkostenlisten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Filterfelder",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "VorgängeArbeitsschritteStatus",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "Vorgänge",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "Geldtransferlisten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Praktika",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "MitgliederFunktionen",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "Wirtschaftsjahre",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Vereinsdaten",
                schema: "QCLUB");

            // Beziehungen precedes Beziehungsarten, which is dropped in the final stretch.
            migrationBuilder.DropTable(
                name: "Beziehungen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "ObjectClasses",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "Producers",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "UnregisteredUsers",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "UserCodes",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "ProfilingTn",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagenFormulare",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagenKompetenzen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Bankverbindungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Ressourcen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Productcategories",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "ShopOrders",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "SozialanalyseprofileBereiche",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AuftraegeStufen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "UnterrichteInhalte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AuftraegeKursNetVeranstaltungen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Institutionen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Teilnehmerfilter",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "Zustaendigkeiten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "VitaCheckTn",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Anwesenheitsschluessel",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Dokumente",
                schema: "LIB");

            migrationBuilder.DropTable(
                name: "BerufsdatenAusbildungen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "PriletraVerträgeDatenbanken",
                schema: "SELTANIA");

            migrationBuilder.DropTable(
                name: "VorgängeKontaktarten",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VorgängeStatus",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "VorgängeStatuswechselGründe",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "GeldtransferlistenProfile",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Funktionen",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "Mitglieder",
                schema: "QCLUB");

            migrationBuilder.DropTable(
                name: "Standardkontenrahmen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Beziehungsarten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Fälle",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "AspNetUsers",
                schema: "VELNONIX");

            migrationBuilder.DropTable(
                name: "ProfilingVorlagen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Ressourcenarten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Sozialanalyseprofile",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "LehrpläneInhalte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Unterrichte",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AuftraegeKursNet",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Institutionsarten",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Kontaktefilter",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "EntryBase",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "AnwesenheitsschluesselSummen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "DokumentPfade",
                schema: "LIB");

            migrationBuilder.DropTable(
                name: "Dokumententypen",
                schema: "LIB");

            migrationBuilder.DropTable(
                name: "Berufsdaten",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Schulabschluesse",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Teilnahmeverlauf",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Kompetenzen",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "Lehrpläne",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "UnterrichteKategorien",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "FilterCategoriesBase",
                schema: "FILTER");

            migrationBuilder.DropTable(
                name: "Dokumentkategorien",
                schema: "LIB");

            // From here the drops reach the QBASE and QCASH tables that the rest of the schema may
            // have referenced, ending with Mandanten and FirmenBase. A new table that references
            // any of them must be dropped above this point.
            migrationBuilder.DropTable(
                name: "AuftraegeDebitoren",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "MandantenMitarbeiter",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Auftraege",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "KontakteAnsprechpartner",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Angebote",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Rechnungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Kontakte",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Ausschreibungen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "ZuschlagNichtErhaltenGruende",
                schema: "QBASE");

            // FirmenAdressen and FirmenAbteilungen are both dropped before FirmenBase, the final
            // call.
            migrationBuilder.DropTable(
                name: "FirmenAdressen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "PersonenBase",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RechnungsvorlageGruppen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Verträge",
                schema: "VALDELOR");

            migrationBuilder.DropTable(
                name: "AdressenBase",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "FirmenAbteilungen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Positionen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Produkte",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "RechnungenZahlungsbedingungen",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Vertragsarten",
                schema: "VALDELOR");

            // Bundeslaender is dropped before Laender in Common.
            migrationBuilder.DropTable(
                name: "Bundeslaender",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "Produktgruppen",
                schema: "QBASE");

            migrationBuilder.DropTable(
                name: "Steuerarten",
                schema: "QCASH");

            migrationBuilder.DropTable(
                name: "Laender",
                schema: "Common");

            migrationBuilder.DropTable(
                name: "AuftraegeTypen",
                schema: "QBASE");

            // Mandanten is the next-to-last drop, after every Mandant* table in SEC and QBASE.
            migrationBuilder.DropTable(
                name: "Mandanten",
                schema: "QBASE");

            // FirmenBase is last. By the time it is dropped, every other table in this list is
            // gone, so no reference from them can block it.
            migrationBuilder.DropTable(
                name: "FirmenBase",
                schema: "QBASE");
        }
    }
}
