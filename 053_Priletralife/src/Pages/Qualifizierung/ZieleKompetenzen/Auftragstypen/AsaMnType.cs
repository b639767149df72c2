/*
 * Defines the form layout for one order type of a goal agreement (Zielvereinbarung). It supplies
 * the task performers and the competences, each with a condition for when it applies, and adds
 * rows to the base collections ZielvereinbarungFields, AfterZielvereinbarungFields and
 * KompetenzenFields. The Start and Verlauf paths both begin with CreateStartVerlaufZvFields, which
 * fills the agreement and competence sections, and end with the "Schritte zur Zielerreichung"
 * block. Verlauf adds its extension rows between those two steps. Abschluss adds only a result
 * row. Every row is bound to the shared agreement zv, whose Zeitraum row is created once and then
 * reused.
 */
using Raldero.Types.Enums;
using Priletra.life.Ziele;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using ValueType = (Raldero.Types.Enums.AufgabenArten id, string text, System.Type[] luvTypen);
using KompetenzType = (Raldero.Types.Enums.Basiskompetenz id, string text, System.Func<bool> istErforderlich);
namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen;

public class AsaMnType<TLuvType> : MnTypeBase<TLuvType> where TLuvType : LuvTypeBase
{
    public AsaMnType(Ziele.Zielvereinbarung zv) : base(zv)
    {
    }

    internal override Auftragstyp AuftragstypMT => Auftragstyp.KooperativeTraegerschaft_MVP;
    public override bool IsJobcenterSupported => true;
    public override bool IsAgenturSupported => true;
    /// <summary>
    /// Only a start LuV can stand alone; every other LuV of this type requires a previous
    /// agreement.
    /// </summary>
    public override bool NeedsPrevZv => !IsStartLuv;

    /// <summary>
    /// A new array is built on each read. Its order fixes the order of the team rows in
    /// CreateSchrittZielerreichung, and it must hold exactly one Teilnehmer entry for the Single
    /// call there.
    /// </summary>
    internal override ValueType[] Ausführende => 
    [
        new(AufgabenArten.Teilnehmer, "Aufgaben des/der Teilnehmers/in (ohne Lern- und Austauschangebote)", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Ausbildungsbegleiter, "Ausbildungsbegleiter", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Sozialpaedagoge, "Sozialpädagoge", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Lehrkraefte, "Lehrkräfte", [typeof(StartLuv), typeof(VerlaufLuv)]),
        new(AufgabenArten.Gemeinsame, "gemeinsame Aufgaben", [typeof(StartLuv), typeof(VerlaufLuv)])
    ];

    /// <summary>
    /// The conditions are lambdas over IsStartLuv and IsVerlaufLuv, so they are evaluated when
    /// called, not when the array is built. BeruflicheKenntnisse appears twice: once for Verlauf
    /// and once, as Praktika, for Start only.
    /// </summary>
    internal override KompetenzType[] Kompetenzen =>
    [
        new(Basiskompetenz.SchulischeBaskomp, "schulische Basiskompetenzen", () => IsStartLuv || IsVerlaufLuv),
        new(Basiskompetenz.PersonaleKomp, "personale Kompetenz", () => IsStartLuv || IsVerlaufLuv),
        new(Basiskompetenz.MethodischeBaskomp, "methodische Kompetenz", () => IsStartLuv || IsVerlaufLuv),
        new(Basiskompetenz.SozialKommunikativeKomp, "sozial-kommunikative Kompetenz", () => IsStartLuv || IsVerlaufLuv),
        new(Basiskompetenz.Rahmenbedingungen, "Rahmenbedingungen", () => IsStartLuv),
        new(Basiskompetenz.BeruflicheKenntnisse, "berufliche Kenntnisse", () => IsVerlaufLuv),
        new(Basiskompetenz.HatIchTeilnahme, "Berufsorientierung/ Berufswahl (nur bei Eintritt in Phase I)", () => IsStartLuv),
        new(Basiskompetenz.BeruflicheKenntnisse, "Praktika; berufliche Erfahrungen (nur bei Eintritt in Phase I)", () => IsStartLuv),
        new(Basiskompetenz.Ausbildungsstellensuche, "Ausbildungsstellensuche (nur bei Eintritt in Phase I)", () => IsStartLuv),
        new(Basiskompetenz.Arbeitshaltung, "Arbeitsverhalten", () => IsStartLuv || IsVerlaufLuv)
    ];

