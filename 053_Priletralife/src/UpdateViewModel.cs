/*
 * View model that edits one update entry, a PriletraInstallations row, for the list held by
 * UpdatesPageViewModel. Almost every property reads and writes DbEntry directly and then raises
 * Changed. Requirements turns the comma-separated RequiredIDs into rows that point at other
 * updates in Parent.Updates, and it writes the rows' choices back as sorted, distinct IDs. The
 * ChangeLink command asks for or reuses the primary or alternate download URL, downloads the file
 * to a temp file and fills in hash, size and CRC, which CRCWarning then compares across the two
 * links. Produkt and Requirements read Parent, so it has to be assigned before they are used.
 */
extern alias updateclient;
using seltania.controlsWPF;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Cryptography;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.Setup.Helper.Update.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using Web = System.Web;

#nullable enable

namespace Priletra.life
{
    public class UpdateViewModel : Raldero.Components.UI.ViewModelBase
	{
		/// <summary>
		/// Owning page view model; its ProduktUpdates, OtherProdukte and Updates lists feed Produkt
		/// and Requirements.
		/// </summary>
		public UpdatesPageViewModel? Parent;

		/// <summary>
		/// Entity that the property getters and setters read and write, so it must be assigned
		/// before they are used.
		/// </summary>
		public PriletraInstallations DbEntry;

		/// <summary>
		/// Cached requirement rows behind Requirements, rebuilt whenever they no longer match
		/// DbEntry.RequiredIDs.
		/// </summary>
		public IEnumerable<OtherRequirementViewModel> _Requirements = Array.Empty<OtherRequirementViewModel>();

		/// <summary>
		/// Size and CRC of the alternate download are kept only in this view model and are never
		/// written to DbEntry.
		/// </summary>
		private long? _altGröße;

		private int? _altCRC;

		#region Local
		/// <summary>
		/// Built from MainModule's upload share path, the product and the version, so it follows
		/// changes to either property.
		/// </summary>
		internal string LocalFilesPath => $"{MainModule.MainFileshareUploadsPath}\\{Produkt}\\{Version}";

		public string UploadTooltip => "Lädt die Setups (.exe und .msi) aus dem Pfad \"" + LocalFilesPath + "\" auf den Server13 hoch.";
		#endregion

		#region Anzeige
		public string DisplayText => $"{Bezeichnung} ({Version})";
		#endregion

		#region Common
		public Raldero.Types.Enums.PlatformArchitektur Architektur
		{
            get => DbEntry.PlatformArchitektur;
            set
            {
                DbEntry.PlatformArchitektur = value;

                Changed(nameof(Architektur));
            }
        }

        public string Bezeichnung 
		{
            get => DbEntry.Bezeichnung;
            set
			{
				DbEntry.Bezeichnung = value;

				Changed(nameof(Bezeichnung));
			}
		}

        public string Produkt
        {
            get => DbEntry.Produkt;
            set
            {
                DbEntry.Produkt = value;

                // A MinVersion above the default is reset when no update of the new product has
                // that version, so it cannot point at a release of another product.
                if (MinVersion > new VersionType() && !(Parent.ProduktUpdates.Any(x => x.Version == MinVersion)))
                    MinVersion = new();

                Changed(nameof(Produkt));
                // Parent lists that depend on product names are told to refresh.
                Parent.Changed("OtherProdukte");
                Parent.Changed(nameof(UpdatesPageViewModel.ProduktUpdates));
            }
        }

        public DateTime? Datum
		{
			get => DbEntry.Freigabedatum;
            set
			{
				DbEntry.Freigabedatum = value;

				Changed(nameof(Datum));
			}
		}

        public VersionType Version
		{
			get => DbEntry.Version;
            set
			{
				DbEntry.Version = value;

				Changed(nameof(Version));
			}
		}

