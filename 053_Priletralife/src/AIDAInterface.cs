/*
 * Drives four operations on participant and attendance data: loading participants for a period,
 * writing the selected ones to a semicolon-separated file, importing time records from files and
 * saving attendances. Each public operation method first sets a busy text and resets
 * LastException. It then runs its work through ThreadHelper.BeginAsyncThenDispatcher. The
 * completion handler clears the busy state, shows a dialog when an error is reported and answers
 * the caller through the Action<bool> callback. The shared state is the participant list _Personen
 * and the time list _Zeiten. The load and import methods clear these lists before the background
 * work starts, and the Personen and Zeiten properties hand out array copies of them.
 */
using Priletra.common;
using System.Collections.Generic;
using System.Data.Common;
using System;
using System.Data;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Infrastructure.Extensions;
using System.Threading.Tasks;
using static Priletra.common.MainClass;

namespace Priletra.life
{
    public partial class AIDAInterface : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Participants from the last load. The list is cleared at the start of each
        /// LoadingPersonen call and is otherwise exposed only as array copies through Personen.
        /// </summary>
        private readonly List<AidaTn> _Personen = new List<AidaTn>();

        /// <summary>
        /// Customer numbers shown in the load warning about several active measures. Null means
        /// there is nothing to report, and LoadingPersonen resets it to null before each run.
        /// </summary>
        private IEnumerable<string> FehlerKdnr;
        /// <summary>
        /// Error of the most recent background operation, taken from the completion handler's
        /// argument. Each operation resets it to null before it starts.
        /// </summary>
        private Exception LastException;

        private readonly Raldero.Components.Threading.DelayedSubProcess UpdatePersonen;
        public AIDAInterface()
        {
            // Raises the notifications for the participant list, its count and HasPersonenToExport
            // as one delayed process; UpdateZeiten below does the same for Zeiten and ZeitenCount.
            UpdatePersonen = new Raldero.Components.Threading.DelayedSubProcess(
                Raldero.Infrastructure.Threading.ProcessExecutionMode.Single,
                () =>
                {
                    Changed(nameof(Personen));
                    Changed(nameof(PersonenCount));
                    Changed(nameof(HasPersonenToExport));
                }, StdMaxDelay: int.MaxValue);
            UpdateZeiten = new Raldero.Components.Threading.DelayedSubProcess(
               Raldero.Infrastructure.Threading.ProcessExecutionMode.Single,
               () =>
               {
                   Changed(nameof(Zeiten));
                   Changed(nameof(ZeitenCount));
               }, StdMaxDelay: int.MaxValue);

        }

        /// <summary>
        /// One participant row for export. The setters normalise pasted text, and the getters pass
        /// each value through TrimString with a length of 20 or 30 before it is displayed or
        /// written.
        /// </summary>
        public class AidaTn : Raldero.Components.UI.ViewModelBase
        {
            /// <summary>
            /// Back reference used only to refresh the owner's HasPersonenToExport. If it is left
            /// null, toggling Export updates just this row.
            /// </summary>
            public AIDAInterface Parent;
            public int TvID { get => _TvID; set => _TvID = value; }

            private int _TvID;
            private string _AIDAZuordnung;

            public string AIDAZuordnung { get => _AIDAZuordnung; set => _AIDAZuordnung = value; }

            /// <summary>
            /// Beabsichtigtes Exportieren.
            /// </summary>
            public bool Export { get => _Export; 
                set {
                    _Export = value;
                    Changed(nameof(Export));
                    Parent?.Changed(nameof(HasPersonenToExport));
                } 
            }
            public string KdNr
            { 
                get => _KdNr.TrimString(20);
                // Keeps only the first entry of a multi-line or semicolon-separated value, trimmed
                // and upper-cased. For example, " ab12 ;XY" becomes "AB12". This also keeps the
                // export separator out of the field. A null value stays null because ?. skips the
                // rest of the chain.
                set => _KdNr = value?.Replace(Environment.NewLine, ";").Split(';')[0].Trim().ToUpper();
            }
            public string Nachname
            { 
                get => _Nachname.TrimString(30);
                // Same first-entry rule as KdNr but without upper-casing, which likewise keeps ';'
                // out of the exported name.
                set => _Nachname = value?.Replace(Environment.NewLine, ";").Split(';')[0].Trim();
            }
            public string Vorname
            { 
                get => _Vorname.TrimString(30);
                set => _Vorname = value?.Replace(Environment.NewLine, ";").Split(';')[0].Trim();
            }


            /// <summary>
            /// Rows start selected for export.
            /// </summary>
            private bool _Export = true;
            private string _KdNr;
            private string _Nachname;
            private string _Vorname;

            public string Name
            {
                get
                {
                    var n = $"{Nachname}, {Vorname}";
                    if (n.Length <= 20)
                        return n;
                    // The second rule applies when the surname plus ", " is at most 18 characters.
                    // For example, "Schneider" and "Maximiliane" give a 22-character string; 22 -
                    // 11 = 11, so the result is "Schneider., M". A longer surname falls through to
                    // the initial-first form, which is cut by TrimString(20).
                    if (n.Length - Vorname.Length <= 18)
                        return $"{Nachname}., {Vorname.Substring(0, 1)}";
                    return $"{Nachname.Substring(0, 1)}., {Vorname}".TrimString(20);
                }
            }

