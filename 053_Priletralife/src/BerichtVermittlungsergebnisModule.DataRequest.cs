/*
 * Collects dated entries with a Vermittlungsart code and an optional Begründung for a report,
 * through two overridden entry points: one for the collective report and one for the single-person
 * report. Each entry point checks the template's Berichtsart and either fills
 * requestArgs.DtReportData through query helpers or reads rows from qa_diagnosendetail with a data
 * reader. It then projects every row into the private DataClass, passes that list to
 * CreateSampleData and sets IsDataReady. The collective path fetches a database transaction first
 * and runs a cleanup query on it in its finally block. The single path instead opens a read-only
 * UnitOfRepository. Both log failures with ExceptionMethods.ProcessError and rethrow them.
 */
#nullable enable

namespace Priletra.life
{
    using Raldero.Infrastructure.Logging;
    using System;
    using System.Data;
    using System.Linq;
    using System.Collections.Generic;
    using Microsoft.EntityFrameworkCore;

    /// <summary>
    /// Datenschnittstelle für das Formular BerichtVermittlungsergebnis
    /// </summary>
    public class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        #region public Methoden
                
        /// <summary>
        /// private DataClass
        /// </summary>
        class DataClass
        {
            /// <summary>
            /// Null when the source cell or property is null, because both the DataRow and the
            /// reader paths pass a DateTime? through.
            /// </summary>
            public DateTime? Vermittlungsdatum { get; set; }
            /// <summary>
            /// Raw Vermittlungsart code; the reader paths turn a null code into 0.
            /// </summary>
            public int VermittlungsartInt { get; set; }
            /// <summary>
            /// Display text for VermittlungsartInt, as returned by EnumFunctions.GetEnumDescription
            /// for the Vermittlungsarten type.
            /// </summary>
            public string? Vermittlungsart { get; set; }
            /// <summary>
            /// Filled from the "Begrung" column on the DataRow path and from Vermittlung_Begründung
            /// on the collective reader path; the single-report reader path leaves it null.
            /// </summary>
            public string? Begründung { get; set; }
            /// <summary>
            /// Controls whether the Begründung is shown. The DataRow paths set it to false for
            /// seven listed Vermittlungsart codes. The collective reader path always sets it to
            /// true, and the single-report reader path leaves the default of false.
            /// </summary>
            public bool Show_Begründung { get; set; }
        };

        #region private Methoden

