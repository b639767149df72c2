/*
 * Runs an ad-hoc report designer end to end against a small in-memory DataSet with two related
 * tables, which every session uses as its data provider. Projects are built in code, checked
 * against the session's data schema with Validate, converted to a classic project file, and then
 * searched for expected property lines. The table test follows the full sequence a host uses:
 * register a session with a manager, fetch it by id and principal, convert, append the project
 * JSON to the converted text, save, dispose, and reopen the same file. The chart tests convert and
 * round-trip the JSON only. Each test instance gets its own temporary directory, which Dispose
 * deletes with everything written into it.
 */
using System.Data;
using System.Security.Principal;
using System.Text;
using evrilix.Reporting;
using evrilix.Reporting.AdhocDesign;
using evrilix.Reporting.AdhocDesign.Converter;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.SessionHandling;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;

namespace BackEnd.Tests.Part034;

public class AdhocDesignTests : IDisposable
{
    /// <summary>
    /// xUnit constructs the class once per test, so every test gets its own directory and the fixed
    /// file names used below never collide between tests.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("adhoc").FullName;
    /// <summary>
    /// Its name matches the Owner set in SessionOptions, so the manager hands the session back to
    /// this principal. The refusal test uses a principal with a different name.
    /// </summary>
    private static readonly IPrincipal User = new GenericPrincipal(new GenericIdentity("anna", "test"), null);

    /// <summary>
    /// Adds nothing and only gives the tests a concrete options type to construct.
    /// </summary>
    private class Options : AdhocDesignerSessionOptionsBase { }

    /// <summary>
    /// Builds the schema every test validates against: Kunden (Id, Name, Ort) and Auftraege
    /// (KundeId, Datum, Betrag), with one row each. The tables are joined by the relation
    /// Kunden2Auftraege. There is no Telefon column, which the failing-validation test depends on.
    /// </summary>
    private static IDataProvider Source()
    {
        var ds = new DataSet();
        var kunden = ds.Tables.Add("Kunden");
        kunden.Columns.Add("Id", typeof(int));
        kunden.Columns.Add("Name", typeof(string));
        kunden.Columns.Add("Ort", typeof(string));
        kunden.Rows.Add(1, "Berg", "Kiel");
        var auftraege = ds.Tables.Add("Auftraege");
        auftraege.Columns.Add("KundeId", typeof(int));
        auftraege.Columns.Add("Datum", typeof(DateTime));
        auftraege.Columns.Add("Betrag", typeof(decimal));
        auftraege.Rows.Add(1, new DateTime(2025, 3, 1), 120m);
        // The pie chart's SourceTablePath names this relation in parentheses after Auftraege, so
        // renaming it here breaks that path.
        ds.Relations.Add("Kunden2Auftraege", kunden.Columns["Id"], auftraege.Columns["KundeId"]);
        return new AdoDataProvider(ds);
    }

    /// <summary>
    /// Every call builds a fresh data provider. DefaultProjectType and DefaultProjectTitle decide
    /// what an empty or missing file opens as, and the first test reads that title back.
    /// </summary>
    private static Options SessionOptions(AdhocProjectType type) => new()
    {
        DesignerTitle = "Berichte", DataSource = Source(), DefaultProjectType = type, DefaultProjectTitle = "Neu", Owner = "anna",
    };