    /// <summary>
    /// Maps each performer tuple through CreateAufgabenField, keeping the input order.
    /// </summary>
    private ZvRowBase[] CreateAufgabenFields(ValueType[] Ausführende)
    {
        return Ausführende.Select(CreateAufgabenField).ToArray();
    }

    private ZvRowBase CreateAufgabenField(ValueType Ausführender)
    {
        // Keeps only tasks of this performer that have neither a BasiskompetenzID nor an
        // AlternativeID, so tasks bound to a competence or an alternative never appear in this
        // table.
        var aufgaben = zv.LoadAufgaben
                         .Where(Aufgabe => Aufgabe.Ausfuehrender == (int)Ausführender.id &&
                                             !Aufgabe.BasiskompetenzID.HasValue && !Aufgabe.AlternativeID.HasValue)
                         .ToArray();

        return new ZvStandAloneAufgabenTableRow(Ausführender.text, zv, new AufgabenLoadObject
        {
            ZielvereinbarungID = zv.ID, Ausfuehrender = (int)Ausführender.id
        },aufgaben, 22, 1000)
        {
            // The row gets competence ID 0 and the performer id, matching the filter above that
            // admits only tasks without a competence.
            BasiskompetenzID = 0,
            Ausführender = Ausführender.id
        };
    }

    /// <summary>
    /// Order matters: the agreement and competence rows are added first, then the step block goes
    /// into AfterZielvereinbarungFields.
    /// </summary>
    public override void CreateStartSpecificZvFields()
    {
        CreateStartVerlaufZvFields();
        CreateSchrittZielerreichung();
    }

    /// <summary>
    /// Builds the block in this order: a header, the participant's task table, four content rows, a
    /// team header, and then one task table per remaining performer.
    /// </summary>
    private void CreateSchrittZielerreichung()
    {
        AfterZielvereinbarungFields.Add(new ZvHeaderRow(
                                            "Schritte zur Zielerreichung\r\n(Aktuelle Zielvereinbarung zwischen Teilnehmer/in und Bildungsträger unter Berücksichtigung der erhobenen Förderbedarfe)",
                                            zv
                                       ));

        // Single throws unless Ausführende holds exactly one Teilnehmer entry. The participant
        // table is placed ahead of the offer rows and apart from the team tables.
        var teilnehTuple = Ausführende.Single(x => x.id == AufgabenArten.Teilnehmer);

        AfterZielvereinbarungFields.Add(CreateAufgabenField(teilnehTuple));

        // Each of these rows is identified by its LuvInhaltTypen value, not by its label, so
        // changing the value changes which stored content the row shows.
        var stundenLuV = new ZvInhaltRow("Lern- und Austauschangebote (ohne Stütz- und Förderunterricht)", zv, LuvInhaltTypen.DatumVon, 100, 100);
        var stundenSFU = new ZvInhaltRow(
            "Wochenstunden des Stütz- und Förderunterrichts vor Ausbildungsaufnahme", zv, LuvInhaltTypen.Foerderstunden, 100, 100);
        var faecherSFU = new ZvInhaltRow(
            "Fächer des Stütz- und Förderunterrichts vor Ausbildungsaufnahme", zv, LuvInhaltTypen.ZuvFoerderangebotAngebote, 100, 100);
        var zeterSFU = new ZvInhaltRow(
            "Unterrichtszeiten des Stütz- und Förderunterrichts vor Ausbildungsaufnahme", zv, LuvInhaltTypen.FoerderungVonDatum, 100, 100);
        AfterZielvereinbarungFields.Add(stundenLuV);
        AfterZielvereinbarungFields.Add(stundenSFU);
        AfterZielvereinbarungFields.Add(faecherSFU);
        AfterZielvereinbarungFields.Add(zeterSFU);

        AfterZielvereinbarungFields.Add(new ZvHeaderRow("Aufgaben Team/Trägerpersonal", zv));
        // Team tables follow the order of Ausführende without the participant:
        // Ausbildungsbegleiter, Sozialpaedagoge, Lehrkraefte, Gemeinsame.
        foreach (var value in Ausführende.Where(x => x.id != AufgabenArten.Teilnehmer))
        {
            AfterZielvereinbarungFields.Add(CreateAufgabenField(value));
        }
    }

