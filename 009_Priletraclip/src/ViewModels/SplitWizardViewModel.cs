/*
 * Splits one PDF into several files in a folder the user picks. The wizard is set up with the page
 * count and by default splits into single pages, with one pattern covering every page. Patterns
 * are checked against the page count, and Finish must select an existing folder before Canceled
 * becomes false. Process then writes either one file per page or one file per pattern range, using
 * Aspose's PdfFileEditor. GetBulk and ParseToken turn the pattern strings into from/to page pairs.
 */
using Priletra.clip.Common;
using Priletra.clip.Controller;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.XtraEditors.DXErrorProvider;
using Priletra.clip.Interfaces;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.IO;
using Aspose.Pdf.Facades;
using System.Text.RegularExpressions;

using ViewModelBase = Priletra.clip.Common.ViewModelBase;

namespace Priletra.clip.ViewModels
{
    public class SplitWizardViewModel : ViewModelBase, ISupportServices
    {
        private readonly int PageCount;

        /// <summary>
        /// Stays true unless FinishCommandExecute receives a folder that exists.
        /// </summary>
        public bool Canceled { get; protected set; } = true;

        public SplitWizardViewModel(int PageCount)
        {
            this.PageCount = PageCount;
            // For a 12-page document the initial pattern is "1-12".
            PatternSource = new List<string> { $"1-{PageCount}" };
            SinglePages = true;
        }

        public string SaveToPath { get; set; }

        public IList PatternSource
        {
            get => GetValue<IList>();
            set { if (SetValue(value)) { RaisePropertyChanged(nameof(CanFinish)); } }
        }
        public bool SinglePages
        {
            get => GetValue<bool>();
            set { if (SetValue(value)) { RaisePropertyChanged(nameof(CanFinish)); } }
        }

        /// <summary>
        /// The wizard can finish when at least one string pattern exists or SinglePages is on.
        /// </summary>
        public bool CanFinish => PatternSource?.OfType<string>()?.Any() == true || SinglePages;

        private static PdfFileEditor _Editor;
        /// <summary>
        /// One editor is created lazily and shared by every wizard instance.
        /// </summary>
        private static PdfFileEditor Editor => _Editor ??= new();

        private RelayCommand<ValidationEventArgs> _ValidatePatternCommand;
        public RelayCommand<ValidationEventArgs> ValidatePatternCommand => _ValidatePatternCommand ??= new RelayCommand<ValidationEventArgs>(ValidatePatternCommandExecute);
        public void ValidatePatternCommandExecute(ValidationEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            if (e.Value is IList patterns)
            {
                var _patterns = patterns.OfType<string>();
                // Every number found in every pattern is compared with PageCount. With 10 pages,
                // "4-12" is rejected because 12 > 10. Numbers are not checked in any other way.
                if (_patterns is not null && _patterns.Any(x => NumberRegex.Matches(x).Cast<Match>().Any(y => int.Parse(y.Value) > this.PageCount)))
                {
                    e.IsValid = false;
                    e.ErrorType = ErrorType.Critical;
                    e.ErrorContent = LocalizationController.Instance.GetString(x => nameof(x.SplitWizardErrorOverPageCount));
                }
            }
        }