        /// <summary>
        /// DataRequest für Sammelbericht
        /// </summary>
        /// <param name="requestArgs"></param>
        public override void DataRequest_Sammelbericht(DataRequestArgs requestArgs)
        {
            // The base implementation runs before any data is gathered, so whatever it sets up is
            // in place when DtReportData is filled below.
            base.DataRequest_Sammelbericht(requestArgs);

            // Starts empty so that CreateSampleData receives a list even if no branch adds rows.
            List<DataClass> dataList = [];

            // Declared outside the try so the finally block can reach it. It is still null there
            // if the failure happens before GetDbTransaktion returns.
            Q_Transaktion transaktion = null;

            try
            {
                // A template without a Berichtsart stops the request at once with a
                // QualiException, which the catch logs and rethrows.
                Berichtsart berichtsart = this.Report.Template.Berichtsart;
                if (null == berichtsart)
                { throw new QualiException("Die Berichtsanfrage wurde ohne Berichtsart angestossen"); }

                // The transaction belongs to the Berichtsart's internal DB context. A null result
                // is turned into an exception, so later code can rely on having a transaction.
                transaktion = Context.SessionContext.GetDbTransaktion(berichtsart.InternalDbContextId);
                if (null == transaktion)
                { throw new QualiException("Fehler beim Aufbau der Datenbankverbindung"); }

                // Assigned only in the branch that already has rows; the other branches use their
                // own local dialog variables.
                QqdlgSelection QQDialog;

                // Alle Personen errechnen, welche im QueryDialog angegeben wurden und alle Berichtselemente dieser Person erstellen

                // wenn ein Qquery in der Berichtsart definiert wurde und Sammelbericht, dann alle markierten Personen rausqueryen
                if (null != berichtsart.Qsquery)
                {
                    // The Berichtsart's own query and diagnosis view ids feed
                    // CreateBerichtsElements below.
                    Qquery childQQ = berichtsart.Qsquery;
                    string strDiagId = berichtsart.DiagnoseViewsId;
                    // (requestArgs.DtReportData.DataSet.Tables[0].Rows.Count == 0) bedeudetet, dass nur diejenigen ausgewaehlt werden sollen, die auch in die XML (Berichtsart) hineingeschrieben wurden.
                    if (requestArgs.DtReportData.DataSet.Tables[0].Rows.Count == 0)
                    {
                        //die zum Dialog gehoerende Query anlegen 
                        PredefinedExpressionInDD aPredefExp = new();
                        // The expression is named by the current database operation list and bound
                        // to this client context, so query helpers that need session data can
                        // resolve it.
                        aPredefExp.Name = DBStaticHelper.CurrentDataBaseOperationList_;
                        aPredefExp.ClientContextId = ClientContext.Id;

                        // Taken from the Berichtsart's query itself, not from a clone, so the flag
                        // change below stays on that shared dialog object.
                        QqdlgSelection QDlg = berichtsart.Qsquery.QQDialog.QqdlgSelection;
                        QDlg.EvaluateIndexOption = false; // nur wegen der eindeutigen Darstellung eine eindeutige Datenbank Query. Wegen der Leerzeichenkodierung durchsucht LIKE den und den Like%%%.

                        // aber: wichtig ist, dass die Ursprungperson in der Tabelle stehen bleibt!!!

                        this.CreateBerichtsElements(childQQ, requestArgs.DtReportData, QDlg, berichtsart.UrsprungsPersonQpiId, strDiagId, aPredefExp);

                        // Each row becomes one DataClass. For example, a row whose Vermittlungsart
                        // equals nurAufgenommen gets Show_Begründung false, while a code outside
                        // the seven listed values gets true. Field<int> throws on a DBNull
                        // Vermittlungsart cell, and the catch then logs and rethrows that error.
                        dataList = requestArgs.DtReportData.AsEnumerable().Select
                        (
                                datarow => new DataClass()
                                {
                                    Vermittlungsdatum = datarow.Field<DateTime?>("Datum"),
                                    Begründung = datarow.Field<string>("Begrung"),
                                    VermittlungsartInt = datarow.Field<int>("Vermittlungsart"),
                                    Vermittlungsart =
                                        Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(datarow.Field<int>("Vermittlungsart"),
                                                typeof(Raldero.Types.Enums.Vermittlungsarten)),
                                    Show_Begründung =
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlung ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.VermittlungOhneDDDvNotiz ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlungIchDDDv ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurAufgenommen ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneDDDvNotiz ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneVermittlung ? false :
                                        datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenMitVermittlung ? false :
                                        true,
                                }
                        ).ToList();

                        // ggf. füllen mit Probedaten
                        this.CreateSampleData(dataList, requestArgs.DtReportData.Report.Template);
                    }
                    else
                    {
                        // This branch works on the object returned by Clone instead of the
                        // Berichtsart's query when it builds elements for the preselected rows.
                        Qquery clonedQQuery = childQQ.Clone();

                        // Dialog settings of the cloned query are handed to
                        // RepeateForAllPredessors.
                        QQDialog = clonedQQuery.QQDialog.QqdlgSelection;

                        string strDiagnoseViewsIds = berichtsart.DiagnoseViewsId;

                        // Predefined Expression erstellen
                        PredefinedExpressionInDD aPredefExp = new();
                        // Set up the same way as in the empty-table branch: named after the
                        // current operation list and bound to the client context.
                        aPredefExp.Name = DBStaticHelper.CurrentDataBaseOperationList_;
                        aPredefExp.ClientContextId = ClientContext.Id;

                        // Origin person id and tenant id: the first feeds RepeateForAllPredessors,
                        // the second scopes the new filter line.
                        int qpdId = berichtsart.UrsprungsPersonQpiId;
                        int mId = Context.SessionContext.MandantenId;

                        // Filter für Fall/Abschluss zusammenstellen
                        var lastQFilter = DBForm.AddFilterLine(null, mId);
                        // Marks the line as the starting query. When the request has no
                        // fallAbschlussListFilter, the ?. leaves TransientFilter null instead of
                        // throwing.
                        lastQFilter.IsQuery = true;
                        lastQFilter.QueryDescription = "Anfangsquery";
                        lastQFilter.TransientFilter = requestArgs.RequestParameter.fallAbschlussListFilter?.Clone();

                        // The filter has to be registered on the request before
                        // RepeateForAllPredessors runs so that the element queries pick it up.
                        requestArgs.RequestParameter.AddTransientRootFilter(lastQFilter);

                        // Berichtselemente erstellen
                        RepeateForAllPredessors
                        (
                            clonedQQuery,
                            requestArgs.DtReportData,
                            QQDialog,
                            true,
                            qpdId,
                            strDiagnoseViewsIds,
                            aPredefExp
                        );

                        // wenn HTML und NB-Nb2, dann sortiere nach sortedbyTs 
                        bool bcleanup = requestArgs.RequestParameter.SortByTs;
                        // Only requests that sort by Ts run the two removal steps on the filled
                        // table before the changes are accepted.
                        if (requestArgs.RequestParameter.SortByTs)
                        {
                            this.RemoveNB7(requestArgs.DtReportData);
                            this.RemoveAb7(requestArgs.DtReportData);
                        }

                        // dies bezieht sich auf das Datatable und seine RowState. Somit braucht das kein Transact, wenn dies nur einmal an dieser Stelle gemacht wird.
                        // Aber Achtung, aufrufender Code muss auch Hasindifferentities auf false stellen.
                        requestArgs.DtReportData.DataSet.AcceptChanges();

                        // Same row projection as in the empty-table branch, applied after
                        // AcceptChanges so every row is in the Unchanged state.
                        dataList = requestArgs.DtReportData.AsEnumerable().Select
                        (
                                 datarow => new DataClass()
                                 {
                                     Vermittlungsdatum = datarow.Field<DateTime?>("Datum"),
                                     Begründung = datarow.Field<string>("Begrung"),
                                     VermittlungsartInt = datarow.Field<int>("Vermittlungsart"),
                                     Vermittlungsart =
                                         Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(datarow.Field<int>("Vermittlungsart"),
                                                 typeof(Raldero.Types.Enums.Vermittlungsarten)),
                                     Show_Begründung =
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlung ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.VermittlungOhneDDDvNotiz ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlungIchDDDv ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurAufgenommen ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneDDDvNotiz ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneVermittlung ? false :
                                         datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenMitVermittlung ? false :
                                         true,
                                 }
                        ).ToList();

                        // ggf. füllen mit Probedaten
                        this.CreateSampleData(dataList, requestArgs.DtReportData.Report.Template);
                        
                        // Writes back the SortByTs value captured right after
                        // RepeateForAllPredessors, so the caller sees it as it was before the
                        // cleanup step.
                        requestArgs.RequestParameter.SortByTs = bcleanup;
                    }
                }
                else // nicht Sammelbericht, sondern den Bericht über die aktuell markierte Person ausiefern
                {
                    // All progress setup below runs only when the progress service reports
                    // IsToken; without it the report is built with no progress display.
                    if (requestArgs.ProgressService.IsToken)
                    {
                        DevExpress.Mvvm.UI.ProgressPackage.WindowedProgressServiceViewModel wprog =
                            new();

                        // A fixed three-second estimate drives the progress range below.
                        TimeSpan estimatedLeft = new(0, 0, 3); // einfach mal Pi mal Daumen 3 sekunden

                        // The estimated-time text and the later Content both format a display-name
                        // pattern with Namesource.AsString and title-case the result in the
                        // session culture.
                        wprog.EstimatedTimeLeft = Context.SessionContext.CultureInfo.TextInfo.ToTitleCase(
                        String.Format(Context.SessionContext.CultureInfo, very.DisplayName.FmtReportBericht, this.Namesource.AsString));

                        wprog.TheaterMode = true;
                        wprog.WindowTitle = very.DisplayName.FmtReportBerichtErstellen;

                        // With a 3 s estimate, TotalMilliseconds is 3000, so the range runs from
                        // -3000 to 0 and the value starts at -3000, which shows an empty bar that
                        // fills toward zero.
                        requestArgs.ProgressService.Minimum = (double)(0 - estimatedLeft.TotalMilliseconds);
                        requestArgs.ProgressService.Maximum = (double)(0);

                        requestArgs.ProgressService.Value = (double)(0 - estimatedLeft.TotalMilliseconds); // "3 Sekunden"
                        requestArgs.ProgressService.IsIndeterminate = false;
                        requestArgs.ProgressService.Content = Context.SessionContext.CultureInfo.TextInfo.ToTitleCase(
                        String.Format(Context.SessionContext.CultureInfo, very.DisplayName.FmtReportBerichtWirdGeneriertFuer, this.Namesource.AsString));
                        
                        // Percentage display is off, so the progress window shows no computed
                        // percentage for this range.
                        wprog.EnablePercentageCompletion = false;

                        requestArgs.ProgressService.ServiceToken = requestArgs.ProgressService.ServiceToken;
                        // The cancel button follows the service token, and the view model further
                        // down receives that same token as its CancellationToken.
                        requestArgs.ProgressService.AdaptCancelButtonToCancellatioToken = true;
                        requestArgs.ProgressService.AllowCancelButtonTransformation = true;

                        wprog.CancellationToken = requestArgs.ProgressService.ServiceToken;
                        wprog.CancellationButtonContent = "Wird ausgeführt";

                        // The view model is attached only after all its settings are made, so the
                        // service receives the finished object.
                        requestArgs.ProgressService.ViewModel = wprog;

                        requestArgs.ProgressService.Result = null;
                        // Clears any earlier result and raises the result timeout to 5000 from the
                        // default 3000 mentioned in the note.
                        requestArgs.ProgressService.ResultTimeout = 5000; // Standardwert 3000 reicht bei vollem Textbaustein + 100 Vermittlungen an denselben nicht aus.
                    }

                    // Checked a second time so the content text is set again and ReportBusy(0) is
                    // sent right before the query starts.
                    if (requestArgs.ProgressService.IsToken)
                    {
                        requestArgs.ProgressService.Content = Context.SessionContext.CultureInfo.TextInfo.ToTitleCase(
                        String.Format(Context.SessionContext.CultureInfo, very.DisplayName.FmtReportBerichtWirdGeneriertFuer, this.Namesource.AsString));
                        requestArgs.ProgressService.ReportBusy(0);
                    }

                    // Vermittlungsbericht, es wird nur gewählte Person in der Liste Ausgabe gedruckt
                    // bei den Personen-Diagnosendetail sind noch die normalen Daten vorhanden

                    using IDataReader dataReader = DbA.DDTblAction.QueryDataFromSqlTable(Context.SessionContext.SqlTableAccess
                        , "Datum Datum, Begrung Begrung, Vermittlungsart Vermittlungsart"
                        , "qa_diagnosendetail"
                        // „Rechermal“ wird jetzt verwendet, dort sind die Angaben enthalten
                        , Context.SessionContext.SqlTempTableName);

                    // Null records from RecordsEnum are skipped. A null Vermittlungsart maps to
                    // code 0 both for the int and for the description lookup, and Show_Begründung
                    // is true for every row on this path.
                    dataList = Rec.RecordsEnum<QPersDetailViews>(Context.SessionContext.CultureInfo, dataReader, true).Where(dbrow => dbrow != null).Select
                        (
                         dbrow => new DataClass()
                         {
                             Vermittlungsdatum = dbrow.VermittlungsDatum,
                             Begründung = dbrow.Vermittlung_Begründung,
                             Show_Begründung = true,
                             VermittlungsartInt = dbrow.Vermittlungsart ?? 0,
                             Vermittlungsart =
                                 Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(dbrow.Vermittlungsart ?? 0,
                                        typeof(Raldero.Types.Enums.Vermittlungsarten), true),
                         }
                        ).ToList();

                    // ggf. füllen mit Probedaten
                    this.CreateSampleData(dataList, requestArgs.DtReportData.Report.Template);
                }

                // Reached only when no exception was thrown; it tells the caller that the
                // collected data can be used.
                requestArgs.RequestParameter.Result.IsDataReady = true;
            }
            catch (Exception exc)
            {
                // Logs under this module's name, then rethrows with throw; so the caller gets the
                // original exception and stack.
                ExceptionMethods.ProcessError(exc, nameof(BerichtVermittlungsergebnisModule));
                throw;
            }
            finally
            {
                // in code Nachher/Vorher -Runs aufgeräumt . Muss ja schliesslich irgendwo im DB-Stapel verankert sein.
                // Deleting current DB Operation List
                var DbaQuery = new B_DBAQuery_für_Löschen_Datenbanken();
                // Runs on success and on failure alike, so the cleanup query is always issued with
                // whatever transaction was obtained above.
                DbaQuery.ExecuteForTransaktion(transaktion);
            }
        }  