        public VersionType MinVersion
        {
            get => DbEntry.MinVersion;
            set
            {
                // A null value keeps the stored minimum version but still raises Changed, so
                // bindings read the kept value again.
                if (value != null)
                    DbEntry.MinVersion = value;

                Changed(nameof(MinVersion));
            }
        }

        public UpdateStatus Status
		{
            // Stored as an int in the entity and cast to the enum in both directions; Target and
            // Priorität work the same way.
            get => (UpdateStatus)DbEntry.Status;
            set
			{
				DbEntry.Status = (int)value;

				Changed(nameof(Status));
			}
		}

		public string? RegistryCondition
		{
            get => DbEntry.RegistryCondition;
            set
			{
				DbEntry.RegistryCondition = value;

				Changed(nameof(RegistryCondition));
			}
		}

        public IEnumerable<OtherRequirementViewModel> Requirements
		{
            get
			{
				// The cached rows are reused only when they are non-empty, still match the stored
				// ID string, have at most one row without a version, and end in that blank row
				// whenever other products exist; any other case rebuilds them.
				if (_Requirements != null && _Requirements.Any() && DbEntry.RequiredIDs == RequirementString() && _Requirements.Count(x => x.Version == null) <= 1 && (_Requirements.Last().Version == null || !Parent.OtherProdukte.Any()))
					return _Requirements;

				// Example: "3, 7, x" gives ids 3 and 7. Non-numeric and blank pieces are skipped,
				// and IDs with no matching update in Parent.Updates are dropped below.
				var ids = (DbEntry.RequiredIDs ?? string.Empty).Split(',').Where(x => !string.IsNullOrWhiteSpace(x) && int.TryParse(x.Trim(), out var tmp)).Select(x => int.Parse(x)).ToArray();

				// Handlers are detached from the old rows first, so rows being replaced no longer
				// write back.
				if (_Requirements != null)
					foreach (var r in _Requirements)
						r.PropertyChanged -= SaveIDs;

				_Requirements =
					ids.Select(x => Parent.Updates.FirstOrDefault(y => y.DbEntry.ID == x)).Where(x => x != null)
						.Select(x => new OtherRequirementViewModel()
						{
							Parent = this,
							Produkt = x.Produkt,
							Version = x,
						}).ToArray();

				// A trailing blank row lets the user pick one more requirement while other
				// products exist.
				if (Parent.OtherProdukte.Any())
					_Requirements = _Requirements.Concat(new OtherRequirementViewModel[] { new OtherRequirementViewModel() { Parent = this } }).ToArray();

                // Each row reports version changes to SaveIDs, which keeps RequiredIDs in step
                // with the rows.
                foreach (var r in _Requirements)
                    r.PropertyChanged += SaveIDs;

				return _Requirements;
			}
		}
        private void SaveIDs(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(OtherRequirementViewModel.Version))
				SaveIDs();
		}

        /// <summary>
        /// Takes the IDs of rows that have a version, sorts them, drops duplicates and joins them
        /// with ", ": rows with IDs 7, 3 and 7 give "3, 7". The cache check in Requirements
        /// compares against this same format.
        /// </summary>
        private string RequirementString() =>
			_Requirements.Where(x => x.Version != null).Select(x => x.Version.DbEntry.ID).OrderBy(x => x).Distinct().Aggregate(new StringBuilder(), (sb, s) =>
			{
				if (sb.Length > 0)
					sb.Append(", ");

				sb.Append(s);

				return sb;
			}, sb => sb.ToString());

        /// <summary>
        /// The ID string is written only when it differs. Changed then makes the getter run again,
        /// and once the blank row has been filled it appends a new blank row.
        /// </summary>
        private void SaveIDs()
        {
            if (_Requirements != null)
            {
				var str = RequirementString();

				if (DbEntry.RequiredIDs != str)
					DbEntry.RequiredIDs = str;

                Changed(nameof(Requirements));
            }
            else if (DbEntry.RequiredIDs != null)
            {
                DbEntry.RequiredIDs = null;
                Changed(nameof(Requirements));
            }
        }

