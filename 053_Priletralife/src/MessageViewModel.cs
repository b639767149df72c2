/*
 * Holds the filter inputs for a message list (take count, time range, status checkboxes, source
 * and target provider, free-text search) and turns them into a fresh SearchClass snapshot each
 * time GetSearch is read. SetProvider collapses a provider list into name-keyed triples and raises
 * a change for Provider, which lists "seltania" first. The constructor builds one checkbox per
 * DateiLogStatus value, pre-checked from a default set. Messages exposes a collection that this
 * class only empties, through Clear.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Raldero.Components.UI;
using seltania.controlsWPF;
using Priletra.emaw.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class MessageViewModel : ViewModelBase
    {
        /// <summary>
        /// Copied into SearchClass.Count by GetSearch.
        /// </summary>
        public int TakeCount { get; set; } = 5000;
        public ZeitraumType Zeitraum { get; set; } = new ZeitraumType();

        /// <summary>
        /// Starts as an empty array so Provider can be read before SetProvider is called.
        /// </summary>
        private IEnumerable<Triple<int, int, string>> _Provider = System.Array.Empty<Triple<int, int, string>>();
        private readonly ObservableCollection<SeltaniaServerMessage> _Messages = new ObservableCollection<SeltaniaServerMessage>();

        public MessageViewModel()
        {
            // The static StandartStatusFilter is initialized before any instance constructor runs,
            // so it is ready here even though it is declared further down.
            Statusfilter = (from e in typeof(DateiLogStatus).GetEnumValues().OfType<DateiLogStatus>()
                            select new StatusfilterClass { Status = e, IsChecked = StandartStatusFilter.Contains(e) }).ToList();
        }

        private static readonly IEnumerable<DateiLogStatus> StandartStatusFilter = new[] {
             DateiLogStatus.Downloaded, DateiLogStatus.Delivered, DateiLogStatus.ProtocolHandled, DateiLogStatus.WaitingForUpload,
            DateiLogStatus.Sent, DateiLogStatus.Nok, DateiLogStatus.Error, DateiLogStatus.AutoNok, DateiLogStatus.WaitingForCombination
            ,DateiLogStatus.NokPart,DateiLogStatus.SentPart
        };
        public string Search { get; set; }

        public int? QuellProviderID { get; set; }
        public int? ZielProviderID { get; set; }

        public void SetProvider(IEnumerable<ExterneProvider> provider)
        {
            // Groups by provider name, so a name with a QuellProvider ID 4 and a ZielProvider ID 9
            // becomes (4, 9, name). A missing side gives 0 through FirstOrDefault. The name is
            // recased, so "SELTANIA" becomes "Seltania". ToList materializes the result so
            // Provider does not re-run the query.
            _Provider = (from pg in from p in provider group p by p.Provider
                         select new { pg, pg.Key } into a
                         select new Triple<int, int, string>
                         {
                             First = (from f in a.pg where f is QuellProvider select f.ID).FirstOrDefault(),
                             Second = (from f in a.pg where f is ZielProvider select f.ID).FirstOrDefault(),
                             Third = a.Key.Substring(0, 1).ToUpper() + a.Key.Substring(1).ToLower()
                         }).ToList();
            // Tells bindings to re-read the sorted Provider list.
            Changed("Provider");
        }

        /// <summary>
        /// OrderBy on a bool puts false first, so "seltania" is listed at the top and the rest keep
        /// their order.
        /// </summary>
        public IEnumerable<Triple<int, int, string>> Provider => _Provider.OrderBy(x => x.Third.ToLower() != "seltania").ToList();

        public IEnumerable<StatusfilterClass> Statusfilter { get; set; }

        public class StatusfilterClass
        {
            public DateiLogStatus Status { get; set; }
            public bool IsChecked { get; set; }
        }

        public SearchClass GetSearch
        {
            get
            {
                // Zeitraum is copied into a new ZeitraumType, so later edits to the view model's
                // range do not change a snapshot already taken. Status holds the int values of the
                // checked entries.
                var res = new SearchClass
                {
                    Count = TakeCount,
                    QuellProviderID = QuellProviderID,
                    ZielProviderID = ZielProviderID,
                    Status = Statusfilter.Where(i => i.IsChecked).Select(i => (int)i.Status).ToList(),
                    Zeitraum = new ZeitraumType { Von = Zeitraum.Von, Bis = Zeitraum.Bis }
                };

                // With a null Search, every Search* field of the result stays null, not empty.
                if (this.Search != null)
                {
                    var ListSearchKNR = new List<string>();
                    var ListSearchTRF = new List<Priletra.life.data.ValueTypeClasses.TRF>();
                    var ListSearchMRF = new List<Priletra.life.data.ValueTypeClasses.MRF>();
                    var ListSearchFNE = new List<string>();
                    var ListSearchFNP = new List<string>();
                    var ListSearchGID = new List<System.Guid>();
                    var ListSearchTXT = new List<string>();
                    // Tokens are lowercased and split on spaces, with blank pieces dropped. One
                    // token can land in several lists, because the Kdnr, TRF/MRF and GUID/filename
                    // checks are independent. For example, "123/45/6/78" matches both TRF and MRF,
                    // but the else keeps it in TRF only. "123/45/67" fails TRF and goes to MRF.
                    foreach (var w in this.Search.ToLower().Split(' ').Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).ToList())
                    {
                        var matched = false;
                        if (Kdnr.IsMatch(w))
                        {
                            ListSearchKNR.Add(w);
                            matched = true;
                        }
                        if (TRF.IsMatch(w))
                        {
                            // Group 2 drops the optional "t"/"trf" prefix and colon, so
                            // "trf:123/45/6" stores "123/45/6".
                            ListSearchTRF.Add(new Priletra.life.data.ValueTypeClasses.TRF(TRF.Match(w).Groups[2].Value));
                            matched = true;
                        }
                        else if (MRF.IsMatch(w))
                        {
                            ListSearchMRF.Add(new Priletra.life.data.ValueTypeClasses.MRF(MRF.Match(w).Groups[2].Value));
                            matched = true;
                        }

                        // A GUID is never also tested as a filename. Filename needs a non-digit
                        // before ".zip" or ".xml", and FilenamePaket needs a digit before ".zip".
                        // So "abc.zip" goes to FNE and "abc1.zip" goes to FNP. "emawquit" is
                        // tested before "emaw", so "emawquit…" tokens stay in FNE.
                        if (System.Guid.TryParse(w, out var ID))
                        {
                            ListSearchGID.Add(ID);
                            matched = true;
                        }
                        else if (Filename.IsMatch(w) || w.StartsWith("emawquit"))
                        {
                            ListSearchFNE.Add(w);
                            matched = true;
                        }
                        else if (FilenamePaket.IsMatch(w) || w.StartsWith("emaw"))
                        {
                            ListSearchFNP.Add(w);
                            matched = true;
                        }

                        // A token that matched no pattern is searched as plain text.
                        if (!matched)
                        {
                            ListSearchTXT.Add(w);
                        }
                    }
                    res.SearchKNR = ListSearchKNR;
                    res.SearchTRF = ListSearchTRF;
                    res.SearchMRF = ListSearchMRF;
                    res.SearchFNE = ListSearchFNE;
                    res.SearchFNP = ListSearchFNP;
                    res.SearchGID = ListSearchGID;
                    res.SearchTXT = ListSearchTXT;
                }
                return res;
            }
        }
        /// <summary>
        /// Three digits, one letter, six digits, e.g. "123a456789".
        /// </summary>
        public static Regex Kdnr = new Regex(@"^[0-9]{3}[a-z][0-9]{6}$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex TRF = new Regex(@"^(T|TRF)?\:?([0-9]{3}/[0-9]{1,6}/[0-9]{1}(/[0-9]{2})?)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex MRF = new Regex(@"^(M|MRF)?\:?([0-9]{3}/[0-9]{1,6}(/[0-9]{1})?/[0-9]{2})$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex FilenamePaket = new Regex(@"[0-9]\.zip$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex Filename = new Regex(@"[^0-9]\.(zip|xml)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public class SearchClass
        {
            public IEnumerable<int> Status;
            public int Count;
            public int? QuellProviderID;
            public int? ZielProviderID;
            public IEnumerable<string> SearchTXT;

            public IEnumerable<string> SearchKNR;
            public IEnumerable<Priletra.life.data.ValueTypeClasses.TRF> SearchTRF;
            public IEnumerable<Priletra.life.data.ValueTypeClasses.MRF> SearchMRF;
            public IEnumerable<string> SearchFNE;
            public IEnumerable<string> SearchFNP;
            public IEnumerable<System.Guid> SearchGID;

            public ZeitraumType Zeitraum;
        }

        public ObservableCollection<SeltaniaServerMessage> Messages => _Messages;

        /// <summary>
        /// False when nothing has been assigned or the selection is empty.
        /// </summary>
        public bool HasSelected => GetSelected != null && GetSelected.Any();
        public IEnumerable<SeltaniaServerMessage> GetSelected { get; set; }

        public void Clear()
        {
            _Messages.Clear();
            // Raised explicitly so bindings refresh after the collection is emptied.
            Changed("Messages");
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