            protected override bool ChangeTrackingEnabled => false;
        }
        private readonly Raldero.Components.Threading.DelayedSubProcess UpdateZeiten;
        private readonly List<AIDATime> _Zeiten = new List<AIDATime>();

        /// <summary>
        /// Returns a copy so callers can keep enumerating while the list is cleared or refilled; a
        /// List&lt;T&gt; throws if it changes during enumeration.
        /// </summary>
        public IEnumerable<AidaTn> Personen => _Personen.ToArray();
        public int PersonenCount => _Personen.Count;
        // Analyse
        public void LoadingPersonen(ZeitraumType Zeitraum, Action<bool> CallBack)
        {

            // Rejects a missing bound or an end before the start; equal bounds are accepted. The
            // method returns here before SetBusy, so there is no busy state to clear.
            if (!Zeitraum.Von.HasValue || !Zeitraum.Bis.HasValue || Zeitraum.Bis < Zeitraum.Von)
            {
                Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Analyse fehlgeschlagen", "Es wird ein gültiger Zeitraum benötigt.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None, null);
                CallBack(false);
                return;
            }


            SetBusy("Personen werden abgerufen...");

            LastException = null;
            FehlerKdnr = null;

            // Cleared before the background work starts, so a failed load does not leave rows from
            // an earlier period.
            _Personen.Clear();
            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher((zr) =>
            {
                LoadPersonen(zr);
                return null;
            },
            (ResultObj) =>
            {
                // The completion argument is treated as the exception raised by LoadPersonen; null
                // means the work finished without throwing.
                LastException = (Exception)ResultObj;
                ClearBusy();
                if (LastException != null)
                {
                    Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Analyse fehlgeschlagen", "Die Daten konnten nicht analysiert werden. Die Fehleranalyse enthält evtl. detailliertere Angaben. Wenden Sie sich ggfs. an den Support.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, LastException);
                    CallBack(false);
                    return;
                }

                // Checked only after the exception case, so a load that threw never shows this
                // warning. Distinct lists each flagged number once.
                if (FehlerKdnr != null)
                {
                    Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Analyse fehlgeschlagen", $"Es wurden mehrere aktive Maßnahmen bei Teilnehmern mit {FehlerKdnr.Count().SelectCase("", "der Kundennummer", "den Kundennummern")}{FehlerKdnr.Count().SelectCase("", " gefunden. ", " gefunden: " + Environment.NewLine)}{string.Join(", ", FehlerKdnr.Distinct())}", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None, null);
                    CallBack(false);
                    return;
                }

                CallBack(true);
            }, Zeitraum);
        }

        /// <summary>
        /// False for an empty list. Each row's Export setter raises the change for this property
        /// through Parent.
        /// </summary>
        public bool HasPersonenToExport => _Personen.Any(x => x.Export);
        [Serializable]
        class ExceptionHandledException : Exception
        {
            public ExceptionHandledException(string message) : base(message)
            {
            }

            public ExceptionHandledException(Exception ex) : base("", ex)
            {
            }
        }
        /// <summary>
        /// Writes the rows marked for export as KdNr;Nachname;Vorname;Name;TvID;AIDAZuordnung, one
        /// row per line. A line break is written before every row except the first, so the file has
        /// no trailing newline and is empty when nothing is selected. The obj argument is the file
        /// name passed through the thread helper, and an existing file is overwritten.
        /// </summary>
        private void ExportPersonen(object obj)
        {
            using (var file = new System.IO.StreamWriter(obj.ToString()))
            {
                var first = true;
                foreach (var Teilnehmer in Personen.Where(x => x.Export).ToArray())
                {
                    if (!first)
                        file.WriteLine();
                    first = false;
                    file.Write(Teilnehmer.KdNr);
                    file.Write(";");
                    file.Write(Teilnehmer.Nachname);
                    file.Write(";");
                    file.Write(Teilnehmer.Vorname);
                    file.Write(";");
                    file.Write(Teilnehmer.Name);
                    file.Write(";");
                    file.Write(Teilnehmer.TvID);
                    file.Write(";");
                    file.Write(Teilnehmer.AIDAZuordnung);
                }
                file.Flush();
                file.Close();
            }
        }
        // Eintragen
        public void ExportingPersonen(string Filename, Action<bool> Callback)
        {
            SetBusy("Exportiere Personen");
            LastException = null;
            // Runs ExportPersonen off the dispatcher with Filename as its state. Any exception,
            // for example from opening the file, comes back as the completion argument and leads
            // to the error dialog and Callback(false).
            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher((fn) =>
            {
                ExportPersonen(fn);
                return null;
            },
            (ResultObj) =>
            {
                LastException = (Exception)ResultObj;
                ClearBusy();

                if (LastException != null)
                {
                    Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Fehler beim Speichern", "Beim Speichern der Exportdaten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, LastException);
                    Callback(false);
                    return;
                }

                Callback(true);
            }, Filename);
        }

        public IEnumerable<AIDAInterface.AIDATime> Zeiten => _Zeiten.ToArray();
        public int ZeitenCount => _Zeiten.Count;
        // Importieren
        private async Task<object> ImportFilesAsync(object Filenames)
        {
            // Imports the files one by one in the given order and stops at the first one that
            // fails. A false result or an exception yields (false, file name, exception), where
            // the exception is null for a plain false. Only when every file succeeds is (true,
            // null, null) returned. The state must be a string[] at runtime because of this cast.
            foreach (var Filename in (string[])Filenames)
            {
                Exception Exception = null;
                if (! await Task.Run(() =>
                {
                    try
                    {
                        return ImportZeiten(Filename);
                    }
                    catch (Exception ex)
                    {
                        // The exception is captured into the closure instead of being rethrown, so
                        // it reaches the dialog together with the name of the failing file.
                        Exception = ex;
                        return false;
                    }
                }))
                    return new Tuple<bool,string,Exception>(false, Filename, Exception);
            }
            return new Tuple<bool,string,Exception>(true,null,null);
        }

        public void ImportingZeiten(IEnumerable<string> Filenames, Action<bool> Callback)
        {
            SetBusy("Importiere Zeiten");
            LastException = null;
            // Times from an earlier import are dropped before any file is read, so the list holds
            // only data from this call's files.
            _Zeiten.Clear();
            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher( ImportFilesAsync,
            (ResultObj) =>
            {
                var ok = false;
                var Filename = string.Empty;
                // A tuple carries the per-file outcome. Any other result is treated as an
                // exception raised outside the per-file handling, and in that case ok stays false.
                if (ResultObj is Tuple<bool,string,Exception>)
                {
                    var fw = (ResultObj as Tuple<bool,string,Exception>);
                    ok = fw.Item1;
                    Filename = fw.Item2;
                    LastException = fw.Item3;
                }
                else
                    LastException = (Exception)ResultObj;
                ClearBusy();
                // A file whose import returned false without an exception shows no dialog but
                // still leads to Callback(false).
                if (LastException != null)
                {
                    Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Fehler beim Öffnen", $"Beim Öffnen der Importdaten \"{Filename}\" trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, LastException);
                }

                Callback(ok);
            }, Filenames);
        }
        // Anwesenheiten setzen
        public void SettingAnwesenheiten(Action<bool> Callback)
        {
            SetBusy("Anwesenheiten werden gespeichert...");
            LastException = null;
            // Runs SetAnwesenheiten with no state; as in the other operations, a thrown exception
            // becomes the completion argument.
            Raldero.Components.Threading.ThreadHelper.BeginAsyncThenDispatcher((x) =>
            {
                SetAnwesenheiten();
                return null;
            },
            (ResultObj) =>
            {
                LastException = (Exception)ResultObj;
                ClearBusy();

                if (LastException != null)
                {
                    // An exception that was created but never thrown has a null StackTrace, so its
                    // message is shown directly. A thrown one gets the generic text, with the
                    // details left to the error analysis.
                    if (LastException.StackTrace == null)
                        Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Fehler beim Import", "Beim Setzen der Anwesenheiten trat ein Fehler auf. " + LastException.Message, Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, LastException);
                    else
                    Raldero.Components.Dialogs.Msg.Show("CSV-Assistent", "Fehler beim Import", "Beim Setzen der Anwesenheiten trat ein Fehler auf. Die Fehleranalyse gibt Ausschluss über die Ursache.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, LastException);
                    Callback(false);
                    return;
                }

                Callback(true);
            }, null);
        }

        protected override bool ChangeTrackingEnabled => false;

        /// <summary>
        /// One imported time record. Name shortens the display name with the same three rules as
        /// AidaTn.Name, but works on the raw Nachname and Vorname without the 30-character cap.
        /// </summary>
        public class AIDATime
        {
            public int? TnID { get; set; }
            public int TvID { get; set; }
            public string Nachname { get; set; }
            public string Vorname { get; set; }
            public string AIDAZuordnung { get; set; }
            /// <summary>
            /// Volle Lange, gekürzte Namen
            /// </summary>
            public string Name
            {
                get
                {
                    var n = $"{Nachname}, {Vorname}";
                    if (n.Length <= 20)
                        return n;
                    if (n.Length - Vorname.Length <= 18)
                        return $"{Nachname}., {Vorname.Substring(0, 1)}";
                    return $"{Nachname.Substring(0, 1)}., {Vorname}".TrimString(20);
                }
            }
            /// <summary>
            /// Kundennummer, die später mitgegeben werden muss.
            /// </summary>
            public string KdNr { get; set; }
            /// <summary>
            /// Auftragsnummer (MA TN)
            /// </summary>
            public int? AuftragID { get; set; }
            /// <summary>
            /// Eindeutigen Kennzeichnung des zu importierenden Anwesenheitstyp
            /// </summary>
            public int AnwesenheitsID { get; set; }
            public DateTime Datum { get; set; }
            public int Minuten { get; set; }
            public string Anwesenheit { get; set; }
            public string Stunden { get; set; }
        }
    }
}