        public string? StatusGrund
		{
            get => DbEntry.Statusgrund;
            set
			{
				DbEntry.Statusgrund = value;

				Changed(nameof(StatusGrund));
			}
		}

		public long? Größe
		{
			get => DbEntry.DownloadGröße;
            set
			{
				DbEntry.DownloadGröße = value;

				Changed(nameof(Größe));
				// A size change can flip CRCWarning, so that is raised as well.
				Changed(nameof(CRCWarning));
			}
		}

        public long? Größe2
        {
			get => _altGröße;
            set
			{
				_altGröße = value;

				Changed(nameof(Größe2));
				Changed(nameof(CRCWarning));
			}
		}

        public string? CommandLine
		{
            get => DbEntry.MsiCommandLine;
            set
			{
				DbEntry.MsiCommandLine = value;

				Changed(nameof(CommandLine));
			}
		}

        public string? DownloadHash
		{
            get => DbEntry.DownloadHash;
            set
			{
				DbEntry.DownloadHash = value;

				Changed(nameof(DownloadHash));
			}
		}

        public int? CRC
		{
			get => DbEntry.DownloadCrc;
            set
			{
				DbEntry.DownloadCrc = value;

				Changed(nameof(CRC));
				Changed(nameof(CRCWarning));
			}
		}

        public int? CRC2
        {
			get => _altCRC;
            set
			{
				_altCRC = value;

				Changed(nameof(CRC2));
				Changed(nameof(CRCWarning));
			}
		}

        public bool CRCWarning
        {
            get
            {
                // With no alternate size or CRC there is nothing to compare, so the result is
                // false; alternate data without primary data gives true. Example: primary 1000
                // bytes with CRC 5 and alternate 1000 bytes with CRC 5 gives false, while an
                // alternate of 1200 bytes gives true whatever the CRC.
                if (Größe2 == null)
                    return false;


                if (CRC2 == null)
                    return false;

                if (Größe == null)
                    return true;

                if (CRC == null)
                    return true;

                if (Größe2 == Größe)
                    return (CRC2 != CRC);

                return true;
            }
		}

		public AutoUpdateMode Target
		{
            get => (AutoUpdateMode)DbEntry.Modus;
            set
			{
				DbEntry.Modus = (int)value;

				Changed(nameof(Target));
			}
		}

		public UpdatePriorität Priorität
		{
			get => (UpdatePriorität)DbEntry.Priorität;
			set
			{
				DbEntry.Priorität = (int)value;

				Changed(nameof(Priorität));
			}
		}

