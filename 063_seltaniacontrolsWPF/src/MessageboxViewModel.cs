/*
 * Backs a message box: it stores caption, detail text, icon, contact fields and the content,
 * command parameter and default or cancel flag of up to three buttons, and derives visibilities
 * from them. Setting Exception triggers GenerateErrorCode, which hashes the exception into a
 * prefixed six-digit code and starts CheckErrorSolution. That looks the code up in a remote XML
 * alias file on a worker thread, stores the match in ErrorSolution and sets HasSolution on the UI
 * dispatcher. A match marked ignorable also sets the owning Msg's Result to Ok and DialogResult to
 * true. IsErrorReport and IsExceptionAnalyzer cannot both be true after either setter runs.
 */
#pragma warning disable 1591

namespace seltania.controlsWPF
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    using DevExpress.Mvvm;
    using DevExpress.Xpf.Core;

    using Raldero.Infrastructure.Extensions;

    using Msg = Raldero.Infrastructure.Msg;

    public class MessageboxViewModel : ViewModelBase, Raldero.Infrastructure.Interfaces.ISupportLoadingDecorator
    {
        /// <summary>
        /// The Msg that owns this view model; it must be set before an ignorable solution is found,
        /// because CheckErrorSolution writes Result and DialogResult to it on the UI thread.
        /// </summary>
        internal Msg Parent;

        /// <summary>
        /// Visible only when a solution was found and neither report mode is on; HasSolution,
        /// IsErrorReport and IsExceptionAnalyzer each raise its change so the binding re-reads it.
        /// </summary>
        public System.Windows.Visibility SolveButtonVisibility
        {
            get { return (this.HasSolution && !this.IsErrorReport && !this.IsExceptionAnalyzer).ToVisibility(); }
        }

        public bool HasSolution
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                // The callback runs only when the value actually changes, so setting the same
                // HasSolution again raises nothing.
                SetValue(value, () =>
                {
                    this.RaisePropertiesChanged(
                        nameof(LinkListVisibility),
                        nameof(ErrorSolution),
                        nameof(SolveButtonVisibility));
                });
            }
        }

        /// <summary>
        /// Visible exactly when an Exception is set; both the Exception setter and HasSolution
        /// raise its change.
        /// </summary>
        public System.Windows.Visibility LinkListVisibility
        {
            get { return (this.HasExceptionVisibility == System.Windows.Visibility.Visible).ToVisibility(); }
        }

        public bool IsExceptionAnalyzer
        {
            get
            {
                return GetValue<bool>();
            }

            set
            {
                this.SetProperty(
                    () => this.IsExceptionAnalyzer,
                    value,
                    () =>
                    {
                        // Turning the analyzer on forces IsErrorReport off; turning it off leaves
                        // IsErrorReport as it is. Example: with IsErrorReport true, setting this
                        // to true sets IsErrorReport false, whose callback computes true for this
                        // property, an unchanged value, so SetProperty skips its callback and the
                        // chain ends.
                        this.IsErrorReport = !value && this.IsErrorReport;

                        this.RaisePropertyChanged(nameof(SolveButtonVisibility));
                    });
            }
        }

        public bool IsErrorReport
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                this.SetProperty(
                    () => this.IsErrorReport,
                    value,
                    () =>
                    {
                        // Same rule from the other side: a true report clears IsExceptionAnalyzer,
                        // a false one leaves it alone.
                        this.IsExceptionAnalyzer = !value && this.IsExceptionAnalyzer;
                        this.RaisePropertyChanged(nameof(SolveButtonVisibility));
                    });
            }
        }

        /// <summary>
        /// Read-only; only GenerateErrorCode assigns _Number, and it is null while no Exception is
        /// set.
        /// </summary>
        public string Number
        {
            get { return this._Number; }
        }

        public bool HasNumber
        {
            get { return !string.IsNullOrEmpty(this._Number); }
        }

        public System.Windows.Visibility NumberVisibility
        {
            get { return this.HasNumber.ToVisibility(); }
        }

        /// <summary>
        /// Rebuilds Number from the current Exception and starts the solution lookup, or clears
        /// Number when Exception is null; the three Number properties are raised in both cases.
        /// </summary>
        private void GenerateErrorCode()
        {
            if (this.Exception != null)
            {
                var Checksum = -1;

                try
                {
                    // Null parts concatenate as empty strings, so exceptions without a target site
                    // or stack trace still hash. Math.Abs throws OverflowException for
                    // int.MinValue, which the catch turns into the fallback code.
                    Checksum =
                        Math.Abs(
                            (this.Exception.Source
                             + this.NormalizedStrackTrace(this.Exception.StackTrace)
                             + this.NormalizedStrackTrace(this.Exception.GetBaseException()?.StackTrace)
                             + this.Exception.TargetSite?.Name
                             + this.Exception.TargetSite?.DeclaringType?.Name)
                            .GetHashCode());

                    // Maps any non-negative hash onto 100000..999999 so the code always has six
                    // digits. Example: hash -1234567 gives 1234567, 1234567 % 900000 = 334567,
                    // plus 100000 = 434567.
                    Checksum = (Checksum % 900000) + 100000;
                }
                catch( Exception )
                {
                    // Fallback when hashing fails; it stays inside the same six-digit range.
                    Checksum = 999999;
                }

                string Shortcut = null;

                try
                {
                    // Reads the AssemblyMetadata entry keyed "Shortcut" from the assembly that
                    // declares the base exception's throwing method; any reflection failure is
                    // swallowed and leaves Shortcut null.
                    Shortcut = (this.Exception.GetBaseException()
                                ?? this.Exception)?.TargetSite?.Module?.Assembly?.GetCustomAttributes()
                                ?.OfType<AssemblyMetadataAttribute>()
                                .FirstOrDefault(x => x.Key == "Shortcut")?.Value;
                }
                catch( Exception )
                {
                }

                if( string.IsNullOrEmpty(Shortcut) )
                {
                    // Default prefix whenever the assembly has no such entry or TargetSite is
                    // null.
                    Shortcut = "XZ";
                }

                // Prefix followed by the six-digit checksum, e.g. prefix AB and checksum 434567
                // give AB434567; this string is both the shown Number and the lookup key.
                var FinalizedErrorCode = $"{Shortcut}{Checksum.ToString(@"000000")}";

                // Starts the lookup without awaiting it, so Number is set and announced before any
                // result arrives; each new Exception starts another lookup.
                this.CheckErrorSolution(FinalizedErrorCode);

                this._Number = FinalizedErrorCode;
            }
            else
            {
                this._Number = null;
            }

            this.RaisePropertiesChanged(nameof(Number), nameof(HasNumber), nameof(NumberVisibility));
        }

        /// <summary>
        /// Replaces the current database name with a fixed placeholder so a database name inside a
        /// trace does not change the checksum; null or empty traces and an unset database name pass
        /// through unchanged.
        /// </summary>
        private string NormalizedStrackTrace(string Stacktrace)
        {
            if( !string.IsNullOrEmpty(Stacktrace) && !string.IsNullOrEmpty(Msg.DbName) )
            {
                return Stacktrace.Replace(Msg.DbName, DbNamePlaceHolder);
            }

            return Stacktrace;
        }

        public ErrorSolution ErrorSolution
        {
            get
            {
                return GetValue<ErrorSolution>();
            }
            set
            {
                SetProperty(() => this.ErrorSolution, value);
            }
        }

        /// <summary>
        /// Runs the lookup on a pool thread; being async void, it cannot be awaited by
        /// GenerateErrorCode.
        /// </summary>
        private async void CheckErrorSolution(string FinalizedErrorCode)
        {
            await Task.Run(() =>
            {
                // Replaced by an empty instance first, so a previous solution is dropped while the
                // lookup runs; this change notification is raised on the worker thread.
                this.ErrorSolution = new ErrorSolution();
                var ErrorSolution = this.ErrorSolution;

                // CheckErrorCode fills the instance through ref, and it is assigned back to the
                // property afterwards.
                this.ErrorSolutionFound = this.CheckErrorCode(FinalizedErrorCode, ref ErrorSolution);

                this.ErrorSolution = ErrorSolution;

                if( this.ErrorSolutionFound )
                {
                    // Ignorable matches answer the message box as Ok through Parent's Result and
                    // DialogResult, on the UI thread and without user action.
                    if( this.ErrorSolution.IsIgnorableInUI )
                    {
                        var RequestedMsgResult = Raldero.Infrastructure.Msg.MsgResult.Ok;
                        var RequestedDlgResult = true;

                        // Parent and HasSolution are UI-bound, so both are posted to the
                        // dispatcher; Application.Current must exist at that point.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(
                            new Action(
                                () =>
                                {
                                    this.Parent.Result = RequestedMsgResult;
                                    this.Parent.DialogResult = RequestedDlgResult;
                                }));
                    }

                    // HasSolution is set in both outcomes, which also re-raises ErrorSolution,
                    // LinkListVisibility and SolveButtonVisibility.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.HasSolution = true; }));
                }
                else
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.HasSolution = false; }));
                }
            });
        }

        /// <summary>
        /// Passes on the current ErrorSolution, which holds found values only after a successful
        /// lookup.
        /// </summary>
        internal void SolveError() { this.ShowErrorSolutionWindow(this.ErrorSolution); }

        private void ShowErrorSolutionWindow(ErrorSolution ErrorSolution)
        {
            // Sends a generic message through the default DevExpress messenger, which delivers it
            // to recipients registered for that message type; the callback ignores any reply.
            Messenger.Default.Send(
                new Priletra.common.GenericMessage<ErrorSolution>(
                    ErrorSolution,
                    Priletra.common.GenericMessageTypes.ShowErrorSolutionWindow,
                    this.MsgResultCallback));
        }

        private void MsgResultCallback(object Parameter) { }

        /// <summary>
        /// Returns true and fills ErrorSolution only for a matching Map entry; network, parse and
        /// missing-attribute errors are swallowed and yield false, leaving the instance empty.
        /// </summary>
        private bool CheckErrorCode(string            FinalizedErrorCode,
                                    ref ErrorSolution ErrorSolution)
        {
            try
            {
                using( var Client = new WebClient() )
                {
                    // When no data address is configured, the data address, link pattern and info
                    // address on Msg are set to built-in defaults, which later lookups reuse.
                    if( string.IsNullOrEmpty(Msg.PriletraInfoDataUrl) )
                    {
                        Msg.PriletraInfoDataUrl = "https://errorhelp.example/Data/Alias.xml";
                        Msg.PriletraInfoLinkSchema = "https://errorhelp.example/#{0}";
                        Msg.PriletraInfoUrl = "https://errorhelp.example/";
                    }

                    // Loads the alias file synchronously and takes the first Map whose Name starts
                    // with the code, so Name AB434567-IGN matches code AB434567; a Map without a
                    // Name attribute throws and ends the lookup as not found.
                    var Alias = (from x in XDocument.Load(Msg.PriletraInfoDataUrl).Elements("CatapultAliasFile")
                                        .Elements("Map")
                                 where x.Attribute("Name").Value.StartsWith(FinalizedErrorCode)
                                 select x).FirstOrDefault();

                    if( Alias != null )
                    {
                        // The Link attribute fills the {0} slot of the link pattern.
                        ErrorSolution.SolutionLink = string.Format(
                            Msg.PriletraInfoLinkSchema,
                            Alias.Attribute("Link").Value);

                        ErrorSolution.DocumentNo = Alias.Attribute("ResolvedId").Value;
                        ErrorSolution.ErrorCode = FinalizedErrorCode;
                        // A Name ending in -IGN marks the solution as ignorable, which makes
                        // CheckErrorSolution answer the message box automatically.
                        ErrorSolution.IsIgnorableInUI = Alias.Attribute("Name").Value.EndsWith("-IGN");

                        return true;
                    }
                }
            }
            catch( Exception )
            {
            }

            return false;
        }

        public string Comment
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.Comment, value);
            }
        }

        /// <summary>
        /// True only when no global address is set on Msg, so the field is editable just then.
        /// </summary>
        public bool EMailIsEnable
        {
            get { return string.IsNullOrWhiteSpace(Msg.EMail); }
        }

        public string EMail
        {
            // A global address on Msg takes precedence over a locally entered one.
            get { return !string.IsNullOrWhiteSpace(Msg.EMail) ? Msg.EMail : this._EMail; }
            set
            {
                // The value is kept both in the property store and in _EMail, because the getter
                // reads _EMail.
                this.SetProperty(() => this.EMail, value);
                this._EMail = value;
                this.RaisePropertyChanged(nameof(EMail));
            }
        }

        public string Phone
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.Phone, value);
            }
        }

        public string Icon
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.Icon, value);
            }
        }

        public System.Windows.DataTemplate IconTemplate
        {
            get
            {
                return GetValue<System.Windows.DataTemplate>();
            }
            set
            {
                SetProperty(() => this.IconTemplate, value);
            }
        }

        public string Caption
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.Caption, value);
            }
        }

        public string DetailText
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.DetailText, value);
            }
        }

        public string FehlerErzeuger
        {
            get
            {
                return GetValue<string>();
            }
            set
            {
                SetProperty(() => this.FehlerErzeuger, value);
            }
        }

        public Exception Exception
        {
            get
            {
                return GetValue<Exception>();
            }
            set
            {
                // Setting a new Exception refreshes the exception-dependent visibilities and
                // regenerates the error code, which also restarts the solution lookup; setting the
                // same exception again does nothing.
                SetProperty(
                    () => this.Exception,
                    value,
                    () =>
                    {
                        this.RaisePropertyChanged(nameof(this.LinkListVisibility));
                        this.RaisePropertyChanged(nameof(this.HasExceptionVisibility));
                        this.GenerateErrorCode();
                    });
            }
        }

        public System.Windows.Visibility HasExceptionVisibility
        {
            get { return (this.Exception != null).ToVisibility(); }
        }

        public ExceptionItem SelectedErrorItem
        {
            get
            {
                return GetValue<ExceptionItem>();
            }
            set
            {
                SetProperty(() => this.SelectedErrorItem, value);
            }
        }

        /// <summary>
        /// Each of the three buttons has a plain stored visibility, content, command parameter,
        /// default flag and cancel flag; the command parameter is the MsgResult that button
        /// reports.
        /// </summary>
        public System.Windows.Visibility Button1Visibility
        {
            get
            {
                return GetValue<System.Windows.Visibility>();
            }
            set
            {
                SetProperty(() => this.Button1Visibility, value);
            }
        }

        public System.Windows.Visibility Button2Visibility
        {
            get
            {
                return GetValue<System.Windows.Visibility>();
            }
            set
            {
                SetProperty(() => this.Button2Visibility, value);
            }
        }

        public System.Windows.Visibility Button3Visibility
        {
            get
            {
                return GetValue<System.Windows.Visibility>();
            }
            set
            {
                SetProperty(() => this.Button3Visibility, value);
            }
        }

        public object Button1Content
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                SetProperty(() => this.Button1Content, value);
            }
        }

        public object Button2Content
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                SetProperty(() => this.Button2Content, value);
            }
        }

        public object Button3Content
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                SetProperty(() => this.Button3Content, value);
            }
        }

        public Raldero.Infrastructure.Msg.MsgResult Button1CommandParameter
        {
            get
            {
                return GetValue<Raldero.Infrastructure.Msg.MsgResult>();
            }
            set
            {
                SetProperty(() => this.Button1CommandParameter, value);
            }
        }

        public Raldero.Infrastructure.Msg.MsgResult Button2CommandParameter
        {
            get
            {
                return GetValue<Raldero.Infrastructure.Msg.MsgResult>();
            }
            set
            {
                SetProperty(() => this.Button2CommandParameter, value);
            }
        }

        public Raldero.Infrastructure.Msg.MsgResult Button3CommandParameter
        {
            get
            {
                return GetValue<Raldero.Infrastructure.Msg.MsgResult>();
            }
            set
            {
                SetProperty(() => this.Button3CommandParameter, value);
            }
        }

        public bool Button1IsDefault
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button1IsDefault, value);
            }
        }

        public bool Button2IsDefault
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button2IsDefault, value);
            }
        }

        public bool Button3IsDefault
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button3IsDefault, value);
            }
        }

        public bool Button1IsCancel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button1IsCancel, value);
            }
        }

        public bool Button2IsCancel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button2IsCancel, value);
            }
        }

        public bool Button3IsCancel
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetProperty(() => this.Button3IsCancel, value);
            }
        }

        /// <summary>
        /// Fixed at construction from DateTime.Now, in local time.
        /// </summary>
        public DateTime MessageTime
        {
            get { return this._MessageTime; }
        }

        public bool IsBusy
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                SetValue(value);
            }
        }
        public object BusyContent
        {
            get
            {
                return GetValue<object>();
            }
            set
            {
                SetValue(value);
            }
        }

        /// <summary>
        /// BusyContent is set before IsBusy so the text is in place when the busy state shows;
        /// ClearBusy leaves the text until the next SetBusy.
        /// </summary>
        public void SetBusy(string Text)
        {
            this.BusyContent = Text;
            this.IsBusy = true;
        }

        public void ClearBusy() { this.IsBusy = false; }

        /// <summary>
        /// Re-announces the report flags and solution state so bindings re-read them, without
        /// changing any value.
        /// </summary>
        internal void Refresh()
        {
            this.RaisePropertiesChanged(
                nameof(IsErrorReport),
                nameof(IsExceptionAnalyzer),
                nameof(ErrorSolution),
                nameof(SolveButtonVisibility));
        }

        /// <summary>
        /// Starts empty; the setter can replace the whole collection, which raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<ExceptionItem> Errors { get; set; } = new ObservableCollection<ExceptionItem>();
        private          bool       _IsErrorReport;
        private readonly DateTime   _MessageTime = DateTime.Now;
        private          string     _Number;
        /// <summary>
        /// Replaces Msg.DbName inside stack traces before hashing; changing it changes the codes of
        /// traces that contain the database name.
        /// </summary>
        private const    string     DbNamePlaceHolder = "[DBNAME]";
        /// <summary>
        /// Written and read on the worker thread inside CheckErrorSolution.
        /// </summary>
        private          bool       ErrorSolutionFound;
        private          string     _EMail;
    }
}
