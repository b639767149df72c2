/*
 * Builds the Entity Framework Core model for the Priletra.life.data types. It sets a default
 * schema, then hands one EntityTypeBuilder<T> for each listed CLR type to a Map method of this
 * partial class. BuildModel is the single entry point. It first makes dbo the model's default
 * schema, then walks a fixed list in which each line calls modelBuilder.Entity<T>() and passes the
 * returned builder on; that call adds T to the model if it is not already there. The ModelBuilder
 * is the only state the steps share, and the settings of each Map call accumulate in it until EF
 * Core finalizes the model. Almost all types come from the EntityClasses namespace; the two from
 * TypedViewClasses are qualified by that name, and one of them is made keyless before its Map
 * method sees it.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data;

public partial class QlModelBuilder
{
    /// <summary>
    /// The method is public and virtual, so a derived class can override it; an override that skips
    /// base.BuildModel leaves out the schema setting and every registration below. Calling it twice
    /// on the same ModelBuilder adds no type twice, because Entity&lt;T&gt;() returns the builder
    /// of a type that is already in the model. Each Map method's settings are then applied a second
    /// time to that same type.
    /// </summary>
    public virtual void BuildModel(ModelBuilder modelBuilder)
    {
        // Any table or view whose mapping names no schema resolves into dbo. For example, a Map
        // method that maps its type to a table called Log without a schema ends up addressing
        // dbo.Log, while a mapping that names another schema keeps it. The setting is a model-wide
        // annotation read when table names are resolved, so it applies to every type without a
        // schema of its own, whichever line adds that type.
        modelBuilder.HasDefaultSchema("dbo");

        // From here on each line has the same shape: Entity<T>() returns the EntityTypeBuilder<T>
        // for T, the Map method configures T through it, and the Map call's result is not used.
        // Traced for this line, T is DeBeVUsers, so the builder MapDeBeVUsers gets shapes only
        // that type, though the method can still reach related types through relationship calls.
        // Entity<T>() requires T to be a class, so a struct as the generic argument on any of
        // these lines would not compile.
        MapDeBeVUsers(modelBuilder.Entity<DeBeVUsers>());
        MapErrorcodes(modelBuilder.Entity<Errorcodes>());
        MapTransaktionen(modelBuilder.Entity<Transaktionen>());
        MapTransaktionenMeldungen(modelBuilder.Entity<TransaktionenMeldungen>());
        // A type is part of the model because a line like this adds it, or because a DbSet
        // property or a navigation from another mapped type brings it in by convention. Deleting a
        // line therefore need not drop the type. If a navigation still points to it, EF Core keeps
        // the type but builds it from conventions alone, without whatever its Map method set, such
        // as keys, column names or the table name.
        MapBankleitzahlen(modelBuilder.Entity<Bankleitzahlen>());
        MapBundeslaender(modelBuilder.Entity<Bundeslaender>());
        MapConfig(modelBuilder.Entity<Config>());
        MapControllingStatus(modelBuilder.Entity<ControllingStatus>());
        MapLaender(modelBuilder.Entity<Laender>());
        // The calls run strictly in sequence with no error handling. If any Map method throws, the
        // exception leaves BuildModel at once, the remaining lines never run and the ModelBuilder
        // stays partly configured. A failing Map method therefore also hides the configuration of
        // every type listed after it.
        MapLockEntry(modelBuilder.Entity<LockEntry>());
        MapLog(modelBuilder.Entity<Log>());
        MapLogChanges(modelBuilder.Entity<LogChanges>());
        MapPostleitzahlen(modelBuilder.Entity<Postleitzahlen>());
        MapSessions(modelBuilder.Entity<Sessions>());
        MapSprachen(modelBuilder.Entity<Sprachen>());
        MapPageConfiguration(modelBuilder.Entity<PageConfiguration>());
        MapRibbonConfiguration(modelBuilder.Entity<RibbonConfiguration>());
        // Grouping related names into runs like this one has no effect for EF Core, because
        // configuration accumulates per type and line order normally does not change the result.
        // The exception is two Map methods setting the same aspect, for example one relationship
        // configured from both ends. There, explicit fluent settings made later generally replace
        // earlier ones of the same kind, so moving a line can change which of two conflicting
        // settings survives.
        MapAghAbrechnungen(modelBuilder.Entity<AghAbrechnungen>());
        MapAghAbrechnungenEreignisse(modelBuilder.Entity<AghAbrechnungenEreignisse>());
        MapAghAbrechnungenTn(modelBuilder.Entity<AghAbrechnungenTn>());
        MapAghBerichte(modelBuilder.Entity<AghBerichte>());
        MapAsaAbrechnungen(modelBuilder.Entity<AsaAbrechnungen>());
        MapAsaAbrechnungenTn(modelBuilder.Entity<AsaAbrechnungenTn>());
        MapAuftraegeEmawAwAutomatikLog(modelBuilder.Entity<AuftraegeEmawAwAutomatikLog>());
        MapAuftraegeEmawDaten(modelBuilder.Entity<AuftraegeEmawDaten>());
        MapAuftraegeEmawNummern(modelBuilder.Entity<AuftraegeEmawNummern>());
        MapBeendigungsgruende(modelBuilder.Entity<Beendigungsgruende>());
        MapCertificates(modelBuilder.Entity<Certificates>());
        MapCertificatesHistory(modelBuilder.Entity<CertificatesHistory>());
        MapEreignisse(modelBuilder.Entity<Ereignisse>());
        MapEreignisseAnlagen(modelBuilder.Entity<EreignisseAnlagen>());
        MapTeilnehmerEmawDaten(modelBuilder.Entity<TeilnehmerEmawDaten>());
        MapTeilnehmerprofil(modelBuilder.Entity<Teilnehmerprofil>());
        MapTeilnehmerprofilBerufsorte(modelBuilder.Entity<TeilnehmerprofilBerufsorte>());
        MapTeilnehmerprofilBerufswuensche(modelBuilder.Entity<TeilnehmerprofilBerufswuensche>());
        MapTeilnehmerprofilEigenschaften(modelBuilder.Entity<TeilnehmerprofilEigenschaften>());
        MapTeilnehmerprofilKenntnisse(modelBuilder.Entity<TeilnehmerprofilKenntnisse>());
        MapVerbleibsgruende(modelBuilder.Entity<Verbleibsgruende>());
        MapVerfahrenszweige(modelBuilder.Entity<Verfahrenszweige>());
        MapBausteinfilter(modelBuilder.Entity<Bausteinfilter>());
        MapFilterCategoriesBase(modelBuilder.Entity<FilterCategoriesBase>());
        MapFilterfelder(modelBuilder.Entity<Filterfelder>());
        MapFilterfelderAdressen(modelBuilder.Entity<FilterfelderAdressen>());
        // C# identifiers may contain letters such as ä and ß, and the generic argument is the real
        // CLR type name. Unless its Map method gives a table name, EF Core's convention names the
        // table after a matching DbSet property or else after the type, so the umlaut carries into
        // the database name as well.
        MapFilterfelderAufträge(modelBuilder.Entity<FilterfelderAufträge>());
        MapFilterfelderEintraege(modelBuilder.Entity<FilterfelderEintraege>());
        MapFilterfelderGruppen(modelBuilder.Entity<FilterfelderGruppen>());
        MapFilterfelderKontakte(modelBuilder.Entity<FilterfelderKontakte>());
        MapFilterfelderMitgliedschaften(modelBuilder.Entity<FilterfelderMitgliedschaften>());
        MapFilterfelderRessourcenarten(modelBuilder.Entity<FilterfelderRessourcenarten>());
        MapFilterfelderRessourcenEinträge(modelBuilder.Entity<FilterfelderRessourcenEinträge>());
        MapFilterfelderTn(modelBuilder.Entity<FilterfelderTn>());
        MapFilterfelderUnterrichte(modelBuilder.Entity<FilterfelderUnterrichte>());
        MapFilterfelderVerträge(modelBuilder.Entity<FilterfelderVerträge>());
        MapFilterfelderVorgänge(modelBuilder.Entity<FilterfelderVorgänge>());
        MapFilterfelderVorgängeArbeitsschritte(modelBuilder.Entity<FilterfelderVorgängeArbeitsschritte>());
        MapKontaktefilter(modelBuilder.Entity<Kontaktefilter>());
        MapKontaktefilterReg(modelBuilder.Entity<KontaktefilterReg>());
        MapTeilnehmerfilter(modelBuilder.Entity<Teilnehmerfilter>());
        MapTeilnehmerfilterReg(modelBuilder.Entity<TeilnehmerfilterReg>());
        MapTeilnehmerFilterzuordnung(modelBuilder.Entity<TeilnehmerFilterzuordnung>());
        MapTeilnehmerfilterZuständigkeiten(modelBuilder.Entity<TeilnehmerfilterZuständigkeiten>());
        MapTextbausteinfilter(modelBuilder.Entity<Textbausteinfilter>());
        MapTextbausteinfilterReg(modelBuilder.Entity<TextbausteinfilterReg>());
        MapVorgangsfilter(modelBuilder.Entity<Vorgangsfilter>());
        MapVorgangsfilterReg(modelBuilder.Entity<VorgangsfilterReg>());
        MapStraßen(modelBuilder.Entity<Straßen>());
        MapJobnetzwerk(modelBuilder.Entity<Jobnetzwerk>());
        MapJobnetzwerkLog(modelBuilder.Entity<JobnetzwerkLog>());
        MapDokumente(modelBuilder.Entity<Dokumente>());
        MapDokumenteDaten(modelBuilder.Entity<DokumenteDaten>());
        MapDokumenteMeta(modelBuilder.Entity<DokumenteMeta>());
        MapDokumententypen(modelBuilder.Entity<Dokumententypen>());
        MapDokumentkategorien(modelBuilder.Entity<Dokumentkategorien>());
        MapDokumentPfade(modelBuilder.Entity<DokumentPfade>());
        // AspNetRoles, AspNetUserClaims, AspNetUserLogins, AspNetUserRoles and AspNetUsers go
        // through the same pattern as every other type here. Their keys, tables and relationships
        // in this model come from their Map methods and EF Core conventions only; nothing in this
        // method applies ASP.NET Core Identity's own model configuration to them.
        MapAspNetRoles(modelBuilder.Entity<AspNetRoles>());
        MapAspNetUserClaims(modelBuilder.Entity<AspNetUserClaims>());
        MapAspNetUserLogins(modelBuilder.Entity<AspNetUserLogins>());
        MapAspNetUserRoles(modelBuilder.Entity<AspNetUserRoles>());
        MapAspNetUsers(modelBuilder.Entity<AspNetUsers>());
        MapCountries(modelBuilder.Entity<Countries>());
        MapCountryStates(modelBuilder.Entity<CountryStates>());
        MapGästeReg(modelBuilder.Entity<GästeReg>());
        MapLostFoundObjects(modelBuilder.Entity<LostFoundObjects>());
        MapMessages(modelBuilder.Entity<Messages>());
        MapObjectClasses(modelBuilder.Entity<ObjectClasses>());
        MapObjectStateChanges(modelBuilder.Entity<ObjectStateChanges>());
        MapProducerObjectclassesReg(modelBuilder.Entity<ProducerObjectclassesReg>());
        MapProducers(modelBuilder.Entity<Producers>());
        MapProductcategories(modelBuilder.Entity<Productcategories>());
        MapProducts(modelBuilder.Entity<Products>());
        MapRegisteredCodes(modelBuilder.Entity<RegisteredCodes>());
        MapServerLog(modelBuilder.Entity<ServerLog>());
        MapShopCartContent(modelBuilder.Entity<ShopCartContent>());
        MapShopCarts(modelBuilder.Entity<ShopCarts>());
        MapShopOrderPositions(modelBuilder.Entity<ShopOrderPositions>());
        MapShopOrders(modelBuilder.Entity<ShopOrders>());
        MapUnregisteredUsers(modelBuilder.Entity<UnregisteredUsers>());
        MapUserCodes(modelBuilder.Entity<UserCodes>());
        MapUserCodesStateChanges(modelBuilder.Entity<UserCodesStateChanges>());
        MapPriletraAktivierungsnummern(modelBuilder.Entity<PriletraAktivierungsnummern>());
        MapPriletraAktivierungsnummernDbReg(modelBuilder.Entity<PriletraAktivierungsnummernDbReg>());
        MapPriletraInstallations(modelBuilder.Entity<PriletraInstallations>());
        MapPriletraRechnungenTn(modelBuilder.Entity<PriletraRechnungenTn>());
        MapPriletraSupportReports(modelBuilder.Entity<PriletraSupportReports>());
        MapPriletraTnStatistik(modelBuilder.Entity<PriletraTnStatistik>());
        MapPriletraVerträgeBedingungen(modelBuilder.Entity<PriletraVerträgeBedingungen>());
        MapPriletraVerträgeDatenbanken(modelBuilder.Entity<PriletraVerträgeDatenbanken>());
        // Several types here and further on end in Base, such as AdressenBase, FirmenBase and
        // PersonenBase. These lines register each of them as an ordinary entity type. Whether EF
        // Core treats any of them as the root of an inheritance hierarchy depends on the CLR
        // inheritance between the types and on their Map methods, since nothing in this method
        // sets a hierarchy or a discriminator.
        MapAdressenBase(modelBuilder.Entity<AdressenBase>());
        MapAdressenTelefonIndex(modelBuilder.Entity<AdressenTelefonIndex>());
        MapAkquise(modelBuilder.Entity<Akquise>());
        MapAktivierung(modelBuilder.Entity<Aktivierung>());
        MapAngebote(modelBuilder.Entity<Angebote>());
        MapArbeitszeiten(modelBuilder.Entity<Arbeitszeiten>());
        MapArbeitszeitenTage(modelBuilder.Entity<ArbeitszeitenTage>());
        MapAufgaben(modelBuilder.Entity<Aufgaben>());
        MapAuftraege(modelBuilder.Entity<Auftraege>());
        MapAuftraegeDurchführungsorte(modelBuilder.Entity<AuftraegeDurchführungsorte>());
        MapAuftraegeInGeDaten(modelBuilder.Entity<AuftraegeInGeDaten>());
        MapAuftraegeInGeDatenUnterrichtszeiten(modelBuilder.Entity<AuftraegeInGeDatenUnterrichtszeiten>());
        MapAuftraegeKonfig(modelBuilder.Entity<AuftraegeKonfig>());
        MapAuftraegeKursNet(modelBuilder.Entity<AuftraegeKursNet>());
        MapAuftraegeKursNetVeranstaltungen(modelBuilder.Entity<AuftraegeKursNetVeranstaltungen>());
        MapAuftraegeLehrmittel(modelBuilder.Entity<AuftraegeLehrmittel>());
        MapAuftraegeStufen(modelBuilder.Entity<AuftraegeStufen>());
        MapAuftraegeTypen(modelBuilder.Entity<AuftraegeTypen>());
        MapAuftraegeTypenStandardstufen(modelBuilder.Entity<AuftraegeTypenStandardstufen>());
        MapAuftraegeUnterbrechungen(modelBuilder.Entity<AuftraegeUnterbrechungen>());
        MapAuftraegeZustaendigkeiten(modelBuilder.Entity<AuftraegeZustaendigkeiten>());
        MapAuftragschecklisten(modelBuilder.Entity<Auftragschecklisten>());
        MapAuftragschecklistenTN(modelBuilder.Entity<AuftragschecklistenTN>());
        MapAusschreibungen(modelBuilder.Entity<Ausschreibungen>());
        MapAusschreibungenVergabearten(modelBuilder.Entity<AusschreibungenVergabearten>());
        MapBetriebe(modelBuilder.Entity<Betriebe>());
        MapBetriebeAusbildungsberufe(modelBuilder.Entity<BetriebeAusbildungsberufe>());
        MapBetriebeTätigkeiten(modelBuilder.Entity<BetriebeTätigkeiten>());
        MapBeziehungen(modelBuilder.Entity<Beziehungen>());
        MapBeziehungsarten(modelBuilder.Entity<Beziehungsarten>());
        MapBranchen(modelBuilder.Entity<Branchen>());
        MapFälle(modelBuilder.Entity<Fälle>());
        MapFeiertage(modelBuilder.Entity<Feiertage>());
        MapFeiertageBundesländer(modelBuilder.Entity<FeiertageBundesländer>());
        MapFirmenAbteilungen(modelBuilder.Entity<FirmenAbteilungen>());
        MapFirmenAdressen(modelBuilder.Entity<FirmenAdressen>());
        MapFirmenBase(modelBuilder.Entity<FirmenBase>());
        MapGeräte(modelBuilder.Entity<Geräte>());
        MapInstitutionen(modelBuilder.Entity<Institutionen>());
        MapInstitutionenAnsprechpartner(modelBuilder.Entity<InstitutionenAnsprechpartner>());
        MapInstitutionsarten(modelBuilder.Entity<Institutionsarten>());
        MapKontakte(modelBuilder.Entity<Kontakte>());
        MapKontakteAnsprechpartner(modelBuilder.Entity<KontakteAnsprechpartner>());
        MapKontakteGesprächsnotizen(modelBuilder.Entity<KontakteGesprächsnotizen>());
        MapKontingente(modelBuilder.Entity<Kontingente>());
        MapKrankenkassen(modelBuilder.Entity<Krankenkassen>());
        MapLehrmittel(modelBuilder.Entity<Lehrmittel>());
        MapMandanten(modelBuilder.Entity<Mandanten>());
        MapMandantenBgRegistration(modelBuilder.Entity<MandantenBgRegistration>());
        MapMeilensteine(modelBuilder.Entity<Meilensteine>());
        MapMitarbeiter(modelBuilder.Entity<Mitarbeiter>());
        MapPersonenAdressen(modelBuilder.Entity<PersonenAdressen>());
        MapPersonenBase(modelBuilder.Entity<PersonenBase>());
        MapPersonenFirmenadressenReg(modelBuilder.Entity<PersonenFirmenadressenReg>());
        MapPersonenInfos(modelBuilder.Entity<PersonenInfos>());
        MapPersonenInfosKinder(modelBuilder.Entity<PersonenInfosKinder>());
        MapPositionen(modelBuilder.Entity<Positionen>());
        MapProduktbilder(modelBuilder.Entity<Produktbilder>());
        MapProdukte(modelBuilder.Entity<Produkte>());
        MapProduktgruppen(modelBuilder.Entity<Produktgruppen>());
        MapReferenznummerarten(modelBuilder.Entity<Referenznummerarten>());
        MapReferenznummern(modelBuilder.Entity<Referenznummern>());
        MapReisen(modelBuilder.Entity<Reisen>());
        MapReisende(modelBuilder.Entity<Reisende>());
        MapReiseziele(modelBuilder.Entity<Reiseziele>());
        MapResources(modelBuilder.Entity<Resources>());
        MapResourcesActivities(modelBuilder.Entity<ResourcesActivities>());
        MapResourcesCalendar(modelBuilder.Entity<ResourcesCalendar>());
        MapRessourcen(modelBuilder.Entity<Ressourcen>());
        MapRessourcenarten(modelBuilder.Entity<Ressourcenarten>());
        MapRessourcenVerfügbarkeiten(modelBuilder.Entity<RessourcenVerfügbarkeiten>());
        MapRessourcenZuweisung(modelBuilder.Entity<RessourcenZuweisung>());
        MapSchedulerAppointmentParticipants(modelBuilder.Entity<SchedulerAppointmentParticipants>());
        MapSchedulerAppointments(modelBuilder.Entity<SchedulerAppointments>());
        MapSchedulerResources(modelBuilder.Entity<SchedulerResources>());
        MapSchulabschluesse(modelBuilder.Entity<Schulabschluesse>());
        MapStaatsangehörigkeiten(modelBuilder.Entity<Staatsangehörigkeiten>());
        MapTeams(modelBuilder.Entity<Teams>());
        MapTeamZuordnung(modelBuilder.Entity<TeamZuordnung>());
        MapTeilnahmeverlauf(modelBuilder.Entity<Teilnahmeverlauf>());
        MapTeilnahmeverlaufsStufen(modelBuilder.Entity<TeilnahmeverlaufsStufen>());
        MapTeilnehmer(modelBuilder.Entity<Teilnehmer>());
        MapTeilnehmerFotos(modelBuilder.Entity<TeilnehmerFotos>());
        MapTeilnehmerInfos(modelBuilder.Entity<TeilnehmerInfos>());
        MapTeilnehmerZustaendigkeiten(modelBuilder.Entity<TeilnehmerZustaendigkeiten>());
        MapTermine(modelBuilder.Entity<Termine>());
        MapTextbausteine(modelBuilder.Entity<Textbausteine>());
        MapTnListenProfile(modelBuilder.Entity<TnListenProfile>());
        MapUrlaub(modelBuilder.Entity<Urlaub>());
        MapUserMessageReg(modelBuilder.Entity<UserMessageReg>());
        MapZeiterfassungsarten(modelBuilder.Entity<Zeiterfassungsarten>());
        MapZeiterfassungskonten(modelBuilder.Entity<Zeiterfassungskonten>());
        MapZeiterfassungskontoBuchungen(modelBuilder.Entity<ZeiterfassungskontoBuchungen>());
        MapZuschlagNichtErhaltenGruende(modelBuilder.Entity<ZuschlagNichtErhaltenGruende>());
        // Zustaendigkeiten and ZustaendigkeitenBase on the next line are two separate CLR types,
        // each with its own builder. Spellings with ae and with ä, as in MedDatZuständigkeiten and
        // VerträgeZuständigkeiten further down, are different identifiers in C#. A new line must
        // therefore use the exact spelling of the type it means.
        MapZustaendigkeiten(modelBuilder.Entity<Zustaendigkeiten>());
        MapZustaendigkeitenBase(modelBuilder.Entity<ZustaendigkeitenBase>());
        MapAuftraegeDebitoren(modelBuilder.Entity<AuftraegeDebitoren>());
        // The method named MapAufträgeLeistungen receives the builder of AufträgeKosten, so
        // everything it configures applies to AufträgeKosten. On every line the generic argument,
        // not the method name, decides which type gets shaped; no type named AufträgeLeistungen is
        // registered here.
        MapAufträgeLeistungen(modelBuilder.Entity<AufträgeKosten>());
        MapAufträgeLeistungsfaktoren(modelBuilder.Entity<AufträgeLeistungsfaktoren>());
        MapBanktransaktionen(modelBuilder.Entity<Banktransaktionen>());
        MapBankverbindungen(modelBuilder.Entity<Bankverbindungen>());
        MapBankverbindungenUmsätze(modelBuilder.Entity<BankverbindungenUmsätze>());
        MapBuchungen(modelBuilder.Entity<Buchungen>());
        MapBuchungExportBuchungen(modelBuilder.Entity<BuchungExportBuchungen>());
        MapBuchungExportPersonenkonten(modelBuilder.Entity<BuchungExportPersonenkonten>());
        MapBuchungExportSachkonten(modelBuilder.Entity<BuchungExportSachkonten>());
        MapBuchungExportStapel(modelBuilder.Entity<BuchungExportStapel>());
        MapBuchungslisten(modelBuilder.Entity<Buchungslisten>());
        MapBuchungslistenBuchungen(modelBuilder.Entity<BuchungslistenBuchungen>());
        MapBuchungslistenFestschreibungen(modelBuilder.Entity<BuchungslistenFestschreibungen>());
        MapBuchungslistenLeistungsarten(modelBuilder.Entity<BuchungslistenLeistungsarten>());
        MapBuchungsstapel(modelBuilder.Entity<Buchungsstapel>());
        MapExport(modelBuilder.Entity<Export>());
        MapFahrkostenlisten(modelBuilder.Entity<Fahrkostenlisten>());
        MapFahrkostenlistenTn(modelBuilder.Entity<FahrkostenlistenTn>());
        MapFahrkostenlistenTnFehlzeiten(modelBuilder.Entity<FahrkostenlistenTnFehlzeiten>());
        MapFahrkostenlistenTnPositionen(modelBuilder.Entity<FahrkostenlistenTnPositionen>());
        MapGeldtransferlisten(modelBuilder.Entity<Geldtransferlisten>());
        MapGeldtransferlistenBuchungen(modelBuilder.Entity<GeldtransferlistenBuchungen>());
        MapGeldtransferlistenFelder(modelBuilder.Entity<GeldtransferlistenFelder>());
        MapGeldtransferlistenProfile(modelBuilder.Entity<GeldtransferlistenProfile>());
        MapGeldtransferlistenSpalteneinstellungen(modelBuilder.Entity<GeldtransferlistenSpalteneinstellungen>());
        MapGeldtransferlistenWerte(modelBuilder.Entity<GeldtransferlistenWerte>());
        MapKonten(modelBuilder.Entity<Konten>());
        MapKontenBWA(modelBuilder.Entity<KontenBWA>());
        MapKontenBWAEintraege(modelBuilder.Entity<KontenBWAEintraege>());
        MapKostenstellen(modelBuilder.Entity<Kostenstellen>());
        MapLeistungsarten(modelBuilder.Entity<Leistungsarten>());
        MapRechnungen(modelBuilder.Entity<Rechnungen>());
        MapRechnungenZahlungen(modelBuilder.Entity<RechnungenZahlungen>());
        MapRechnungenZahlungsbedingungen(modelBuilder.Entity<RechnungenZahlungsbedingungen>());
        MapRechnungskonfig(modelBuilder.Entity<Rechnungskonfig>());
        MapRechnungspositionen(modelBuilder.Entity<Rechnungspositionen>());
        MapRechnungsvorlageGruppen(modelBuilder.Entity<RechnungsvorlageGruppen>());
        MapStandardkontenrahmen(modelBuilder.Entity<Standardkontenrahmen>());
        MapStandardkontenrahmenBWA(modelBuilder.Entity<StandardkontenrahmenBWA>());
        MapStandardkontenrahmenBWAEintraege(modelBuilder.Entity<StandardkontenrahmenBWAEintraege>());
        MapStandardkontenrahmenFunktionen(modelBuilder.Entity<StandardkontenrahmenFunktionen>());
        MapStandardkontenrahmenKonten(modelBuilder.Entity<StandardkontenrahmenKonten>());
        MapSteuerarten(modelBuilder.Entity<Steuerarten>());
        MapSummenSaldenKonfig(modelBuilder.Entity<SummenSaldenKonfig>());
        MapWirtschaftsjahre(modelBuilder.Entity<Wirtschaftsjahre>());
        MapBeiträge(modelBuilder.Entity<Beiträge>());
        MapFachverbände(modelBuilder.Entity<Fachverbände>());
        MapFunktionen(modelBuilder.Entity<Funktionen>());
        MapHaushalt(modelBuilder.Entity<Haushalt>());
        MapHaushaltPositionen(modelBuilder.Entity<HaushaltPositionen>());
        MapMitglieder(modelBuilder.Entity<Mitglieder>());
        MapMitgliederFunktionen(modelBuilder.Entity<MitgliederFunktionen>());
        MapMitgliedsbeiträge(modelBuilder.Entity<Mitgliedsbeiträge>());
        MapMitgliedschaften(modelBuilder.Entity<Mitgliedschaften>());
        MapMitgliedschaftenHistorie(modelBuilder.Entity<MitgliedschaftenHistorie>());
        MapSportarten(modelBuilder.Entity<Sportarten>());
        MapVereinsdaten(modelBuilder.Entity<Vereinsdaten>());
        MapVereinsdatenSportarten(modelBuilder.Entity<VereinsdatenSportarten>());
        MapAnwesenheitAUB(modelBuilder.Entity<AnwesenheitAUB>());
        MapAnwesenheitsschluessel(modelBuilder.Entity<Anwesenheitsschluessel>());
        MapAnwesenheitsschluesselMandanten(modelBuilder.Entity<AnwesenheitsschluesselMandanten>());
        MapAnwesenheitsschluesselMassnahmen(modelBuilder.Entity<AnwesenheitsschluesselMassnahmen>());
        MapAnwesenheitsschluesselSummen(modelBuilder.Entity<AnwesenheitsschluesselSummen>());
        MapAnwesenheitsschluesselVorlagen(modelBuilder.Entity<AnwesenheitsschluesselVorlagen>());
        MapAnwesenheitTn(modelBuilder.Entity<AnwesenheitTn>());
        MapAnwesenheitTnLetzteÄnderung(modelBuilder.Entity<AnwesenheitTnLetzteÄnderung>());
        MapAnwesenheitTnTexte(modelBuilder.Entity<AnwesenheitTnTexte>());
        MapAufträgeKompetenzen(modelBuilder.Entity<AufträgeKompetenzen>());
        MapBausteineTn(modelBuilder.Entity<BausteineTn>());
        MapBausteineTnAbschnitte(modelBuilder.Entity<BausteineTnAbschnitte>());
        MapBerichte(modelBuilder.Entity<Berichte>());
        MapBerichtsprofile(modelBuilder.Entity<Berichtsprofile>());
        MapBerufsdaten(modelBuilder.Entity<Berufsdaten>());
        MapBerufsdatenAusbildungen(modelBuilder.Entity<BerufsdatenAusbildungen>());
        MapBerufsdatenPraktika(modelBuilder.Entity<BerufsdatenPraktika>());
        MapBerufsdatenQualifikationen(modelBuilder.Entity<BerufsdatenQualifikationen>());
        MapBerufsdatenWerdegang(modelBuilder.Entity<BerufsdatenWerdegang>());
        MapBerufsfelder(modelBuilder.Entity<Berufsfelder>());
        MapBeurteilungen(modelBuilder.Entity<Beurteilungen>());
        MapEintraegeAusbildungsdoku(modelBuilder.Entity<EintraegeAusbildungsdoku>());
        // EintraegeBase is listed after several Eintraege types. EF Core links base and derived
        // CLR types when both are in the model, not at the moment each line runs, so listing a
        // type before its base class does not keep them apart. Which CLR types actually derive
        // from which is not set here.
        MapEintraegeBase(modelBuilder.Entity<EintraegeBase>());
        MapEintraegeGespraechsnotizen(modelBuilder.Entity<EintraegeGespraechsnotizen>());
        MapEintraegeNotizen(modelBuilder.Entity<EintraegeNotizen>());
        MapEintraegeSozpaedBetreuung(modelBuilder.Entity<EintraegeSozpaedBetreuung>());
        MapEintraegeVerlaufsErfolgskontrolle(modelBuilder.Entity<EintraegeVerlaufsErfolgskontrolle>());
        MapEinträgeGesprächsnotizenPartner(modelBuilder.Entity<EinträgeGesprächsnotizenPartner>());
        MapEinträgeThemen(modelBuilder.Entity<EinträgeThemen>());
        MapEntryBase(modelBuilder.Entity<EntryBase>());
        MapEntryBaseCategoryLinks(modelBuilder.Entity<EntryBaseCategoryLinks>());
        MapEntryCategories(modelBuilder.Entity<EntryCategories>());
        MapEntryLinks(modelBuilder.Entity<EntryLinks>());
        // EntryLinkData is taken from TypedViewClasses through a qualified name, because the using
        // directive at the top imports only EntityClasses. Unlike the keyless registration near
        // the end, nothing on this line calls HasNoKey. The type therefore needs a key from its
        // Map method or from EF Core's key convention, which picks a property named Id or
        // EntryLinkDataId. Without one, model validation fails when the model is finalized.
        MapEntryLinkDataView(modelBuilder.Entity<TypedViewClasses.EntryLinkData>());
        MapFeinziele(modelBuilder.Entity<Feinziele>());
        MapFeinzieleAufgaben(modelBuilder.Entity<FeinzieleAufgaben>());
        MapFormulare(modelBuilder.Entity<Formulare>());
        MapFormularvorlagen(modelBuilder.Entity<Formularvorlagen>());
        MapKompetenzen(modelBuilder.Entity<Kompetenzen>());
        MapLehrpläne(modelBuilder.Entity<Lehrpläne>());
        MapLehrpläneAusbildungsbausteine(modelBuilder.Entity<LehrpläneAusbildungsbausteine>());
        MapLehrpläneInhalte(modelBuilder.Entity<LehrpläneInhalte>());
        MapLehrpläneQualifizierungsbausteine(modelBuilder.Entity<LehrpläneQualifizierungsbausteine>());
        MapLeistungen(modelBuilder.Entity<Leistungen>());
        MapMassnahmeergebnisse(modelBuilder.Entity<Massnahmeergebnisse>());
        MapMaßnahmeergebnisseWeitereEntwicklung(modelBuilder.Entity<MaßnahmeergebnisseWeitereEntwicklung>());
        MapMassnahmeplanung(modelBuilder.Entity<Massnahmeplanung>());
        MapMassnahmeplanungTn(modelBuilder.Entity<MassnahmeplanungTn>());
        MapMassnahmeplanungTnSchritte(modelBuilder.Entity<MassnahmeplanungTnSchritte>());
        MapMassnahmeziele(modelBuilder.Entity<Massnahmeziele>());
        MapMedDat(modelBuilder.Entity<MedDat>());
        MapMedDatDiagnosen(modelBuilder.Entity<MedDatDiagnosen>());
        MapMedDatImpfungen(modelBuilder.Entity<MedDatImpfungen>());
        MapMedDatMedikation(modelBuilder.Entity<MedDatMedikation>());
        MapMedDatPBetreuung(modelBuilder.Entity<MedDatPBetreuung>());
        MapMedDatTBetreuung(modelBuilder.Entity<MedDatTBetreuung>());
        MapMedDatUntersuchungen(modelBuilder.Entity<MedDatUntersuchungen>());
        MapMedDatZuständigkeiten(modelBuilder.Entity<MedDatZuständigkeiten>());
        MapPraktika(modelBuilder.Entity<Praktika>());
        MapProfilingTn(modelBuilder.Entity<ProfilingTn>());
        MapProfilingTnErgebnisse1(modelBuilder.Entity<ProfilingTnErgebnisse1>());
        MapProfilingTnErgebnisse2(modelBuilder.Entity<ProfilingTnErgebnisse2>());
        MapProfilingTnFormulare(modelBuilder.Entity<ProfilingTnFormulare>());
        MapProfilingTnWerte(modelBuilder.Entity<ProfilingTnWerte>());
        MapProfilingVorlagen(modelBuilder.Entity<ProfilingVorlagen>());
        MapProfilingVorlagenFormulare(modelBuilder.Entity<ProfilingVorlagenFormulare>());
        MapProfilingVorlagenFormulareIndikatoren(modelBuilder.Entity<ProfilingVorlagenFormulareIndikatoren>());
        MapProfilingVorlagenIndikatoren(modelBuilder.Entity<ProfilingVorlagenIndikatoren>());
        MapProfilingVorlagenKompetenzen(modelBuilder.Entity<ProfilingVorlagenKompetenzen>());
        MapProfilingVorlagenPunkte(modelBuilder.Entity<ProfilingVorlagenPunkte>());
        MapPruefungsergebnisse(modelBuilder.Entity<Pruefungsergebnisse>());
        MapSchuldaten(modelBuilder.Entity<Schuldaten>());
        MapSchuldatenAkademisch(modelBuilder.Entity<SchuldatenAkademisch>());
        MapSchuldatenAllgemein(modelBuilder.Entity<SchuldatenAllgemein>());
        MapSchuldatenBase(modelBuilder.Entity<SchuldatenBase>());
        MapSchuldatenBeruflich(modelBuilder.Entity<SchuldatenBeruflich>());
        MapSozialanalyseprofile(modelBuilder.Entity<Sozialanalyseprofile>());
        MapSozialanalyseprofileBereiche(modelBuilder.Entity<SozialanalyseprofileBereiche>());
        MapSozialanalyseprofileIndikatoren(modelBuilder.Entity<SozialanalyseprofileIndikatoren>());
        MapSozialanalyseTnProfile(modelBuilder.Entity<SozialanalyseTnProfile>());
        MapSozialanalyseTnProfileAntworten(modelBuilder.Entity<SozialanalyseTnProfileAntworten>());
        MapSprachkenntnisse(modelBuilder.Entity<Sprachkenntnisse>());
        MapTeilnehmerMaßnahmedaten(modelBuilder.Entity<TeilnehmerMaßnahmedaten>());
        MapTestergebnisse(modelBuilder.Entity<Testergebnisse>());
        MapUnterrichte(modelBuilder.Entity<Unterrichte>());
        MapUnterrichteFehlzeiten(modelBuilder.Entity<UnterrichteFehlzeiten>());
        MapUnterrichteInhalte(modelBuilder.Entity<UnterrichteInhalte>());
        MapUnterrichteKategorien(modelBuilder.Entity<UnterrichteKategorien>());
        MapUnterrichteKlassenbuch(modelBuilder.Entity<UnterrichteKlassenbuch>());
        MapUnterrichteKlassenbuchAnwesenheiten(modelBuilder.Entity<UnterrichteKlassenbuchAnwesenheiten>());
        MapUnterrichteTnReg(modelBuilder.Entity<UnterrichteTnReg>());
        MapUnterrichtsdurchführung(modelBuilder.Entity<Unterrichtsdurchführung>());
        MapUnterrichtsplanung(modelBuilder.Entity<Unterrichtsplanung>());
        MapVitaCheckTn(modelBuilder.Entity<VitaCheckTn>());
        MapVitaCheckTnAktionen(modelBuilder.Entity<VitaCheckTnAktionen>());
        MapVitaCheckTnKategorien(modelBuilder.Entity<VitaCheckTnKategorien>());
        MapVitaCheckVorlagen(modelBuilder.Entity<VitaCheckVorlagen>());
        MapVitaCheckVorlagenAktionen(modelBuilder.Entity<VitaCheckVorlagenAktionen>());
        MapVitaCheckVorlagenKategorien(modelBuilder.Entity<VitaCheckVorlagenKategorien>());
        MapVitaCheckVorlagenStatus(modelBuilder.Entity<VitaCheckVorlagenStatus>());
        MapZeugnisse(modelBuilder.Entity<Zeugnisse>());
        MapZeugnisseEintraege(modelBuilder.Entity<ZeugnisseEintraege>());
        MapZeugnisseFaecher(modelBuilder.Entity<ZeugnisseFaecher>());
        MapZeugnisseVorlagen(modelBuilder.Entity<ZeugnisseVorlagen>());
        MapZeugnisseVorlagenEintraege(modelBuilder.Entity<ZeugnisseVorlagenEintraege>());
        MapZielvereinbarungen(modelBuilder.Entity<Zielvereinbarungen>());
        MapZielvereinbarungenAufgaben(modelBuilder.Entity<ZielvereinbarungenAufgaben>());
        MapZielvereinbarungenFoerderbedarf(modelBuilder.Entity<ZielvereinbarungenFoerderbedarf>());
        MapZielvereinbarungenInhalte(modelBuilder.Entity<ZielvereinbarungenInhalte>());
        MapBerichtshefte(modelBuilder.Entity<Berichtshefte>());
        MapBerichtshefteEinträge(modelBuilder.Entity<BerichtshefteEinträge>());
        MapBerichtshefteEinträgeTexte(modelBuilder.Entity<BerichtshefteEinträgeTexte>());
        MapKostenpauschalen(modelBuilder.Entity<Kostenpauschalen>());
        MapMieter(modelBuilder.Entity<Mieter>());
        MapMietobjekte(modelBuilder.Entity<Mietobjekte>());
        MapMietobjekteAufgaben(modelBuilder.Entity<MietobjekteAufgaben>());
        MapMietobjekteAufwendungen(modelBuilder.Entity<MietobjekteAufwendungen>());
        MapMietobjekteSperrzeiten(modelBuilder.Entity<MietobjekteSperrzeiten>());
        MapSaisonzeiten(modelBuilder.Entity<Saisonzeiten>());
        MapKbDokumente(modelBuilder.Entity<KbDokumente>());
        MapKbDokumenteArtikel(modelBuilder.Entity<KbDokumenteArtikel>());
        MapKbDokumenteHistorie(modelBuilder.Entity<KbDokumenteHistorie>());
        MapKbDokumenteVorgänge(modelBuilder.Entity<KbDokumenteVorgänge>());
        MapSendeaufträge(modelBuilder.Entity<Sendeaufträge>());
        MapSendeaufträgePositionen(modelBuilder.Entity<SendeaufträgePositionen>());
        MapTelefonjournal(modelBuilder.Entity<Telefonjournal>());
        MapVerträge(modelBuilder.Entity<Verträge>());
        MapVerträgeBedingungen(modelBuilder.Entity<VerträgeBedingungen>());
        MapVerträgePersonen(modelBuilder.Entity<VerträgePersonen>());
        MapVerträgeStandorte(modelBuilder.Entity<VerträgeStandorte>());
        MapVerträgeZuständigkeiten(modelBuilder.Entity<VerträgeZuständigkeiten>());
        MapVertragsarten(modelBuilder.Entity<Vertragsarten>());
        MapVorgänge(modelBuilder.Entity<Vorgänge>());
        MapVorgängeArbeitsschritte(modelBuilder.Entity<VorgängeArbeitsschritte>());
        MapVorgängeArbeitsschritteStatus(modelBuilder.Entity<VorgängeArbeitsschritteStatus>());
        MapVorgängeKontaktarten(modelBuilder.Entity<VorgängeKontaktarten>());
        MapVorgängeOutlookConversations(modelBuilder.Entity<VorgängeOutlookConversations>());
        MapVorgängeStatus(modelBuilder.Entity<VorgängeStatus>());
        MapVorgängeStatuswechselGründe(modelBuilder.Entity<VorgängeStatuswechselGründe>());
        MapVorgängeWiedervorlage(modelBuilder.Entity<VorgängeWiedervorlage>());
        MapAccessRights(modelBuilder.Entity<AccessRights>());
        MapExternalProviders(modelBuilder.Entity<ExternalProviders>());
        MapMandantAccess(modelBuilder.Entity<MandantAccess>());
        MapObjects(modelBuilder.Entity<Objects>());
        MapUser(modelBuilder.Entity<User>());
        // HasNoKey is chained before the Map call and returns the same builder, so
        // MapGetLeistungenByGroupIdResult receives a type already marked keyless. EF Core only
        // reads keyless types: it does not track their instances, and SaveChanges cannot insert,
        // update or delete them. With no key there is no identity resolution either, so a query
        // that yields two identical rows returns two separate objects rather than one.
        MapGetLeistungenByGroupIdResult(modelBuilder.Entity<TypedViewClasses.GetLeistungenByGroupIdResultTypedViewRow>().HasNoKey());
        // The AI types are registered under singular CLR names, AiUsageLedgerEntry,
        // AiContentLogEntry and AiSession, while their Map methods are named after the ledger, the
        // content log and the session. Their place at the end does not matter for any relationship
        // they have with earlier types. A relationship can name a type whether or not its line has
        // run yet: EF Core adds that type on first reference, and a later Entity<T>() call returns
        // the same one.
        MapAiUsageLedger(modelBuilder.Entity<AiUsageLedgerEntry>());
        MapAiContentLog(modelBuilder.Entity<AiContentLogEntry>());
        MapAiSession(modelBuilder.Entity<AiSession>());
        // Frist, Fristenart, FristZustReferenz, Fristenregel and FristenregelZuordnung also pair
        // singular type names with plural method names, such as MapFristen for Frist. A text
        // search for the method name will not find the type name, and the reverse is also true.
        MapFristen(modelBuilder.Entity<Frist>());
        MapFristenarten(modelBuilder.Entity<Fristenart>());
        MapFristZustReferenzen(modelBuilder.Entity<FristZustReferenz>());
        MapFristenregeln(modelBuilder.Entity<Fristenregel>());
        // This is the last registration. Model validation reports problems such as an entity type
        // with neither a key nor HasNoKey, or two types mapped in conflicting ways. It runs when
        // EF Core finalizes the model after configuration is done, not during these calls, so an
        // error caused by a Map method above surfaces at that point rather than at the call that
        // caused it.
        MapFristenregelZuordnungen(modelBuilder.Entity<FristenregelZuordnung>());
    }
}