    /// <summary>
    /// The column argument makes the same project valid ("Name") or invalid ("Telefon"). The second
    /// column enables a table footer counting Id, which the converter turns into Count(Kunden.Id).
    /// The auto filter on Ort with data-source multi-value input is what produces a report
    /// parameter.
    /// </summary>
    private static SimpleTableProject TableProject(string column) => new()
    {
        Title = "Kundenliste",
        TableDefinition = new SimpleTable
        {
            SourceTablePath = "Kunden()",
            DataLines =
            [
                new TableLine
                {
                    ColumnDefinitions =
                    [
                        new DataColumnDefinitionText { TableName = "Kunden", ColumnName = column, HeaderColumnName = "Name", Width = 60 },
                        new DataColumnDefinitionNumeric { TableName = "Kunden", ColumnName = "Id", HeaderColumnName = "Nr.", Width = 40, TableFooterEnabled = true, TableFooter = new FooterColumnDefinition { Aggregate = AggregateFunctions.Count } },
                    ],
                },
            ],
            AutoFilterDefinitions = [new StringFilterDefinition { Caption = "Ort", Table = "Kunden", Column = "Ort", InputType = FilterInputTypes.Datasource_MultiValue }],
        },
    };

    /// <summary>The host's check before it saves: every identifier the project uses must be in the data schema.</summary>
    private static void Validate(AdhocProject project, DbStructure schema)
    {
        // Null identifiers are skipped. Each remaining one goes through GetColumnInfo with true,
        // and only a possible exception matters because the returned info is discarded. With the
        // Telefon column, that call throws with the name quoted.
        foreach (var id in project.ExtractUsedIdentifiers().Identifiers.Where(i => i != null))
            schema.GetColumnInfo(id, true);
    }

    [Fact]
    public void TableProjectIsConvertedSavedAndLoadedBackThroughASession()
    {
        var file = Path.Combine(_dir, "kunden.lst");
        var manager = new MemoryCacheBasedDesignerSessionManager();
        var created = new AdhocDesignerSessionFileBased(file, SessionOptions(AdhocProjectType.SimpleTable));
        manager.RegisterSession(created);
        // The session is fetched back through the manager with the owning principal, as a host
        // would, and that returned instance is used from here on.
        var session = manager.GetSession(created.SessionId, User);

        // Nothing exists at the file path yet, so the project comes from the defaults: the
        // SimpleTable type with the title "Neu".
        var fresh = AdhocObjectJsonSerializer.Instance.DecodeJson<AdhocProject>(session.GetProject());
        Assert.Equal("Neu", Assert.IsType<SimpleTableProject>(fresh).Title);

        var project = TableProject("Name");
        var schema = session.GetDataSchema();
        Validate(project, schema);

        var llFile = Path.Combine(_dir, "kunden.converted.lst");
        // CreateReportParameters is what lets the Ort auto filter become a report parameter, and
        // HasCreatedReportParameters confirms that it did.
        var context = new ProjectConverterContext(session.Options.GetDesignProvider(), schema, new ProjectConverterOutputOptions { CreateReportParameters = true });
        var result = session.GetJobProcessor().ConvertAdhocProject(project, llFile, context);
        Assert.True(result.HasCreatedReportParameters);

        // The converter's output is read as UTF-16. With another encoding, the Contains checks
        // would not find the property lines.
        var converted = File.ReadAllText(llFile, Encoding.Unicode);
        Assert.Contains("SubItems.0.TableId=Kunden", converted);
        Assert.Contains("Fields.0.Contents=Kunden.Name", converted);
        // The filter compares Ort with the generated parameter @param1 rather than with a fixed
        // value.
        Assert.Contains("Filter=(Kunden.Ort = @param1)", converted);
        Assert.Contains("Fields.1.Contents=Count(Kunden.Id)", converted);
        Assert.Contains("ReportParameters.0.Source.SortOrderId='Ort [+]'", converted);

        var json = AdhocObjectJsonSerializer.Instance.EncodeJson(project);
        // NewLine is set to CRLF so the lines the merge utility writes through this writer end in
        // CRLF.
        var writer = new StringWriter { NewLine = "\r\n" };
        writer.Write(converted);
        // Appends the project type code and the JSON after the classic text, so one file carries
        // both forms and a later load can recover the ad-hoc project.
        ProjectMergeUtil.ExtendClassicProjectWithAdhocProject(writer, project.ProjectTypeCode, json);
        // The session is disposed before a second session opens the same path.
        session.SaveProject(writer.ToString(), new SaveProjectContext(project));
        ((IDisposable)session).Dispose();

        // The SimpleChart default is chosen on purpose: getting SimpleTable back shows that the
        // stored project, not the default, decides the type.
        var reopened = new AdhocDesignerSessionFileBased(file, SessionOptions(AdhocProjectType.SimpleChart));
        Assert.Equal("SimpleTable", reopened.ProjectType);
        var loaded = Assert.IsType<SimpleTableProject>(AdhocObjectJsonSerializer.Instance.DecodeJson<AdhocProject>(reopened.GetProject()));
        Assert.Equal("Kundenliste", loaded.Title);
        // Checks that the derived column and filter classes survive the save and load, not only
        // their base types.
        Assert.IsType<DataColumnDefinitionNumeric>(loaded.TableDefinition.DataLines[0].ColumnDefinitions[1]);
        Assert.IsType<StringFilterDefinition>(Assert.Single(loaded.TableDefinition.AutoFilterDefinitions));
        reopened.Dispose();
    }