		#region especificos de Download
		/// <summary>
		/// The header carries the "&lt;!--QL--&gt;" marker that tells the getter this text was
		/// wrapped by the setter.
		/// </summary>
		private static readonly string BeschreibungsHeader = "\r\n<!--QL-->\r\n<Html>\r\n<Body>";
		private static readonly string BeschreibungsFooter = "\r\n</Body>\r\n</Html>";
		private readonly static Regex BeschreibungsRegEx = new (@"^(.*?<body[^>]*>)?(?<Text>.*?)(</body>.*?)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public string? Beschreibung
        {
			get
			{
				// For marked text, the "Text" group of BeschreibungsRegEx, meant as the part
				// inside the body tags, is HTML-decoded; unmarked text is returned unchanged.
				return DbEntry.Beschreibung?.Contains("<!--QL-->") == true
					? System.Web.HttpUtility.HtmlDecode(BeschreibungsRegEx.Match(DbEntry.Beschreibung).Groups["Text"].Value)
					: DbEntry.Beschreibung;
			}
            set
			{
				// Text that contains a body tag, in any case, is stored as finished HTML. Other
				// text is encoded and wrapped, so "a < b" is stored as the header, then "a &lt;
				// b", then the footer.
				if (value.ToLower().Contains("<body"))
					DbEntry.Beschreibung = value;
				else
					DbEntry.Beschreibung = BeschreibungsHeader + System.Web.HttpUtility.HtmlEncode(value) + BeschreibungsFooter;

				Changed(nameof(Beschreibung));
			}
		}

		public string? BeschreibungURL
		{
			get => DbEntry.BeschreibungUrl;
            set
			{
				// Blank or whitespace-only input is stored as null.
				DbEntry.BeschreibungUrl = string.IsNullOrWhiteSpace(value) ? null : value;

				Changed(nameof(BeschreibungURL));
			}
		}

		public string? DownloadUrl
		{
			get => DbEntry.DownloadUrl;
            set
			{
				// The stored size and CRC are cleared unless the new URL equals the old non-null
				// one, since they describe the file behind the old link. DownloadUrl2 does the
				// same with Größe2 and CRC2.
				if (DbEntry.DownloadUrl == null || value == null || DbEntry.DownloadUrl != value)
				{
					DbEntry.DownloadUrl = value;
					Größe = null;
					CRC = null;
				}

				Changed(nameof(DownloadUrl));
			}
		}

		public string? DownloadUrl2
		{
			get => DbEntry.DownloadUrlAlternativ;
            set
			{
				if (DbEntry.DownloadUrlAlternativ == null || value == null || DbEntry.DownloadUrlAlternativ != value)
				{
					DbEntry.DownloadUrlAlternativ = value;
					Größe2 = null;
					CRC2 = null;
				}

				Changed(nameof(DownloadUrl2));
			}
		}

		#region LoadingVM
		public DefaultViewModel DownloadLoadingVM { get; }
		public DefaultViewModel DownloadLoadingVM2 { get; }
		#endregion

		#region Commands
		private void ChangeDownloadUrl(object Parameter)
		{
			// The loop repeats only when the user picks Retry after the download failed to start;
			// every other path leaves after one pass.
			while (true)
			{
				bool? Primär = null;

				// "NOCHANGE" downloads the current primary URL, while "CHANGE" first prompts for
				// it and goes on only if the dialog returns true. The "2" variants do the same for
				// the alternate URL. If the URL is blank at that point, nothing is downloaded.
				if ((Parameter.ToString() == "NOCHANGE"
					|| (Parameter.ToString() == "CHANGE" && AskDownloadUrl()))
					&& !string.IsNullOrWhiteSpace(DownloadUrl))
				{
					Primär = true;
				}
				else if ((Parameter.ToString() == "NOCHANGE2"
					|| (Parameter.ToString() == "CHANGE2" && AskDownloadUrl2()))
					&& !string.IsNullOrWhiteSpace(DownloadUrl2))
				{
					Primär = false;
				}

                if (!Primär.HasValue)
                    break;

				var WebClient = new WebClient();

				WebClient.Headers.Add(HttpRequestHeader.UserAgent.ToString(), "Priletra.life");

				WebClient.DownloadFileCompleted += DownloadFileCompleted;

				try
				{
					string tempFile = Path.GetTempFileName();

					// The temp file path and which link was used travel as UserState to
					// DownloadFileCompleted, which reads them back by position.
					WebClient.DownloadFileAsync(new Uri(Primär.Value ? DownloadUrl : DownloadUrl2), tempFile, new object[] { tempFile, Primär.Value });

					(Primär.Value ? DownloadLoadingVM : DownloadLoadingVM2).SetBusy("Download wird durchgeführt...");
				}
				catch (Exception ex)
				{
					if (Msg.Show("Download", "Fehler beim Downloads", "Beim Erstellen der temporären Datei und dem Start des Downloads ist ein Fehler aufgetreten.",
						MsgButtons.AbortRetryIgnore, MsgIcons.Error, exception: ex) == MsgResult.Retry)
						continue;
				}

				break;
			}
		}

        /// <summary>
        /// Runs when the asynchronous download ends; the handler first detaches itself from the
        /// WebClient.
        /// </summary>
        private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).DownloadFileCompleted -= DownloadFileCompleted;

