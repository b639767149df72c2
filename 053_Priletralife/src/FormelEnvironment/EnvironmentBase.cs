using evrilix.Reporting;
using evrilix.Reporting.DesignerExtensions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Priletra.life.FormelEnvironment
{
    /// <summary>
    /// Describes a class that contains all input variables for the formula calculation.
    /// </summary>
    [SuppressMessage("Performance", "CA1822:Member als statisch markieren", Justification = "<Ausstehend>")]
    public abstract class EnvironmentBase
    {
        // add your variables here

        /// <summary>
        /// Defines the return types of the calculation.
        /// </summary>
        public abstract System.Type ReturnType { get; }

        /// <summary>
        /// Declares the custom functions for use in the report designer and based on LlParamType.
        /// </summary>
        /// <param name="LL">Reference to the ListLabel object</param>
        public virtual void DeclareFunctions(ListLabel LL)
        {
            //Function so define parameter for DesignerFunction Object
            DesignerFunction function;
            //Function for TageGesamt
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "TageGesamt",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten Eintr\x00E4ge mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 1,
                MaximumParameters = 2,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Integer
            };
            // Counts the entries stored under the key named by Parameter1. The result stays 0 when
            // that key is missing from Variabledata. If Parameter2 is given but holds only spaces,
            // the key list ends up empty and the count is 0, not the total of all entries. Only a
            // null Parameter2 counts every entry.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Check ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter2 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // Splitting on a single space leaves empty parts where spaces are doubled or
                    // at the ends. For example, " K  Kk" gives "", "K", "", "Kk", and only "K" and
                    // "Kk" survive the check below.
                    foreach (string key in e.Parameter2.ToString().Split(' '))
                    {
                        // Trim only affects other whitespace, such as tabs, that sits inside a
                        // part. Matching against Symbol is an exact, case-sensitive string
                        // comparison, so "k" does not match "K". A key listed twice adds nothing,
                        // because each entry is tested once with Contains.
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsanzahl für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => keys.Contains(aw.Symbol)).Count();
                    }
                }
                else if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                {
                    //Anwesenheitsdaten aus dem Variant holen
                    var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                    //Anwesenheitsanzahl für den Teilnehmer zählen
                    e.ResultValue = anwesenheit.Count();
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufügen
            LL.DesignerFunctions.Add(function);

            //Function for TageMonat
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "TageMonat",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten Eintr\x00E4ge mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im Monat des \x00FCbergebenen Datums. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 2,
                MaximumParameters = 3,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Datum - Ein Datum, dessen Monat f\x00FCr die Ermittlung herangezogen wird, z.B. Intervall.ErsterTag, in einem monatlichen Leistungsfaktor f\x00FCr den zu berechnenden Monat", Type = LlParamType.Date },
                Parameter3 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Integer
            };
            // Counts entries in the calendar month of Parameter2. Parameter2 must box a DateTime,
            // or the cast throws. The time of day in Parameter2 is ignored, because only its year
            // and month are used.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter3 != null)
                {
                    //Liste der Anwesenheitsschlüssel creieren
                    LinkedList<string> keys = [];
                    // Same key parsing as in TageGesamt. A string that is not null but holds no
                    // keys yields 0.
                    foreach (string key in e.Parameter3.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Monat erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // The range is half-open, [first day, first day of next month). This keeps
                    // entries with a time of day on the last day of the month. For example, a date
                    // of 2024-02-20 gives 2024-02-01 <= Datum < 2024-03-01, which also covers 29
                    // February. AddMonths also handles the December to January rollover.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsanzahl für den Teilnehmer im Zeitraum zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis && keys.Contains(aw.Symbol)).Count();
                    }
                }
                else
                {
                    //Datumsintervall für Monat erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // Same month range as the keyed branch, so a call with and a call without keys
                    // cover the same days.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsanzahl für den Teilnehmer im Zeitraum zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis).Count();
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufügen
            LL.DesignerFunctions.Add(function);

            //Function for Tage
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "Tage",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten Eintr\x00E4ge mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im angegebenen Zeitraum. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 3,
                MaximumParameters = 4,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "DatumVon - Das Datum von dem aus die Anwesenheit ermittelt werden soll z.B. Intervall.ErsterTag", Type = LlParamType.Date },
                Parameter3 = { Description = "DatumBis - Das Datum bis zu dem die Anwesenheit ermittelt werden soll z.B. Intervall.LetzterTag", Type = LlParamType.Date },
                Parameter4 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Integer
            };
            // Counts entries between Parameter2 and Parameter3, with both ends included. Both
            // parameters must box DateTime values. If Von is later than Bis, nothing matches and
            // the result is 0.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter4 != null)
                {
                    //Liste der Anwesenheitsschlüssel creieren
                    LinkedList<string> keys = [];
                    // Empty parts from repeated spaces are dropped. If no key remains, nothing can
                    // match and the count is 0.
                    foreach (string key in e.Parameter4.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Bis is compared with <= including its time of day. If Bis is 2024-03-31
                    // 00:00, an entry stamped 2024-03-31 08:00 falls outside the range, while an
                    // entry stamped at midnight on that day is counted. This differs from the
                    // month functions, which use an exclusive upper bound.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsanzahl für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis && keys.Contains(aw.Symbol)).Count();
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Same inclusive bounds as the keyed branch, so both branches select the same
                    // dates.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsanzahl für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis).Count();
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufügen
            LL.DesignerFunctions.Add(function);

            //Function for PlanStunden
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "PlanStunden",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten PlanStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im angegebenen Zeitraum vorhandenen Eintr\x00E4gen. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 3,
                MaximumParameters = 4,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "DatumVon - Das Datum von dem aus die Anwesenheit ermittelt werden soll z.B. Intervall.ErsterTag", Type = LlParamType.Date },
                Parameter3 = { Description = "DatumBis - Das Datum bis zu dem die Anwesenheit ermittelt werden soll z.B. Intervall.LetzterTag", Type = LlParamType.Date },
                Parameter4 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals PlanMinuten over the inclusive date range and converts the sum to hours by
            // dividing by 60.0. The value is therefore fractional. For example, 90 + 45 minutes
            // gives 135 / 60.0 = 2.25. The default 0 remains when the data key is missing.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob wir Anwesenheitsschlüssel gegeben haben
                if (e.Parameter4 != null)
                {
                    //Liste der Anwesenheitsschlüssel creieren
                    LinkedList<string> keys = [];
                    // Parsing of the key list is identical in every function. An all-blank string
                    // leaves the list empty, and the sum is then 0.
                    foreach (string key in e.Parameter4.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Inclusive upper bound, compared with its time of day, as in Tage.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //planstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis && keys.Contains(aw.Symbol)).Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // With no keys, every entry in the range contributes its PlanMinuten.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //planstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis).Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for PlanStundenMonat
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "PlanStundenMonat",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten PlanStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im Monat des \x00FCbergebenen Datums vorhandenen Eintr\x00E4gen. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 2,
                MaximumParameters = 3,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Datum - Ein Datum, dessen Monat f\x00FCr die Ermittlung herangezogen wird, z.B. Intervall.ErsterTag, in einem monatlichen Leistungsfaktor f\x00FCr den zu berechnenden Monat", Type = LlParamType.Date },
                Parameter3 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals PlanMinuten in the calendar month of Parameter2 and returns hours. For
            // example, 4 entries of 480 minutes give 1920 / 60.0 = 32.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob wir Anwesenheitsschlüssel erhalten haben
                if (e.Parameter3 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // Only non-blank parts become keys. Comparison with Symbol is exact and
                    // case-sensitive.
                    foreach (string key in e.Parameter3.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Monat bauen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // The upper bound is exclusive: the first day of the following month. For
                    // example, a date of 2024-12-10 gives 2024-12-01 <= Datum < 2025-01-01.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Schauen ob der Key für das Variant mit den Daten vorhanden ist.
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //planstunden im Zeitraum für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis && keys.Contains(aw.Symbol)).Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Monat bauen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // Same half-open month range as the keyed branch.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Schauen ob der Key für das Variant mit den Daten vorhanden ist.
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //planstunden im Zeitraum für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis).Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for PlanStundenGesamt
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "PlanStundenGesamt",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten PlanStunden in den Eintr\x00E4gen mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 1,
                MaximumParameters = 2,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals PlanMinuten over all stored entries, with no date filter, and divides by
            // 60.0. For example, 30 minutes gives 0.5. An empty entry list gives 0.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter2 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // A null Parameter2 means all entries. A blank one means no matching key,
                    // which gives 0.
                    foreach (string key in e.Parameter2.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Planstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => keys.Contains(aw.Symbol)).Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Planstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Select(aw => aw.PlanMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for AwStunden
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "AwStunden",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten AwStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im angegebenen Zeitraum vorhandenen Eintr\x00E4ge. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 3,
                MaximumParameters = 4,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "DatumVon - Das Datum von dem aus die Anwesenheit ermittelt werden soll z.B. Intervall.ErsterTag", Type = LlParamType.Date },
                Parameter3 = { Description = "DatumBis - Das Datum bis zu dem die Anwesenheit ermittelt werden soll z.B. Intervall.LetzterTag", Type = LlParamType.Date },
                Parameter4 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals AwMinuten over the inclusive date range Parameter2 to Parameter3 and returns
            // hours by dividing by 60.0. For example, 150 minutes gives 2.5.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter4 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // The same key parsing as the other functions, so the same key string behaves
                    // alike in every function.
                    foreach (string key in e.Parameter4.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Bis is compared with <= including its time of day. Entries later on that day
                    // than Bis are excluded.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis && keys.Contains(aw.Symbol)).Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Without keys, all entries in the range are summed.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis).Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for AwStundenMonat
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "AwStundenMonat",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten AwStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im Monat des \x00FCbergebenen Datums vorhandenen Eintr\x00E4gen. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 2,
                MaximumParameters = 3,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Datum - Ein Datum, dessen Monat f\x00FCr die Ermittlung herangezogen wird, z.B. Intervall.ErsterTag, in einem monatlichen Leistungsfaktor f\x00FCr den zu berechnenden Monat", Type = LlParamType.Date },
                Parameter3 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals AwMinuten in the calendar month of Parameter2 and returns hours. The day and
            // time of day of Parameter2 do not matter.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter3 != null)
                {
                    //Liste mit Anwesenheitsschlüsseln füllen
                    LinkedList<string> keys = [];
                    // Blank parts are skipped. Duplicate keys do not double-count entries.
                    foreach (string key in e.Parameter3.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // The month starts on day 1 and the upper bound is exclusive, so entries on
                    // the last day are kept whatever their time of day.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis && keys.Contains(aw.Symbol)).Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // Same month range as the keyed branch.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis).Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for AwStundenGesamt
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "AwStundenGesamt",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten AwStunden in den Eintr\x00E4gen mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 1,
                MaximumParameters = 2,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals AwMinuten over all entries, with no date filter, in hours. For example, 45 +
            // 45 minutes gives 1.5.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter2 != null)
                {
                    //Liste mit Anwesenheitsschlüsseln erstellen
                    LinkedList<string> keys = [];
                    // A null Parameter2 sums everything. A blank string yields 0.
                    foreach (string key in e.Parameter2.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => keys.Contains(aw.Symbol)).Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //awstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Select(aw => aw.AwMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for FehlStunden
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "FehlStunden",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten FehlStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im angegebenen Zeitraum vorhandenen Eintr\x00E4ge. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 3,
                MaximumParameters = 4,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "DatumVon - Das Datum von dem aus die Anwesenheit ermittelt werden soll z.B. Intervall.ErsterTag", Type = LlParamType.Date },
                Parameter3 = { Description = "DatumBis - Das Datum bis zu dem die Anwesenheit ermittelt werden soll z.B. Intervall.LetzterTag", Type = LlParamType.Date },
                Parameter4 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals FehlMinuten over the inclusive date range and returns hours. For example, 20
            // + 25 minutes gives 0.75.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter4 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // Only non-blank parts become keys, matched exactly against Symbol.
                    foreach (string key in e.Parameter4.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Inclusive upper bound compared with its time of day, unlike the month
                    // functions.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis && keys.Contains(aw.Symbol)).Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = (System.DateTime)e.Parameter2;
                    // Without keys, every entry in the range contributes its FehlMinuten.
                    System.DateTime Bis = (System.DateTime)e.Parameter3;
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum <= Bis).Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufügen
            LL.DesignerFunctions.Add(function);

            //Function for FehlStundenMonat
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "FehlStundenMonat",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten FehlStunden der mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln im Monat des \x00FCbergebenen Datums vorhandenen Eintr\x00E4gen. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 2,
                MaximumParameters = 3,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Datum - Ein Datum, dessen Monat f\x00FCr die Ermittlung herangezogen wird, z.B. Intervall.ErsterTag in einem monatlichen Leistungsfaktor f\x00FCr den zu berechnenden Monat", Type = LlParamType.Date },
                Parameter3 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals FehlMinuten in the calendar month of Parameter2 and returns hours.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter3 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // Same parsing as elsewhere. A non-null string with no keys gives 0.
                    foreach (string key in e.Parameter3.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // Half-open month range. For example, a date of 2024-01-31 gives 2024-01-01 <=
                    // Datum < 2024-02-01.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis && keys.Contains(aw.Symbol)).Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Datumsintervall für Zeitraum erstellen
                    System.DateTime Von = new(((System.DateTime)e.Parameter2).Year, ((System.DateTime)e.Parameter2).Month, 1);
                    // Same range as the keyed branch.
                    System.DateTime Bis = Von.AddMonths(1);
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => aw.Datum >= Von && aw.Datum < Bis).Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufuegen
            LL.DesignerFunctions.Add(function);

            //Function for FehlStundenGesamt
            function = new()
            {
                GroupName = "Priletra-Funktionen",
                FunctionName = "FehlStundenGesamt",
                Description = "Ermittelt die Anzahl der in der Anwesenheitsliste erfassten FehlStunden in den Eintr\x00E4gen mit dem \x00FCbergebenen Anwesenheitsschl\x00FCsseln. Wenn die Anwesenheitsschl\x00FCssel weggelassen wird, ergibt die Funktion die Summe aller Eintragungen.",
                MinimalParameters = 1,
                MaximumParameters = 2,
                Parameter1 = { Description = "Teilnehmer.Anwesenheitsdaten", Type = LlParamType.Variable },
                Parameter2 = { Description = "Anwesenheitsschl\x00FCssel - Ein String von durch Leerzeichen getrennten Anwesenheitsschl\x00FCsseln z.B. \"\"K K. Kk\"\")", Type = LlParamType.String },
                ResultType = LlParamType.Double
            };
            // Totals FehlMinuten over all entries, with no date filter, in hours. The default 0
            // remains when Parameter1 names no stored key.
            function.EvaluateFunction += delegate (object sender, EvaluateFunctionEventArgs e)
            {
                //Standardanzahl setzen
                e.ResultValue = 0;
                //Prüfen ob Anwesenheitsschlüssel übergeben wurden
                if (e.Parameter2 != null)
                {
                    //Liste der Anwesenheitsschlüssel erstellen
                    LinkedList<string> keys = [];
                    // A null Parameter2 means all entries. A blank one means none.
                    foreach (string key in e.Parameter2.ToString().Split(' '))
                    {
                        if (!string.IsNullOrWhiteSpace(key)) keys.AddLast(key.Trim());
                    }
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Where(aw => keys.Contains(aw.Symbol)).Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
                else
                {
                    //Prüfen ob der Key für die Daten im Variant vorhanden ist
                    if (Variabledata.ContainsKey(e.Parameter1?.ToString()))
                    {
                        //Anwesenheitsdaten aus dem Variant holen
                        var anwesenheit = (IEnumerable<FormelAnwesenheit>)Variabledata[e.Parameter1.ToString()];
                        //Anwesenheitsfehlstunden für den Teilnehmer zählen
                        e.ResultValue = anwesenheit.Select(aw => aw.FehlMinuten).Sum() / 60.0;
                    }
                }
            };
            //Funktion zur DesignerFunctions Liste hinzufügen
            LL.DesignerFunctions.Add(function);
        }
        /// <summary>
        /// Variabledata dictionary used as a container for the variants to return the attendance entries of a participant
        /// </summary>
        public Dictionary<string, object> Variabledata = [];
    }
}