        private RelayCommand<CancelEventArgs> _FinishCommand;
        public RelayCommand<CancelEventArgs> FinishCommand => _FinishCommand ??= new RelayCommand<CancelEventArgs>(FinishCommandExecute);
        public void FinishCommandExecute(CancelEventArgs e)
        {
            if (Directory.Exists(SaveToPath))
            {
                FolderBrowserDialogService.StartPath = SaveToPath;
            }
            // If the dialog is dismissed or returns a path that does not exist, e.Cancel keeps the
            // wizard open and SaveToPath is left unchanged.
            if (FolderBrowserDialogService.ShowDialog() && Directory.Exists(FolderBrowserDialogService.ResultPath))
            {
                SaveToPath = FolderBrowserDialogService.ResultPath;
                Canceled = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        private IServiceContainer _serviceContainer;
        private IServiceContainer ServiceContainer => _serviceContainer ??= new ServiceContainer(this);
        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;
        /// <summary>
        /// Looks only in this view model's own container and uses the field directly, so it does
        /// not create the container.
        /// </summary>
        private IFolderBrowserDialogService FolderBrowserDialogService => _serviceContainer?.GetService<IFolderBrowserDialogService>(ServiceSearchMode.LocalOnly);

        private static readonly Regex NumberRegex = new Regex(@"\d+", RegexOptions.Compiled);
        public void Process(IDocumentProcessor Document)
        {
            var pageCounts = Document.PageCount;
            // Sets how many digits file numbers are padded to. With 120 pages every number is
            // padded to 3 digits, so page 7 is written as "_007".
            var length = pageCounts.ToString().Length;

            if (SinglePages)
            {
                // Pages are numbered from 1 in the order of the returned streams. Any existing
                // file with the same name is overwritten (FileMode.Create).
                var streams = Editor.SplitToPages(Document.TempFilepath);
                var i = 0;
                foreach (var stream in streams)
                {
                    i++;
                    var filename = Document.Filename + "_" + i.ToString().PadLeft(length, '0') + ".pdf";

                    var path = Path.Combine(SaveToPath, filename);
                    using (var file = new FileStream(path, FileMode.Create))
                    {
                        stream.WriteTo(file);
                        file.Close();
                        stream.Close();
                        stream.Dispose();
                    }
                }
            }
            else
            {
                // Materialized into an array so that the i-th stream returned by SplitToBulks can
                // be matched with the i-th range by index.
                var bulks = GetBulk().ToArray();

                var streams = Editor.SplitToBulks(Document.TempFilepath, bulks);
                var i = 0;
                foreach (var stream in streams)
                {
                    var bulk = bulks[i];
                    string filename;
                    // A single-page range such as {5,5} gives "name_05.pdf" for a 2-digit page
                    // count. A range {3,12} gives "name_03-12.pdf".
                    if (bulk.First() == bulk.Last())
                    {
                        filename = Document.Filename + "_" + bulk.First().ToString().PadLeft(length, '0') + ".pdf";
                    }
                    else
                    {
                        filename = @$"{Document.Filename}_{bulk.First().ToString().PadLeft(length, '0')}-{bulk.Last().ToString().PadLeft(length, '0')}.pdf";
                    }

                    var path = Path.Combine(SaveToPath, filename);
                    using (var file = new FileStream(path, FileMode.Create))
                    {
                        stream.WriteTo(file);
                        file.Close();
                        stream.Close();
                        stream.Dispose();
                        // Advanced only after the stream is written, so the next stream uses the
                        // next bulk.
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Patterns with no digits at all are skipped, so such a pattern produces no output file.
        /// </summary>
        private IEnumerable<int[]> GetBulk()
        {
            foreach (var token in PatternSource.OfType<string>())
            {
                if (!NumberRegex.IsMatch(token))
                {
                    continue;
                }
                yield return ParseToken(token);
            }
        }
        private int[] ParseToken(string token)
        {
            var matches = NumberRegex.Matches(token);
            // Exactly two different numbers form a range: "3-8" gives {3,8}. "4-4" and "7" both
            // give a single page, {4,4} and {7,7}. Any other count of numbers uses only the first,
            // so "1-3-5" gives {1,1}.
            if (matches.Count == 2 && matches[0].Value != matches[1].Value)
            {
                var from = int.Parse(matches[0].Value);
                var to = int.Parse(matches[1].Value);
                return new int[] { from, to };
            }
            else
            {
                // Tokens with no digits are skipped by GetBulk before reaching here.
                var i = int.Parse(matches[0].Value);
                return new int[] { i, i };
            }
        }
    }
}