    /// <summary>
    /// Resulting order: the agreement and competence rows, the explanation row, the extension
    /// switch with its two dependent rows, and finally the step block.
    /// </summary>
    public override void CreateVerlaufSpecificZvFields()
    {
        CreateStartVerlaufZvFields();

        AfterZielvereinbarungFields.Add(
            new ZvInhaltRow("Ergänzende Erläuterungen: (insbes. bei drohendem Abbruch – einschl. der bisher erfolgten Aktivitäten, um den Abbruch zu vermeiden)",
                zv, LuvInhaltTypen.BeurteilungAusbilder, 80, 175));

        var bed = new ZvInhaltRow("Begründung", zv, LuvInhaltTypen.BegruendungFortsetzung, 100, 100);
        var datevonNext = new ZvDateRow("Verlängerung bis zum", zv, LuvInhaltTypen.VerlaengerungBis);
        // Option 1 shows no extra rows, option 2 shows the date and the reason, and option 3 shows
        // only the reason. The options reference the same row instances created above.
        var dateBeg = new ZvSwitchInhaltRow("Es wird eine Verlängerung der Teilnahme vorgeschlagen.", zv, LuvInhaltTypen.BeurteilungSonderpaedagoge,
            [
                new("Eine Verlängerung wird nicht vorgeschlagen.", 1, null),
                new("Es wird eine Verlängerung der Teilnahme vorgeschlagen.", 2, [datevonNext, bed]),
                new("Die Teilnahme an der Maßnahme soll vorzeitig beendet werden.", 3, [bed])
            ], 22, 100);


        // The date and reason rows are also added directly after the switch row, so the list holds
        // the very instances the options refer to.
        AfterZielvereinbarungFields.Add(dateBeg);
        AfterZielvereinbarungFields.Add(datevonNext);
        AfterZielvereinbarungFields.Add(bed);

        CreateSchrittZielerreichung();
    }

    /// <summary>
    /// Abschluss adds only the result row, keyed by zv.TvID; no Start or Verlauf rows and no
    /// Zeitraum row are created here.
    /// </summary>
    public override void CreateAbschlussSpecificZvFields()
    {
        ZielvereinbarungFields.Add(new ZvErgebnisRow("Aussagen zum Eingliederungsergebnis", zv, zv.TvID));
    }

    /// <summary>
    /// Adds nothing; for this type the competence rows are built in CreateStartVerlaufZvFields.
    /// </summary>
    public override void CreateKompetenzenFields(AufgabenData[] aufgaben)
    {
    }

    public override void CreateErgebnisFields()
    {
    }