        /// <summary>
        /// DataRequest für Einzelbericht
        /// </summary>
        /// <param name="args"></param>
        public override void DataRequest_Einzelbericht(DataRequestArgs args)
        {
            // The base implementation runs first, as in the collective path.
            base.DataRequest_Einzelbericht(args);
            List<DataClass> dataList = [];

            // Read-only repository for this session, used for the marked-person lookup and the
            // Qqueries lookups, and disposed when the method returns.
            using var ur = UnitOfRepository.Create(UnitOfWorkModee.ReadOnly, Context.SessionContext.SessionId);

            // Datenschnittstelle für den PersDetail-Bericht. Einzelbericht => Person muss markiert sein.
            try
            {
                Berichtsart berichtsart = this.Report.Template.Berichtsart;
                if (null == berichtsart)
                    throw new QualiException("Die Berichtsanfrage wurde ohne Berichtsart angestossen");

                // Only a person that is marked, not deleted and still valid (gültig_bis null)
                // qualifies. Take(2) is enough to tell one marked person from several.
                var listPersQlId = ur.ForMandant.Persona.AsQueryable().Where
                    (
                        r => r.QPersönlichkeitsdaten.Gelöscht == false
                        &&
                        r.QPersönlichkeitsdaten.Merker == true
                        &&
                        r.gültig_bis == null
                    ).Select(s => s.QPersönlichkeitsdaten.Id).Take(2).ToList();  // wegen ambiguous columns

                // Appends to Namesource's existing list, so ids already in that list also count
                // toward the check below.
                foreach (int id in listPersQlId)
                { this.Namesource.WheresLeftOverQqlPersid.Add(id); }

                // Exactly one id must be present. For example, if three persons are marked and the
                // list was empty, Take(2) yields two ids, the count is 2 and the request fails; no
                // marked person gives 0 and fails too.
                if (this.Namesource.WheresLeftOverQqlPersid.Count != 1)
                {
                    // The message starts with a newline and names the report template title. It is
                    // also copied into DisplayText so the same text is shown to the user.
                    QualiException qe = new("\n" +
                        string.Format(Context.SessionContext.CultureInfo,
                                Ql.EbLang.MessageOnlyOnePersCanBeSelected.GetTranslation(),
                                this.Report.Template.Title));
                    qe.DisplayText = qe.Message;
                    throw qe;
                }

                // Index 0 is the only entry, because the check above allows exactly one.
                int qpersdetails_Id = this.Namesource.WheresLeftOverQqlPersid[0];

                // already ist filtered due to the qq_id-Condition of the queried persons
                int qbqqid = (int)berichtsart.QueryId;

                // wegen des lastQFilteres wird der TransientFilter direkt gesetzt
                DbQlFilter lastQFilter = DBForm.AddFilterLine(null, Context.SessionContext.MandantenId);
                // Same starting-query marking as in the collective path. The transient filter here
                // is built directly instead of being cloned from the request.
                lastQFilter.IsQuery = true;
                lastQFilter.QueryDescription = "Anfangsquery";
                // One Diagnosen entry on the Berichtsart's DiagnoseViewsId with the always-true
                // expression "1=1" and value 1, carrying the query id as a string in DuplikateId.
                lastQFilter.TransientFilter =
                    new DbQlFilter()
                    { // Für die Filterart und alles Weitere vgl. auch:
                      // C_Querybuilder.WriteFilterDefinitionToFilterString (DbQlFilter filter, SessionContext sessionCtx, bool asTransientFilterString)
                        Filterart = eFilterart.OneEntry
                    , Type = "Diagnosen"
                    , Id = berichtsart.DiagnoseViewsId
                    , Operator = eFilteroperator.Equals
                    , Expression = "1=1"
                    , Value = 1
                    , DuplikateId = berichtsart.QueryId.ToString()
                    };

                // Registered as a transient root filter before any query below is written or run.
                args.RequestParameter.AddTransientRootFilter(lastQFilter);

                QqdlgSelection QQDialog;

                // Alle Berichtselemente einsammeln für die Datenquelle Personendetailviews bzw. Diagnoseviews

                // if a Qquery is defined, then check if the Q-depend-flag is set
                // and if so, then repeat the actual report for the dependencies
                if (null != this.Namesource.AktuelleQuery)
                {
                    // Auftraggeberberichte: It is used as FROM-Table the Personendetailviews so the DutyField commutingPerson has no right field-name
                    this.Namesource.AktuelleQueryIsFromPersoDetails = true;
                    // The Berichtsart's query is the source for the dialog, the clone and every
                    // clone made again in the loop below.
                    Qquery childQQ = berichtsart.Qsquery;

                    // The dialog is read only when btl.IsNotNullOrWhiteSpace accepts the query's
                    // QQDialog; otherwise QDlg is null.
                    QqdlgSelection QDlg = btl.IsNotNullOrWhiteSpace(childQQ.QQDialog) ? childQQ.QQDialog.QqdlgSelection : null;

                    // The root condition is written into the object returned by Clone, not into
                    // the Berichtsart's query.
                    Qquery clonedQQuery = childQQ.Clone();

                    QQDialog = clonedQQuery.QQDialog.QqdlgSelection;

                    // Starting id list; the loop below appends every id read from qa_string_holder
                    // to it.
                    string strDiagnoseViewsIds = berichtsart.DiagnoseViewsId;
                    string strDiagnoseViewsIdsCloned;
                    // Query id whose parent chain is walked in the loop; it is set back to the
                    // Berichtsart's QueryId whenever the length limit is hit.
                    var lastqBqqid = qbqqid;
                    int datapump = 0;

                    // Predefined Expression erstellen
                    PredefinedExpressionInDD aPredefExp = new() { Name = "qa_current_database_operations" };

                    // Writes a root condition for the single marked person (qpersdetails_Id) into
                    // the clone and keeps the returned query.
                    clonedQQuery = C_Querybuilder.WriteConditionToROOT
                    (clonedQQuery, "zwo", qpersdetails_Id, Context.SessionContext.CultureInfo, true
                                // PredefExp wird nur in DBForm.GetSqlCondition benötigt wird bei Predef.-Ausdrücken benötigt, die SessionContext benötigen
                                , aPredefExp);

                    // Writes the conditioned query into the qa_string_holder table, limited by the
                    // application's iSammelberichtMax. The loop below reads its rows back.
                    Write__Query_To_DbTable
                    (
                        Context.SessionContext
                      , clonedQQuery
                      , true
                    ,
                    false
                        , "qa_string_holder"
                        , null
                        , this.Report.Applikation.iSammelberichtMax
                        , ""
                        // PredefExp wird nur in DBForm.GetSqlCondition benötigt wird bei Predef.-Ausdrücken benötigt, die SessionContext benötigen
                        , true
                        , aPredefExp
                    );

                    // Zu einzeln,kommaseparierten Strings zusammensetzen und Filter erstellen
                    // dataReader an dieser Stelle explizit wegen der 32K-Grenze.
                    bool isOver14K = false;

                    datapump = 0;
                    // Together with isOver14K, this makes the loop run at least once and again for
                    // each pass that reaches the length limit.
                    bool first = true;
                    string strDiagnoseViewsIdsOld = "";

                    // Der Strings kann die 14K Grenze überschreiten, dann muss nocheinmal gelooped werden und im QQuery muss
                    // die Datenpumpe inkrementiert werden. SQL 2000 ist hier auf 16K
                    while (first || isOver14K)
                    {
                        // Both flags are cleared at the start of each pass, so only a new limit
                        // hit in this pass can cause another one.
                        first = false;
                        isOver14K = false;

                        // für den nächsten Durchlauf bereitmachen
                        clonedQQuery = childQQ.Clone();
                        // The length test in the reader loop uses this copy, taken at the start of
                        // the pass, and not the string that grows during the pass.
                        strDiagnoseViewsIdsCloned = strDiagnoseViewsIds;

                        //gibt aber nur einen Datensatz zurück
                        using (var dataReader = DbA.DDTblAction.QueryDataFromSqlTable
                            (
                            Context.SessionContext.SqlTableAccess
                            , "qa_bez_wert ID, qa_int_description Beschreibung"
                            , "qa_string_holder"
                            , "(RTRIM  (qa_int_description)<>'') and qa_id_visible = 1" // where clause
                            , "1" // sort order field
                            , 0  // select only top x records
                            , false  // return unique records only?
                            ))
                        {
                            //richte die anfängliche Datenpumpe ein
                            var curQ = ur.ForMandant.Qqueries.Where(q => q.Id == lastqBqqid)
                                .Select(s => new { s.qq_ParentId, s.internal_type, s.internal_predecessor }).Take(1).Single();

                            // A null parent id counts as 0, which keeps lastRootQId at lastqBqqid.
                            decimal parentQqId = curQ.qq_ParentId ?? 0;
                            bool type = curQ.internal_type;
                            int predecessor = curQ.internal_predecessor;

                            // Take(1).Single() above throws when no query with that id exists, so
                            // lastqBqqid must name a stored query.
                            decimal lastRootQId = lastqBqqid;

                            // Only a query with a parent is walked. For example, query 20 with
                            // parent 10 first gives lastRootQId 10. If its internal_type is false
                            // and its predecessor is 7, the loop moves to 7 and stops there once 7
                            // has internal_type true.
                            if (parentQqId != 0)
                            {
                                lastRootQId = parentQqId;

                                // Follows predecessors while internal_type is false and the
                                // predecessor is not 0, so the query reached last supplies the
                                // DataPump.
                                while (type == false && predecessor != 0)
                                {
                                    // lastRootQId takes the id of the query loaded in this step.
                                    // The DataPump below is read from that query.
                                    lastRootQId = predecessor;
                                    curQ = ur.ForMandant.Qqueries.Where(q => q.Id == predecessor)
                                            .Select(s => new { s.qq_ParentId, s.internal_type, s.internal_predecessor }).Take(1).Single();
                                    type = curQ.internal_type;
                                    predecessor = curQ.internal_predecessor;
                                }
                            }
                                    
                            // Reads the DataPump of the query reached by the walk above. As
                            // before, Single throws when that id has no row.
                            datapump = ur.ForMandant.Qqueries.Where(q => q.Id == lastRootQId).Select(s => s.DataPump).Take(1).Single();

                            // Each reader row adds its trimmed ID followed by a comma. For
                            // example, starting from "3," and reading "5" gives "3,5,".
                            while (dataReader.Read())
                            {
                                // Past 14650 characters, Replace removes every occurrence of the
                                // previously read id followed by a comma. The current id is then
                                // appended, another pass is requested and the chain walk is reset
                                // to the Berichtsart's QueryId.
                                if (14650 < strDiagnoseViewsIdsCloned.Length)
                                {
                                    strDiagnoseViewsIds =
                                        strDiagnoseViewsIds.Replace(strDiagnoseViewsIdsOld + ",", "");
                                    strDiagnoseViewsIds += dataReader.GetValue(0).ToString().Trim() + ",";
                                    isOver14K = true;
                                    lastqBqqid = (int)berichtsart.QueryId;
                                    break;
                                }
                                strDiagnoseViewsIds += dataReader.GetValue(0).ToString().Trim() + ",";

                                // Remembers the id just appended so that a later pass reaching the
                                // limit can take it out again.
                                strDiagnoseViewsIdsOld = dataReader.GetValue(0).ToString().Trim();
                            } // while dataReader.Read()
                        } // using IDataReader ...

                        // Applied to the dialog of the Berichtsart's query, as in the collective
                        // path, before elements are created.
                        QDlg.EvaluateIndexOption = false;

                        // wichtig ist, dass die Ursprungperson in der Tabelle stehen bleibt!!!
                        this.CreateBerichtsElements(clonedQQuery, args.DtReportData, QDlg, berichtsart.UrsprungsPersonQpiId, strDiagnoseViewsIds, aPredefExp);
                    }

                    // Same row projection and Show_Begründung rule as in the collective report:
                    // the seven listed codes give false, every other code gives true.
                    dataList = args.DtReportData.AsEnumerable().Select
                    (
                            datarow => new DataClass()
                            {
                                Vermittlungsdatum = datarow.Field<DateTime?>("Datum"),
                                Begründung = datarow.Field<string>("Begrung"),
                                VermittlungsartInt = datarow.Field<int>("Vermittlungsart"),
                                Vermittlungsart =
                                    Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(datarow.Field<int>("Vermittlungsart"),
                                            typeof(Raldero.Types.Enums.Vermittlungsarten)),
                                Show_Begründung =
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlung ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.VermittlungOhneDDDvNotiz ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurVermittlungIchDDDv ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.nurAufgenommen ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneDDDvNotiz ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenOhneVermittlung ? false :
                                    datarow.Field<int>("Vermittlungsart") == (int)Raldero.Types.Enums.class_Vermittlungsart.AufgenommenMitVermittlung ? false :
                                    true,
                            }
                    ).ToList();

                    // ggf. füllen mit Probedaten
                    this.CreateSampleData(dataList, args.DtReportData.Report.Template);

                    // Set inside this branch; the shared assignment after the branches sets it
                    // again.
                    args.RequestParameter.Result.IsDataReady = true;
                }
                else // nicht Auftraggeber-Eineltefermittlung, sondern den Einzelbericht über die aktuell markierte Person ausiefern
                {
                    // Reads from SqlTableName, while the collective reader path reads from
                    // SqlTempTableName.
                    using var dataReader = DbA.DDTblAction.QueryDataFromSqlTable(
                         Context.SessionContext.SqlTableAccess
                         , "Datum Datum, Begrung Begrung, Vermittlungsart Vermittlungsart"
                         , "qa_diagnosendetail"
                        // „Rechermal“ wird jetzt verwendet, dort sind die Angaben enthalten
                        , Context.SessionContext.SqlTableName  // wenn NB umzu.. , dann sagt man Inhalte nicht aus Temp-Table
                        );

                    // Skips null records and maps a null Vermittlungsart to 0. Begründung and
                    // Show_Begründung are not set, so they stay null and false.
                    dataList = Rec.RecordsEnum<QPersDetailViews>(Context.SessionContext.CultureInfo, dataReader, true).Where(dbrow => dbrow != null).Select
                    (
                        dbrow => new DataClass()
                        {
                            Vermittlungsdatum = dbrow.VermittlungsDatum,
                            VermittlungsartInt = dbrow.Vermittlungsart ?? 0,
                            Vermittlungsart =
                                Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(dbrow.Vermittlungsart ?? 0,
                                        typeof(Raldero.Types.Enums.Vermittlungsarten), true),
                        }
                    ).ToList();

                    // ggf. füllen mit Probedaten
                    this.CreateSampleData(dataList, args.DtReportData.Report.Template);
                }

                // Reached after either branch has filled the list and called CreateSampleData.
                args.RequestParameter.Result.IsDataReady = true;
            }
            catch (Exception exc)
            {
                // Logs under the module name and rethrows unchanged. Unlike the collective path,
                // no cleanup query runs here.
                ExceptionMethods.ProcessError(exc, nameof(BerichtVermittlungsergebnisModule));
                throw;
            }
        }

        #endregion private Methoden
        #endregion public Methoden
    }
}