    [Fact]
    public void ChartProjectIsConvertedAndRoundTripsAsJson()
    {
        using var session = new AdhocDesignerSessionFileBased(Path.Combine(_dir, "umsatz.lst"), SessionOptions(AdhocProjectType.SimpleChart));
        var project = new SimpleChartProject
        {
            Title = "Umsatz",
            ChartDefinition = new PieChartDefinition
            {
                SourceTablePath = "Kunden();Auftraege(Kunden2Auftraege)",
                AxisX = new AxisDefinitionX { Content = "Auftraege.Datum", GroupingFunction = GroupingFunctions.Date_ByQuarter },
                AxisY = new AxisDefinitionY { Content = "Auftraege.Betrag", AggregateFunction = ChartAggregateFunctions.Sum },
                AutoFilterDefinitions = [],
                SegmentLabelPercent = true,
            },
        };
        var schema = session.GetDataSchema();
        Validate(project, schema);

        var llFile = Path.Combine(_dir, "umsatz.converted.lst");
        // Default output options are used: no report parameters are requested, and this chart has
        // no auto filters.
        var context = new ProjectConverterContext(session.Options.GetDesignProvider(), schema, new ProjectConverterOutputOptions());
        session.GetJobProcessor().ConvertAdhocProject(project, llFile, context);

        var converted = File.ReadAllText(llFile, Encoding.Unicode);
        Assert.Contains("ChartEngine.Type=PropertyChartEnginePie2D", converted);
        // Quarter grouping becomes the year plus a tenth of the quarter, so the one test order, in
        // the first quarter, lands on year + 0.1.
        Assert.Contains("ChartEngine.XAxis.Value=Year(Auftraege.Datum) + 0.1 * Quarter(Auftraege.Datum)", converted);
        Assert.Contains("ChartEngine.YAxis.Value=Sum(Auftraege.Betrag)", converted);
        Assert.Contains("Definition.Title.Contents=\"Umsatz\"", converted);

        // Encoding and then decoding as the base AdhocProject checks that the concrete chart
        // definition class and the grouping enum come back intact.
        var back = AdhocObjectJsonSerializer.Instance.DecodeJson<AdhocProject>(AdhocObjectJsonSerializer.Instance.EncodeJson(project));
        var pie = Assert.IsType<PieChartDefinition>(Assert.IsType<SimpleChartProject>(back).ChartDefinition);
        Assert.Equal(GroupingFunctions.Date_ByQuarter, pie.AxisX.GroupingFunction);
    }