    public void CreateStartVerlaufZvFields()
    {
        // Add additional fields
        ZielvereinbarungFields.Add(new ZvInhaltRow("Förderbedarf", zv, LuvInhaltTypen.Erlaeuterungen));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Ziel (Bildungsträger)", zv, LuvInhaltTypen.Probezeit));
        ZielvereinbarungFields.Add(new ZvInhaltRow("Notiz zum Maßnahmeziel", zv, LuvInhaltTypen.NotizZiel));
        // The Zeitraum row lives on zv and is created once. The handler is attached only at
        // creation, so later calls reuse the row without a second subscription. LoadAsync is not
        // awaited, so the row is added while loading may still be running.
        if (zv.ZeitraumRow == null)
        {
            zv.ZeitraumRow = new ZvFixedZeitraumRow("Zeitraum der Zielvereinbarung", zv, "Zeitraum");
            zv.ZeitraumRow.PropertyChanged += zv.ZeitraumChanged;
            zv.ZeitraumRow.LoadAsync();
        }

        ZielvereinbarungFields.Add(zv.ZeitraumRow);
        // The section header depends on the phase: a start LuV describes the starting situation,
        // any other LuV the progress since the previous LuV.
        KompetenzenFields.Add(new ZvHeaderRow(IsStartLuv
                                  ? "Darstellung der individuellen Ausgangssituation"
                                  : "Individuelle Verlaufs- und Erfolgskontrolle, Sachstand zu den Entwicklungsfortschritten (gegenüber der vorherigen LuV)",
            zv));

        var aufgaben = GetAufgaben();

        // With own competences, a cross-competence row comes first. When there are tasks, it holds
        // them converted with a null competence; otherwise it is an empty row without a header or
        // KompetenzID.
        if (HatEigeneKompetenzen)
        {
            if (aufgaben.Any())
            {
                KompetenzenFields.Add(new ZvDoubleRow
                {
                    Zv = zv,
                    KompetenzID = null,
                    Header = "Kompetenzübergreifende Aufgaben",
                    SharedSizeGroup = "SGAufgaben",
                    Aufgaben = aufgaben.Select(x => x.CreateRow(null, null, false)).ToArray()
                });
            }
            else
            {
                KompetenzenFields.Add(new ZvDoubleRow
                {
                    Zv = zv,
                    SharedSizeGroup = "SGAufgaben",
                    Aufgaben = new List<ZvAufgabenTableRow>()
                });
            }
        }


        // Adds one row per applicable competence. Its left and right sides store Einschätzung and
        // Förderbedarf texts for that competence, and its task list converts every task with this
        // competence's IDs.
        foreach (var kompetenz in AnwendbareKompetenzen)
        {
            // Both sides and the row share one size group per competence; for example, ID 12 gives
            // "K12".
            var sharedSizeGroup = $"K{kompetenz.ID}";
            var zeichenKomp = kompetenz.Bezeichnung;
            // Header uses only the first line of the name. For example, "Personale Kompetenz"
            // followed by Environment.NewLine and "Details" gives "Personale Kompetenz". The
            // search is ordinal on Environment.NewLine, which is "\r\n" on Windows.
            var firstLine = zeichenKomp.Contains(Environment.NewLine, StringComparison.Ordinal)
                ? zeichenKomp[..zeichenKomp.IndexOf(Environment.NewLine, StringComparison.Ordinal)]
                : zeichenKomp;
            var editHeader = "Bearbeiten: " + firstLine.TrimString(20);
            KompetenzenFields.Add(new ZvDoubleRow
            {
                Zv = zv,
                KompetenzID = kompetenz.ID,
                KompetenzEnumID = (Basiskompetenz?)kompetenz.EnumID,
                Header = firstLine,
                KompetenzBezeichnung = zeichenKomp,
                EditHeader = editHeader,
                LeftSide = new ZvFoerderbedarfRow("Einschätzung", zv, kompetenz.ID, kompetenz.EnumID, LuvTextTypen.Einschaetzung,
                    sharedSizeGroup),
                RightSide = new ZvFoerderbedarfRow("Förderbedarf", zv, kompetenz.ID, kompetenz.EnumID, LuvTextTypen.Foerderbedarf,
                    sharedSizeGroup),
                SharedSizeGroup = sharedSizeGroup,
                Aufgaben = aufgaben.Select(x => x.CreateRow(kompetenz.ID, kompetenz.EnumID, false)).ToList()
            });
        }
    }
}
