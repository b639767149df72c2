/*
 * Wraps a filter field entity for editing: ReadValues copies its scalar columns into properties
 * and turns each child collection into a list of per-row view models. Only the entries collection
 * goes through a process-wide cache keyed by field name. Instances built for the same field within
 * the expiry window therefore share one list instead of rebuilding it. The nested cache pairs each
 * entry with a one-shot timer that removes it when it elapses, and each read restarts that timer,
 * giving a sliding expiry.
 */
using Timer = System.Timers.Timer;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
	public class FilterFieldViewModel : SingleDbDataItemViewModel<Filterfelder>
	{

		/// <summary>
		/// Static, so one cache and its timers serve every FilterFieldViewModel in the process, and
		/// entries outlive the view model that added them until their timer fires.
		/// </summary>
		private static SimonCache Cache = new SimonCache();

		/// <summary>
		/// Stores values of any type under string names, each with its own expiry timer. Dictionary
		/// access is locked on the dictionary because timer Elapsed callbacks run on thread-pool
		/// threads, not on the caller's thread.
		/// </summary>
		public class SimonCache
		{

			/// <summary>
			/// Keys compare by Name only, so the Timer inside a key travels with the entry but
			/// plays no part in lookup.
			/// </summary>
			readonly Dictionary<SimonCacheKey, object> cache = new Dictionary<SimonCacheKey, object>();

			/// <summary>
			/// Scans the keys for a matching Name rather than using a hash lookup, restarts that
			/// key's timer, and returns the stored value cast to T. On a miss it returns
			/// default(T), which is null for the list type used in ReadValues. A stored value of
			/// another type makes the cast throw InvalidCastException.
			/// </summary>
			public T GetFromCache<T>(string name)
			{
				lock (cache)
				{
					foreach (SimonCacheKey cacheKey in cache.Keys.Where(cacheKey => cacheKey.Name == name))
					{
						// Stop then Start resets the countdown: an entry added with 180000 ms and
						// read after 120000 ms now expires 180000 ms after this read instead of
						// 60000 ms later.
						cacheKey.Timer.Stop();
						cacheKey.Timer.Start();
						return (T)cache[cacheKey];
					}
				}
				return default(T);

			}

			/// <summary>
			/// Builds a fresh key and timer on every call, and the timer removes the entry when it
			/// elapses. Since equality uses Name alone, adding a name that is already present
			/// overwrites the stored value.
			/// </summary>
			public void AddToCache<T>(string name, T value, double expirationTimeInMilliseconds)
			{
				Timer timer = new(expirationTimeInMilliseconds);
				SimonCacheKey cacheKey = new SimonCacheKey { Name = name, Timer = timer };
				// The lambda captures this key object, so when the timer fires it removes whatever
				// entry has an equal Name at that moment.
				timer.Elapsed += (sender, e) => RemoveFromCache(cacheKey);
				// AutoReset false makes the timer fire a single time instead of every interval.
				timer.AutoReset = false;
				timer.Start();

				lock (cache)
				{
					cache[cacheKey] = value;
				}
			}

			/// <summary>
			/// Runs from a timer callback. The ContainsKey guard makes a call for a name already
			/// removed return without touching anything; otherwise it disposes the timer of the key
			/// passed in and then drops the entry.
			/// </summary>
			private void RemoveFromCache(SimonCacheKey key)
			{
				lock(cache)
				{
					if (!cache.ContainsKey(key))
						return;
					key.Timer.Dispose();
					cache.Remove(key);
				}
			}

		}


		/// <summary>
		/// A cache key whose identity is its Name alone. GetHashCode calls Name.GetHashCode, so a
		/// null Name throws NullReferenceException when the key is hashed. The names built in
		/// ReadValues are never null, because string concatenation treats a null Feldname as empty.
		/// </summary>
		public class SimonCacheKey
		{
			public Timer Timer { get; set; }
			public string Name { get; set; }

			public override bool Equals(object obj)
			{
				return obj is SimonCacheKey key && Name == key.Name;
			}

			public override int GetHashCode() => (Name).GetHashCode();

		}


		public FilterFieldViewModel() { }
		public FilterFieldViewModel(Priletra.life.data.EntityClasses.Filterfelder filterfeld)
			: base(filterfeld) { }

		/// <summary>
		/// Scalar properties mirror columns of Filterfelder one to one and are filled by
		/// ReadValues.
		/// </summary>
		public string Bezeichnung
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public Raldero.Types.Enums.FilterfeldDatentyp Datentyp
		{
			get { return GetValue<Raldero.Types.Enums.FilterfeldDatentyp>(); }
			set { SetValue(value); }
		}
		public bool? DatentypIsLink
		{
			get { return GetValue<bool?>(); }
			set { SetValue(value); }
		}
		public string Eigenschaften
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public string Feldname
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public int Feldsortierung
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}
		public bool FreieEingabe
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public int Gruppensortierung
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}
		public string Gruppierung
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public int ID
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}
		public bool InFilterSichtbar
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool InListenSichtbar
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public string InterneBemerkungen
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public bool IstAnsprechpartnerfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstAuftragsfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstFallfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstFirmenAdressfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstGruppenfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstKontaktefilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstMitarbeiterfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstMitgliederfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstPersonenfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstPersonenAdressfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstRessourcenartFilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstTeilnehmerfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstUnterrichtsfilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstVerträgefilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstVorgängeArbeitsschrittefilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public bool IstVorgängefilter
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}
		public string Kurzname
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public int? MandantID
		{
			get { return GetValue<int?>(); }
			set { SetValue(value); }
		}
		public string Nutzungshinweis
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public string Standardwert
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public int Typ
		{
			get { return GetValue<int>(); }
			set { SetValue(value); }
		}
		/// <summary>
		/// Eintraege may be the same list instance held by other view models for this field name,
		/// because ReadValues takes it from the shared cache, so changes to the list are seen by
		/// all of them.
		/// </summary>
		public List<FilterFieldEntryViewModel> Eintraege
		{
			get { return GetValue<List<FilterFieldEntryViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldAddressViewModel> FilterfelderAdressen
		{
			get { return GetValue<List<FilterFieldAddressViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldContractsViewModel> Auftraege
		{
			get { return GetValue<List<FilterFieldContractsViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldGroupViewModel> Gruppen
		{
			get { return GetValue<List<FilterFieldGroupViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldContactViewModel> Kontakte
		{
			get { return GetValue<List<FilterFieldContactViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldCourseViewModel> Kurse
		{
			get { return GetValue<List<FilterFieldCourseViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldMemberViewModel> Mitgliedschaften
		{
			get { return GetValue<List<FilterFieldMemberViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldProcessViewModel> Vorgaenge
		{
			get { return GetValue<List<FilterFieldProcessViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldProcessStepViewModel> Arbeitsschritte
		{
			get { return GetValue<List<FilterFieldProcessStepViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldResourceViewModel> Ressourcearten
		{
			get { return GetValue<List<FilterFieldResourceViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldParticipantEntryViewModel> TnEintraege
		{
			get { return GetValue<List<FilterFieldParticipantEntryViewModel>>(); }
			set { SetValue(value); }
		}
		public List<FilterFieldContractEntryViewModel> VertragsMerkmale
		{
			get { return GetValue<List<FilterFieldContractEntryViewModel>>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Copies every scalar column from the entity, then fills each child list. Only Eintraege
		/// is looked up in the cache first: a hit reuses the cached list even when it is empty, and
		/// a miss builds the list and caches it. All other collections are rebuilt on every call. A
		/// null collection on Item makes Enumerable.Select throw ArgumentNullException.
		/// </summary>
		public override void ReadValues(Filterfelder Item)
		{
			Bezeichnung = Item.Bezeichnung;
			// This is a plain enum cast, so a stored number with no matching FilterfeldDatentyp
			// member is kept as that number, not rejected.
			Datentyp = (Raldero.Types.Enums.FilterfeldDatentyp)Item.Datentyp;
			DatentypIsLink = Item.DatentypIsLink;
			Eigenschaften = Item.Eigenschaften;
			// Feldname has to be set before the entries step, because ReadFilterFieldEntries
			// builds its cache key from this property rather than from Item. The two keys must
			// match for later reads to hit.
			Feldname = Item.Feldname;
			Feldsortierung = Item.Feldsortierung;
			FreieEingabe = Item.FreieEingabe;
			Gruppensortierung = Item.Gruppensortierung;
			Gruppierung = Item.Gruppierung;
			ID = Item.ID;
			InFilterSichtbar = Item.InFilterSichtbar;
			InListenSichtbar = Item.InListenSichtbar;
			InterneBemerkungen = Item.InterneBemerkungen;
			IstAnsprechpartnerfilter = Item.IstAnsprechpartnerfilter;
			IstAuftragsfilter = Item.IstAuftragsfilter;
			IstFallfilter = Item.IstFallfilter;
			IstFirmenAdressfilter = Item.IstFirmenAdressfilter;
			IstGruppenfilter = Item.IstGruppenfilter;
			IstKontaktefilter = Item.IstKontaktefilter;
			IstMitarbeiterfilter = Item.IstMitarbeiterfilter;
			IstMitgliederfilter = Item.IstMitgliederfilter;
			IstPersonenAdressfilter = Item.IstPersonenAdressfilter;
			IstPersonenfilter = Item.IstPersonenfilter;
			IstRessourcenartFilter = Item.IstRessourcenartFilter;
			IstTeilnehmerfilter = Item.IstTeilnehmerfilter;
			IstUnterrichtsfilter = Item.IstUnterrichtsfilter;
			IstVerträgefilter = Item.IstVerträgefilter;
			IstVorgängeArbeitsschrittefilter = Item.IstVorgängeArbeitsschrittefilter;
			IstVorgängefilter = Item.IstVorgängefilter;
			Kurzname = Item.Kurzname;
			MandantID = Item.MandantID;
			Nutzungshinweis = Item.Nutzungshinweis;
			Standardwert = Item.Standardwert;
			Typ = Item.Typ;

			// Example: Feldname "Ort" gives key "Ort.FilterfeldEinträge", and a second view model
			// for that field within the expiry window receives the same list object.
			var ff = Cache.GetFromCache<List<FilterFieldEntryViewModel>>(Item.Feldname + ".FilterfeldEinträge");
			if (ff != null)
			{
				Eintraege = ff;
			}
			else
			{
				ReadFilterFieldEntries(Item.Eintraege);
			}
			ReadFilterFieldAddresses(Item.FilterfelderAdressen);
			ReadFilterFieldContracts(Item.FilterfelderAufträge);
			ReadFilterFieldGroups(Item.FilterfelderGruppen);
			ReadFilterFieldContacts(Item.FilterfelderKontakte);
			ReadFilterFieldCourses(Item.FilterfelderKurse);
			ReadFilterFieldMembers(Item.FilterfelderMitgliedschaften);
			ReadFilterFieldProcesses(Item.FilterfelderVorgänge);
			ReadFilterFieldProcessSteps(Item.FilterfelderVorgängeArbeitsschritte);
			ReadFilterFieldResourceTypes(Item.Ressourcenarten);
			ReadFilterFieldParticipantEntries(Item.TnEintraege);
			ReadFilterFieldContractEntries(Item.Vertragsmerkmale);
		}

		private void ReadFilterFieldContractEntries(List<FilterfelderVerträge> itemVertragsmerkmale)
		{
			VertragsMerkmale = itemVertragsmerkmale.Select(x => new FilterFieldContractEntryViewModel(x)).ToList();
		}

		private void ReadFilterFieldParticipantEntries(List<FilterfelderTn> itemTnEintraege)
		{
			TnEintraege = itemTnEintraege.Select(x => new FilterFieldParticipantEntryViewModel(x)).ToList();
		}

		private void ReadFilterFieldResourceTypes(List<FilterfelderRessourcenarten> itemRessourcenarten)
		{
			Ressourcearten = itemRessourcenarten.Select(x => new FilterFieldResourceViewModel(x)).ToList();
		}

		private void ReadFilterFieldProcessSteps(List<FilterfelderVorgängeArbeitsschritte> itemFilterfelderVorgängeArbeitsschritte)
		{
			Arbeitsschritte = itemFilterfelderVorgängeArbeitsschritte.Select(x => new FilterFieldProcessStepViewModel(x)).ToList();
		}

		private void ReadFilterFieldProcesses(List<Priletra.life.data.EntityClasses.FilterfelderVorgänge> itemFilterfelderVorgänge)
		{
			Vorgaenge = itemFilterfelderVorgänge.Select(x => new FilterFieldProcessViewModel(x)).ToList();
		}

		private void ReadFilterFieldMembers(List<Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften> itemFilterfelderMitgliedschaften)
		{
			Mitgliedschaften = itemFilterfelderMitgliedschaften.Select(x => new FilterFieldMemberViewModel(x)).ToList();
		}

		private void ReadFilterFieldCourses(List<Priletra.life.data.EntityClasses.FilterfelderUnterrichte> itemFilterfelderKurse)
		{
			Kurse = itemFilterfelderKurse.Select(x => new FilterFieldCourseViewModel(x)).ToList();
		}

		private void ReadFilterFieldContacts(List<Priletra.life.data.EntityClasses.FilterfelderKontakte> itemFilterfelderKontakte)
		{
			Kontakte = itemFilterfelderKontakte.Select(x => new FilterFieldContactViewModel(x)).ToList();
		}

		private void ReadFilterFieldGroups(List<Priletra.life.data.EntityClasses.FilterfelderGruppen> itemFilterfelderGruppen)
		{
			Gruppen = itemFilterfelderGruppen.Select(x => new FilterFieldGroupViewModel(x)).ToList();
		}

		private void ReadFilterFieldContracts(List<Priletra.life.data.EntityClasses.FilterfelderAufträge> itemFilterfelderAufträge)
		{
			Auftraege = itemFilterfelderAufträge.Select(x => new FilterFieldContractsViewModel(x)).ToList();
		}

		private void ReadFilterFieldAddresses(List<Priletra.life.data.EntityClasses.FilterfelderAdressen> itemFilterfelderAdressen)
		{
			this.FilterfelderAdressen = itemFilterfelderAdressen.Select(x => new FilterFieldAddressViewModel(x)).ToList();
		}

		/// <summary>
		/// Wraps each entry row in a view model, then stores the list in the shared cache so later
		/// ReadValues calls for the same Feldname skip this rebuild.
		/// </summary>
		private void ReadFilterFieldEntries(List<Priletra.life.data.EntityClasses.FilterfelderEintraege> itemEintraege)
		{
			Eintraege = itemEintraege.Select(x => new FilterFieldEntryViewModel(x)).ToList();
			// TimeSpan.FromMinutes(3).TotalMilliseconds is 180000, the sliding lifetime handed to
			// the entry's timer.
			Cache.AddToCache(Feldname + ".FilterfeldEinträge", Eintraege, TimeSpan.FromMinutes(3).TotalMilliseconds);
		}

		public override void WriteValues(Filterfelder Item)
		{
		}

		/// <summary>
		/// Returns true unconditionally, overriding the base class value.
		/// </summary>
		public override bool SupportsTechDaten
		{
			get
			{ return true; }
		}


	}
}