    [Fact]
    public void BarChartWithRowDefinitionsGetsOneRowPerDefinition()
    {
        using var session = new AdhocDesignerSessionFileBased(Path.Combine(_dir, "balken.lst"), SessionOptions(AdhocProjectType.SimpleChart));
        var project = new SimpleChartProject
        {
            Title = "Umsatz",
            ChartDefinition = new BarChartDefinition
            {
                SourceTablePath = "Auftraege()",
                SubType = LineBarAreaChartSubTypes.Clustered,
                Enable3D = true,
                AxisX = new AxisDefinitionX { Content = "Auftraege.Datum", GroupingFunction = GroupingFunctions.Date_ByYear },
                AxisY = new AxisDefinitionY { Content = "Auftraege.Betrag", AggregateFunction = ChartAggregateFunctions.Sum, Label = "Umsatz" },
                AxisZ = new AxisDefinitionZ(),
                UseRowDefinitionsForZ = true,
                RowDefinitions =
                [
                    new RowDefinition { Caption = "Summe", Content = "Auftraege.Betrag", Aggregate = ChartAggregateFunctions.Sum },
                    new RowDefinition { Caption = "Anzahl", Content = "Auftraege.Betrag", Aggregate = ChartAggregateFunctions.Count },
                ],
                AutoFilterDefinitions = [],
            },
        };
        var llFile = Path.Combine(_dir, "balken.converted.lst");
        session.GetJobProcessor().ConvertAdhocProject(project, llFile, new ProjectConverterContext(session.Options.GetDesignProvider(), session.GetDataSchema(), new ProjectConverterOutputOptions()));

        var converted = File.ReadAllText(llFile, Encoding.Unicode);
        Assert.Contains("ChartEngine.Type=PropertyChartEngineBar3DExtendedBase", converted);
        Assert.Contains("ChartEngine.XRotation=30", converted);
        Assert.Contains("ChartEngine.YAxis.SourceMode=1", converted);
        Assert.Contains("ChartEngine.YAxis.Rows.0.Value=Sum(Auftraege.Betrag)", converted);
        Assert.Contains("ChartEngine.YAxis.Rows.1.Value=Count(Auftraege.Betrag)", converted);
        Assert.Contains("ChartEngine.YAxis.Rows.1.CoordinateLabel=\"Anzahl\"", converted);
        Assert.DoesNotContain("ChartEngine.YAxis.Rows.2.", converted);
    }

    [Fact]
    public void SessionWithoutDataSourceIsRefused()
    {
        // A valid options object with only DataSource cleared, so the constructor's refusal can
        // only come from that option.
        var options = SessionOptions(AdhocProjectType.SimpleTable);
        options.DataSource = null;
        // The constructor itself throws, and the message names the missing option.
        var ex = Assert.Throws<ArgumentException>(() => new AdhocDesignerSessionFileBased(Path.Combine(_dir, "z.lst"), options));
        Assert.Contains("DataSource", ex.Message);
    }

    [Fact]
    public void ProjectNamingAFieldTheSourceLacksFailsValidation()
    {
        using var session = new AdhocDesignerSessionFileBased(Path.Combine(_dir, "x.lst"), SessionOptions(AdhocProjectType.SimpleTable));
        // Telefon is not a column of Kunden, so GetColumnInfo throws inside Validate, and the
        // message quotes the unknown name.
        var ex = Assert.Throws<ListLabelException>(() => Validate(TableProject("Telefon"), session.GetDataSchema()));
        Assert.Contains("'Telefon'", ex.Message);
    }

    [Fact]
    public void SessionOfAnotherOwnerIsRefused()
    {
        var manager = new MemoryCacheBasedDesignerSessionManager();
        var session = new AdhocDesignerSessionFileBased(Path.Combine(_dir, "y.lst"), SessionOptions(AdhocProjectType.SimpleTable));
        manager.RegisterSession(session);
        var other = new GenericPrincipal(new GenericIdentity("bernd", "test"), null);
        // The manager compares the principal with the session's owner and throws.
        // Assert.Throws<Exception> requires exactly the base Exception type, not a subclass.
        Assert.Throws<Exception>(() => manager.GetSession(session.SessionId, other));
    }

    /// <summary>
    /// The recursive delete removes every file the test wrote into its directory.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);
}
