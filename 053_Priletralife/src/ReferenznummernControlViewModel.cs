/*
 * Holds the reference number entries of one owning object for display and works out which kinds of
 * reference number can still be added; it also generates new debtor and creditor numbers from the
 * database. Assigning ForeignKey reads that object's Referenznummern property by reflection and
 * passes it to Initialize, which refills Entries. Every change to Entries then re-raises the
 * visibility and ordering properties. Parent has to be set before Initialize or the kind lists are
 * used, because both read its filters. GenerateNumberAsync is static and shares no state with the
 * instance members.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Extensions;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life {
    /// <summary>
    /// Orders values by their position in a given list. IndexOf returns -1 for values that are not
    /// in the list, so those sort ahead of every listed value. With the list [B, A], Compare(A, B)
    /// gives 1 because 1 &gt; 0.
    /// </summary>
    public class EnumIndividualSortComparer<T> : IComparer<T>
    {
        private readonly List<T> _OrderedList;

        public EnumIndividualSortComparer(IEnumerable<T> OrderedList) {
            // The sequence is enumerated once here and copied so that IndexOf can be used on every
            // comparison.
            this._OrderedList = OrderedList.ToList();
        }

        public int Compare(T x, T y)
        {
            // IndexOf searches linearly, so each comparison costs time in proportion to the list
            // length; for a duplicated value the first index wins.
            var xi = this._OrderedList.IndexOf(x);
            var yi = this._OrderedList.IndexOf(y);
            if (xi < yi) {
                return -1;
            }
            if (xi > yi) {
                return 1;
            }
            return 0;
        }
    }
    public class ReferenznummernControlViewModel : Raldero.Components.UI.ViewModelBase {
        private ReferenznummernBig _Parent;
        private IEnumerable<ReferenznummerartenViewModel> _ReferenzNrArten;

        public ReferenznummernControlViewModel() {
            _Entries = new ObservableCollection<ReferenznummernEntryViewModel>();
            // Any ReferenznummernControlEvent sent through the default messenger reaches
            // RefreshProperties of every registered instance.
            Messenger.Default.Register<ReferenznummernControlEvent>(this, RefreshProperties);
        }

        /// <summary>
        /// Overwrites each entry's Value with the Wert of its underlying database record.
        /// </summary>
        private void RefreshProperties(ReferenznummernControlEvent Args) {

            foreach (var d in Entries) {
                d.Value = d.DbEntry.Wert;
            }
        }

        /// <summary>
        /// Replaces all entries with the records of Data that are not marked deleted. When
        /// Parent.ShowOnlyNumbers is non-empty, only records of those kinds are kept. A null Parent
        /// throws here.
        /// </summary>
        public void Initialize(IEnumerable<Referenznummern> Data) {
            Entries.Clear();

            foreach (Referenznummern item in Data.Where(x => x.TechDaten.Geloescht == false)) {
                // Looks up the record's ArtID in the cached kind listing. Single throws when no
                // kind, or more than one kind, has that ID.
                var Art =
                    (Raldero.Types.Enums.RefNrArten)
                    Listings.ReferenzNrArten.Where(x => x.ID == item.ArtID).Select(x => x.EnumID).Single();
                if (Parent.ShowOnlyNumbers.Any() == false || Parent.ShowOnlyNumbers.Contains(Art)) {
                    Entries.Add(new ReferenznummernEntryViewModel(this, item));
                }
            }
        }
        /// <summary>
        /// The ReferenzNrArten getter keeps any array it has already built; only
        /// RefreshReferenzNrArten clears that cache.
        /// </summary>
        public ReferenznummernBig Parent {
            get { return _Parent; }
            set {
                _Parent = value;
                Changed("Parent");
                Changed("ReferenzNrArten");
                Changed("UnusedReferenzNrArten");
            }
        }

        /// <summary>
        /// Clears the cache, so the next read rebuilds the kinds from Listings and the current
        /// Parent filters.
        /// </summary>
        public void RefreshReferenzNrArten() {
            _ReferenzNrArten = null;
            Changed("ReferenzNrArten");
            Changed("UnusedReferenzNrArten");
        }

        /// <summary>
        /// Throws when Parent is null.
        /// </summary>
        public bool BANrReadOnly {
            get { return Parent.BANrReadOnly; }
        }


        /// <summary>
        /// Builds a view model, on first read, for each kind that fits Parent.ContentType, narrowed
        /// to ShowOnlyNumbers when that list is non-empty. The result stays null while Parent is
        /// null. ToArray keeps the same view model instances across reads.
        /// </summary>
        public IEnumerable<ReferenznummerartenViewModel> ReferenzNrArten {
            get {
                if (_ReferenzNrArten == null && Parent != null) {
                    IEnumerable<Referenznummerarten> filter;
                    switch (Parent.ContentType) {
                        case ReferenznummernBig.ContentTypes.Person:
                            filter = Listings.ReferenzNrArten.Where(art => art.IstPerson);
                            break;
                        case ReferenznummernBig.ContentTypes.Firma:
                            filter = Listings.ReferenzNrArten.Where(art => art.IstFirma);
                            break;
                        case ReferenznummernBig.ContentTypes.Auftrag:
                            filter = Listings.ReferenzNrArten.Where(art => art.IstAuftrag);
                            break;
                        case ReferenznummernBig.ContentTypes.Address:
                            filter = Listings.ReferenzNrArten.Where(art => art.IstAdresse);
                            break;
                        // Content types that are not handled above get every kind.
                        default:
                            filter = Listings.ReferenzNrArten;
                            break;
                    }
                    if (Parent.ShowOnlyNumbers.Any()) {
                        _ReferenzNrArten =
                        filter.Where(y => Parent.ShowOnlyNumbers.Contains((Raldero.Types.Enums.RefNrArten)y.EnumID))
                            .Select(x => new ReferenznummerartenViewModel(this, x))
                            .ToArray();
                    } else {
                        _ReferenzNrArten = filter.Select(x=>new ReferenznummerartenViewModel(this,x)).ToArray();
                    }
                }
                
                return _ReferenzNrArten;
            }
        }

        /// <summary>
        /// Keeps the kinds whose view model reports IsAvailable. A new array is built on each read.
        /// </summary>
        public IEnumerable<ReferenznummerartenViewModel> UnusedReferenzNrArten {
            get {
                return ReferenzNrArten == null
                           ? null
                           : ReferenzNrArten.Where(x => x.IsAvailable).ToArray();
            }
        }

        /// <summary>
        /// Throws while ReferenzNrArten is null, that is, before Parent is set.
        /// </summary>
        public int ReferenzNrArtenCount {
            get { return ReferenzNrArten.Count(); }
        }


        private ObservableCollection<ReferenznummernEntryViewModel> __Entries;

        /// <summary>
        /// Synchronized makes the get and set lock on this instance. The setter moves the
        /// CollectionChanged handler from the old collection to the new one, so a replaced
        /// collection no longer raises notifications here.
        /// </summary>
        private ObservableCollection<ReferenznummernEntryViewModel> _Entries {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                return __Entries;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if (__Entries != null) {
                    __Entries.CollectionChanged -= EntriesChanged;
                }
                __Entries = value;
                if (__Entries != null) {
                    __Entries.CollectionChanged += EntriesChanged;
                }
            }
        }

        public ObservableCollection<ReferenznummernEntryViewModel> Entries {
            get {
                return _Entries;
            }
        }

        /// <summary>
        /// Every add, remove or clear on Entries re-raises the properties derived from the entries.
        /// </summary>
        private void EntriesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            Changed("HasItemsVisibility");
            Changed("HasNoItemsVisibility");
            Changed("OrderedEntries");
        }

        /// <summary>
        /// When Parent.InitializeWithNumbers is non-empty, entries are sorted by the position of
        /// their kind in that list, and kinds missing from it come first. OrderBy is stable, so
        /// entries with the same kind keep their insertion order. The sorted sequence is lazy and
        /// is evaluated on enumeration.
        /// </summary>
        public IEnumerable<ReferenznummernEntryViewModel> OrderedEntries
        {
            get
            {
                if (this.Parent == null || this.Parent.InitializeWithNumbers == null ||
                    !this.Parent.InitializeWithNumbers.Any()) {
                    return this._Entries;
                }
                else {
                    var ildes = new EnumIndividualSortComparer<Raldero.Types.Enums.RefNrArten>(this.Parent.InitializeWithNumbers);
                    return this._Entries.OrderBy(x => x.Kind.Kind  ,ildes);
                }
            }
        }

        public System.Windows.Visibility HasNoItemsVisibility {
            get { return Entries.Any().ToVisibilityReverse(); }
        }

        public System.Windows.Visibility HasItemsVisibility {
            get { return Entries.Any().ToVisibility(); }
        }

        /// <summary>
        /// These are set by the ForeignKey setter from the runtime type of the assigned object.
        /// </summary>
        internal Type ForeignKeyType;
        internal System.Reflection.PropertyInfo ForeignKeyRefNrProperty;

        private object _ForeignKey;
        private string _ForeignKeyPath;

        public object ForeignKey {
            get {
                return this._ForeignKey;
            }
            set {
                this._ForeignKey = value;
                this.Changed("ForeignKey");
                // Assigning null leaves the entries and both reflection fields unchanged. The
                // property value must be an IEnumerable<Referenznummern>, or the cast throws.
                if (value != null) {
                    this.ForeignKeyType = value.GetType();
                    this.ForeignKeyRefNrProperty = this.ForeignKeyType.GetProperty("Referenznummern");
                    if (this.ForeignKeyRefNrProperty != null) {
                        this.Initialize((IEnumerable<Referenznummern>)this.ForeignKeyRefNrProperty.GetValue(value, null));
                    }
                }
            }
        }

        public string ForeignKeyPath {
            get { return this._ForeignKeyPath; }
            set {
                this._ForeignKeyPath = value;
                this.Changed("ForeignKeyPath"); }
        }

        /// <summary>
        /// Gets a customer no. depending on Number type.
        /// </summary>
        /// <returns>a valid customer no.</returns>
        public static async Task<string> GenerateNumberAsync(ReferenznummernBig.ContentTypes ContentType, Raldero.Types.Enums.RefNrArten Type, string SourceName = null) {
            // Only debtor and creditor numbers have a generation mode setting. Any other kind
            // throws before the database is touched.
            var cashGenerationModeDeb = (Raldero.Types.Enums.ReferenceNumberGenerationMode)App.ClientDbSettings.CashGenerationModeDeb;
            var cashGenerationModeKred = (Raldero.Types.Enums.ReferenceNumberGenerationMode)App.ClientDbSettings.CashGenerationModeKred;

            Raldero.Types.Enums.ReferenceNumberGenerationMode cashGenerationMode;

            if (Type == Raldero.Types.Enums.RefNrArten.Debitorennummer) {
                cashGenerationMode = cashGenerationModeDeb;
            } else if (Type == Raldero.Types.Enums.RefNrArten.Kreditorennummer) {
                cashGenerationMode = cashGenerationModeKred;
            } else {
                throw new NotSupportedException($"Die Referenznummernart {Type} wird nicht unterstützt.");
            }

            // The context is disposed asynchronously when the method exits.
            await using var dc = ConnectionManager.NewDataContext("ReferenznummernControlViewModel::GenerateNumberAsync", null);

            string Result = null;


            // The candidates are non-deleted numbers of the same kind that have a value. The
            // switch below narrows them to non-deleted owners of the given ContentType; any other
            // content type, such as Address, throws.
            var custNoQuery = dc.Referenznummern.Where(
                d => d.Art.EnumID == (int)Type && d.Wert!=null && d.TechDaten.Geloescht==false);

            switch (ContentType) {
                case ReferenznummernBig.ContentTypes.Firma:
                    custNoQuery = custNoQuery.Where(d => d.FirmaID.HasValue && d.Firma.TechDaten.Geloescht== false);
                    break;
                case ReferenznummernBig.ContentTypes.Person:
                    custNoQuery = custNoQuery.Where(d => d.PersonID.HasValue && d.Person.TechDaten.Geloescht == false);
                    break;
                case ReferenznummernBig.ContentTypes.Auftrag:
                    custNoQuery = custNoQuery.Where(d => d.AuftragID.HasValue && d.Auftrag.TechDaten.Geloescht == false);
                    break;
                default:
                    throw new NotSupportedException($"Der Referenznummernbezug {ContentType} wird nicht unterstützt.");
            }


            switch (cashGenerationMode) {
                case Raldero.Types.Enums.ReferenceNumberGenerationMode.Numeric:
                    // The ordering compares Wert as a number; values that are not numbers are skipped.
                    var lastCustomerNo = (await custNoQuery.ToListAsync())
                                              .Where(x => int.TryParse(x.Wert, out _))
                                              .OrderByDescending(x => int.Parse(x.Wert))
                                              .FirstOrDefault();
                    // For example, if the highest existing number is 10457, the result is "10458".
                    Result = EvaluateContinuouslyCustomerNo(lastCustomerNo, Type);
                    break;
                case Raldero.Types.Enums.ReferenceNumberGenerationMode.Alphabetical:
                    // Without a name, an empty string is returned and the database is not queried.
                    if (String.IsNullOrEmpty(SourceName)) {
                        Result = String.Empty;
                    } else {
                        // The first letter becomes a two-digit prefix; for example 'm' is
                        // upper-cased to 'M' and gives 'M' - 'A' + 11 = 23.
                        var StartCharNo = CharToNumber(SourceName.First());
                        // The prefix filter runs in the database as a text match, and the numeric
                        // parse runs in memory. With prefix 23, no matches gives 23000, and a
                        // highest value of 23041 gives 23042.
                        var lastCustomerNoA = (await custNoQuery.Where(x => x.Wert.StartsWith(StartCharNo.ToString())).ToListAsync())
                                                               .Where(x => int.TryParse(x.Wert, out _))
                                                               .OrderByDescending(x => int.Parse(x.Wert))
                                                               .FirstOrDefault();

                        Result = EvaluateAlphabeticalCustomerNo(lastCustomerNoA, StartCharNo, Type);
                    }

                    break;

                default:
                    throw new NotSupportedException($"Die Vergabemodus {cashGenerationMode} wird nicht unterstützt.");
            }
            return Result;
        }

        private static string EvaluateContinuouslyCustomerNo(Referenznummern LastCustomerNo, Raldero.Types.Enums.RefNrArten Type) {
            int No;
            // Only debtor or creditor kinds reach this point, so debtors start at 10000 and
            // creditors at 70000.
            if (LastCustomerNo == null) {
                if (Type == Raldero.Types.Enums.RefNrArten.Debitorennummer) {
                    No = 10000;
                } else {
                    No = 70000;
                }
            } else {
                // Wert parses as an int here, since values that are not numbers are skipped. A
                // value of int.MaxValue overflows on + 1.
                No = int.Parse(LastCustomerNo.Wert) + 1;
            }
            return No.ToString();
        }

        private static string EvaluateAlphabeticalCustomerNo(Referenznummern LastCustomerNo, int StartCharNo,
                                                             Raldero.Types.Enums.RefNrArten Type) {
            int No;
            if (LastCustomerNo == null) {
                // The prefix times 1000 starts the block; for example 'A' gives 11 * 1000 = 11000.
                No = StartCharNo * 1000;
            } else {
                No = int.Parse(LastCustomerNo.Wert) + 1;
            }
            return No.ToString();
        }

        private static int CharToNumber(char TargetChar){
            // For the letters A to Z the result lies between 11 and 36. Because of this, every
            // letter's block of numbers starts with a two-digit prefix.
            return Char.ToUpper(TargetChar) - 'A' + 11;
        }

        protected override bool ChangeTrackingEnabled {
            get { return false; }
        }

        internal void RemoveEntry(ReferenznummernEntryViewModel entry)
        {
            // Removing the entry also fires EntriesChanged through the collection.
            // UnusedReferenzNrArten is raised as well, so bindings re-read which kinds are
            // available.
            this.Entries.Remove(entry);
            this.RaisePropertyChanged("UnusedReferenzNrArten");
        }
    }
    
    /// <summary>
    /// This empty class serves only as the message type for the messenger; sending it makes every
    /// registered control reload its entry values.
    /// </summary>
    public class ReferenznummernControlEvent {
    }
}