            var argument = (object[])e.UserState;
            var tempFile = (string)argument[0];
            var primär = (bool)argument[1];

            var VM = primär ? DownloadLoadingVM : DownloadLoadingVM2;

            // On failure the busy state is cleared and the message shows the deepest inner
            // exception's message.
            if (e.Error != null)
            {
                VM.ClearBusy();

                Msg.Show("Download", "Fehler beim Download", "Beim Herunterladen der Datei ist ein Fehler aufgetreten:<br /><br />" + e.Error.GetLastInnerException()?.Message, exception: e.Error);
                return;
            }

            try
            {
                using (Stream strm = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // The SHA-256 hash goes into the single DownloadHash whichever link was used,
                    // while size and CRC go to the primary or the alternate pair depending on the
                    // flag.
                    DownloadHash = updateclient::Raldero.Infrastructure.Cryptography.FileHelper.ComputeSHA256(strm);

                    if (primär)
                    {
                        Größe = strm.Length;
                        CRC = MainModule.CRC32.Instance.GetCrc32(strm);
                    }
                    else
                    {
                        Größe2 = strm.Length;
                        CRC2 = MainModule.CRC32.Instance.GetCrc32(strm);
                    }

                    strm.Close();
                }

				try
				{
                    // A failed delete of the temp file is ignored, so it does not turn the values
                    // already stored into an error.
                    File.Delete(tempFile);
				}
				catch (Exception) { }

                VM.ClearBusy();
            }
            catch (Exception ex)
            {
                // Busy is cleared on every path, which lets ChangeLink enable that link's command
                // again.
                VM.ClearBusy();

                Msg.Show("Download", "Fehler beim Download", "Beim Herunterladen und Ermitteln der Daten des Updates ist ein Fehler aufgetreten.", exception: ex);
            }
        }
        #endregion
        #endregion
        #endregion

        public System.Windows.Input.ICommand ChangeLink { get; set; }

        public UpdateViewModel()
        {
            DownloadLoadingVM = new DefaultViewModel();
            DownloadLoadingVM2 = new DefaultViewModel();

            // The command is enabled only while the loading view model of the targeted link is
            // idle. A parameter ending in "2" picks the alternate one, so the two links can
            // download at the same time.
            ChangeLink = new ConditionCommand(this.ChangeDownloadUrl)
                .AddCondition(new BooleanCondition<UpdateViewModel>
                    (this, (vm, param) => param.ToString().EndsWith("2") ? !vm.DownloadLoadingVM2.IsBusy : !vm.DownloadLoadingVM.IsBusy));
        }

        #region special stuffs
        private bool AskDownloadUrl()
        {
            // The prompt starts with the current URL. Whatever the dialog leaves in url is written
            // back through DownloadUrl, even when it returns false, which clears size and CRC
            // unless the URL is unchanged.
            string url = DownloadUrl;

            bool retVal = seltania.controlsWPF.Input.Show("Update-Link", "Bitte den Link zum Download des Updates eingeben, dieses wird dann auch gleich runtergeladen um Größe und HashCodes zu ermitteln:",
                ref url, seltania.controlsWPF.Input.InputTypes.Text);

            DownloadUrl = url;

            return retVal;
        }

        private bool AskDownloadUrl2()
        {
            string url = DownloadUrl2;

            bool retVal = seltania.controlsWPF.Input.Show("Update-Link", "Bitte den alternativen Link zum Download des Updates eingeben, dieses wird dann auch gleich runtergeladen um Größe und HashCodes zu ermitteln:",
                ref url, seltania.controlsWPF.Input.InputTypes.Text);

            DownloadUrl2 = url;

            return retVal;
        }
        #endregion

        protected override bool ChangeTrackingEnabled => false;
    }
}
