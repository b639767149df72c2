/*
 * Base view model for a Kontingente row. ReadValues copies the entity's columns into
 * change-notifying properties, getters derive minutes, hours, days and UE from the raw Anzahl, and
 * WriteValues writes edits back. The related Produkt is either taken from the entity or loaded
 * when ProduktId changes, and each change refreshes the key and text used to group rows by period
 * and product. State lives inside the KontingentEnhancedProperties object, so Properties must be
 * assigned, normally by ReadValues, before State is read. Records carrying an EreignisId count as
 * read-only.
 */
#nullable enable
#pragma warning disable IDE1006
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using Priletra.life;
using System.Windows.Threading;
using System.Xaml;
using Raldero.Types.Enums;
using Priletra.life.Shared;
using DevExpress.Xpf.Data;
using Priletra.life.Cosmos.SpecialRequests;
using Priletra.life.AdoTables;
using Raldero.Components.UI.Dialogs;
using Priletra.life.Services;
using Priletra.life.Components.Dialogs;
using Raldero.Components.Extensions;

using DevExpress.Xpf.Core.RuntimeThemeKeys;
using DevExpress.Mvvm.ViewModel;
using Raldero.Types;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Services.Object;
using Priletra.life.Services.Ui;
using Priletra.life.data;
using Priletra.life.Content;
using System.Data.SqlTypes;
using Raldero.Components.MailMerge;
using Priletra.life.Mail;
using DevExpress.Data.Utils.GraphControls;
using System.IO.Packaging;
using Raldero.Components.UI;
using Raldero.Components.FileServices;
using Raldero.Components.Miscellaneous;
using Priletra.life.Content.Berater;
using DevExpress.Spreadsheet;
using Priletra.life.KSC;
using Priletra.life.Content.Spezial.StmViewModel;
using Raldero.Components.Window;
using Priletra.life.Content.Stammdaten.StandardSchulungVM;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Microsoft.OData;
using Raldero.Types;
using DevExpress.Xpf.Editors.Helpers;
using System.Runtime.CompilerServices;
using DevExpress.Data.Async;
using System.ComponentModel.DataAnnotations.Schema;
using DevExpress.Xpf.Grid.Native;
using Microsoft.Win32.SafeHandles;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors.Filtering;
using DevExpress.Data.Extensions;
using DevExpress.Xpf.PivotGrid;
using Priletra.life.SerienBrief;
using Priletra.life.SerienBrief.Klasses;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using Priletra.life.Services.PersonenRegNr;
using Priletra.life.Services.Plan;
using Priletra.life.Ui.PersonenRegNr;
using Priletra.life.Spezial.Statistik;
using DevExpress.It.Resources.Main;
using Priletra.life.Content.Auswertungen.Lehrgangs_und_Dozentenplanung.Plan.Rückmeldung;
using DevExpress.Xpf.Editors;
using Emaw.Core.Cosmos.CosmosLogging.CosmosDB;
using Emaw.Core.Cosmos.Model;
using Priletra.life.Content.Spezial;
using DevExpress.Spreadsheet.Charts;
using DevExpress.Xpf.Scheduling;
using Priletra.Navigator;
using Priletra.life.Loggin;
using Raldero.Infrastructure.Extensions;
namespace Priletra.life.Content.Auftrag.Stammdaten
{
    /// <summary>
    /// Abstract, so derived types decide how an entity is supplied; field mapping, unit conversion
    /// and product loading all live here.
    /// </summary>
    public abstract class KontingentViewModelBase : SingleDbDataItemViewModel<Kontingente>
    {
        /// <summary>
        /// Chains with null so derived constructors get an initialized TechDaten without any entity
        /// being read.
        /// </summary>
        protected KontingentViewModelBase() : this(null)
        {

        }

        /// <summary>
        /// Minutes per UE, used as the divisor in KontingentUE; derived constructors may replace it
        /// before reading values.
        /// </summary>
        internal int UeFaktor = 45;
        /// <summary>
        /// OriginalItem and ReadValues are only touched when an entity is given; otherwise all
        /// properties keep their defaults.
        /// </summary>
        protected KontingentViewModelBase(Kontingente? item)
        {
            TechDaten = new();
            if (item is not null)
            {
                OriginalItem = item;
                ReadValues(item);
            }
        }

        /// <summary>
        /// A set EreignisId locks the record; IsReadOnlyReason holds the message that explains why.
        /// </summary>
        public bool IsReadOnly => EreignisId is not null;
        public Visibility IsReadOnlyVisibility => IsReadOnly.ToVisibility();
        public string IsReadOnlyReason => "Diese Platzkapazität ist schreibgeschützt, da diese Daten über EMAW festgelegt werden.";
        /// <summary>
        /// Pending is reported only for records that also carry an EreignisId; a pending state
        /// without one yields false.
        /// </summary>
        public bool IsPending => State == ContingentState.pending && EreignisId is not null;
        public Visibility IsPendingVisibility => IsPending.ToVisibility();


        #region Allgemein

        public int Id
        {
            get { return GetValue<Int32>(); }
            set { SetValue<Int32>(value); }
        }

        public Int32? AbschnittId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        /// <summary>
        /// Anzahl is divided by 60 to give minutes, so it is held in seconds; 5400 gives 90.
        /// </summary>
        public decimal KontingentMinuten
        {
            get
            {
                decimal CalcZeit = (decimal)Anzahl;
                return CalcZeit / 60;
            }
        }
        /// <summary>
        /// Seconds divided by 3600; 5400 gives 1.5 hours.
        /// </summary>
        public decimal KontingentStunden
        {
            get
            {
                decimal CalcZeit = Anzahl;
                return CalcZeit / 60 / 60;
            }
        }
        /// <summary>
        /// Seconds divided by 86400; 43200 gives 0.5 days.
        /// </summary>
        public decimal KontingentTage
        {
            get
            {
                decimal CalcZeit = (decimal)Anzahl;
                return CalcZeit / 60 / 60 / 24;
            }
        }

        /// <summary>
        /// Minutes divided by UeFaktor; 90 minutes at a factor of 45 give 2 UE. A factor of 0
        /// returns 0 instead of dividing by zero.
        /// </summary>
        public decimal KontingentUE
        {
            get
            {
                if (UeFaktor==0)
                {
                    return 0;
                }
                return KontingentMinuten / UeFaktor;
            }
        }

        /// <summary>
        /// Returns hours only for states outside the six listed, such as pending; the listed states
        /// yield null, so no calculated hours appear for them.
        /// </summary>
        public decimal? KontingentStundenKalk
        {
            get
            {
                return State switch
                {
                    ContingentState.einlesen => null,
                    ContingentState.einverstanden => null,
                    ContingentState.fertig => null,
                    ContingentState.fertigundbestaetigt => null,
                    ContingentState.future => null,
                    ContingentState.offered => null,
                    _ => KontingentStunden,
                };
            }
        }

        public decimal Anzahl
        {
            get { return GetValue<Decimal>(); }
            set { SetValue<Decimal>(value); }
        }

        public AufwandEinheiten AnzahlEinheit
        {
            get { return GetValue<AufwandEinheiten>(); }
            set { SetValue<AufwandEinheiten>(value); }
        }

        public Int32? AnzahlReha
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        public int? AuftragId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        public int? DebitorId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        /// <summary>
        /// The private setter also raises State, because State reads through this object and would
        /// otherwise keep showing the old value.
        /// </summary>
        public KontingentEnhancedProperties Properties
        {
            get { return GetValue<KontingentEnhancedProperties>(); }
            private set { SetValue(value, () => { RaisePropertyChanged(nameof(State)); }); }
        }

        /// <summary>
        /// Reads and writes go straight into Properties, which must not be null. The setter changes
        /// that object in place, so the reference stays the same and State has to be raised by
        /// hand.
        /// </summary>
        public ContingentState State
        {
            get { return Properties.State ; }
            set { Properties.State = value; RaisePropertyChanged(nameof(State)); }
        }

        public Guid? EreignisIdBestätigung
        {
            get { return GetValue<Guid?>(); }
            set { SetValue<Guid?>(value); }
        }

        public Guid? EreignisId
        {
            get { return GetValue<Guid?>(); }
            set { SetValue<Guid?>(value); }
        }

        public int? FirmaId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        public string? Grund
        {
            get { return GetValue<String?>(); }
            set { SetValue<String?>(value); }
        }

        /// <summary>
        /// Group key of the form yyyyMMdd-yyyyMMdd:ProduktId built from the period bounds and
        /// product id, so rows with the same product and period share one key. A null ProduktId
        /// leaves the part after the colon empty.
        /// </summary>
        public string ProduktZeitraumGroup => $"{Zeitraum.Von:yyyyMMdd}-{Zeitraum.Bis:yyyyMMdd}:{ProduktId}";
        /// <summary>
        /// Shows the period followed by the product's short name, falling back to its full name
        /// when the short one is null; without a product only the period is shown.
        /// </summary>
        public string ProduktZeitraumGroupText => Produkt != null ? $"{Zeitraum}: {Produkt.Kurzbezeichnung ?? Produkt.Bezeichnung}" : $"{Zeitraum}";

        public int? PersonId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        public int? ProduktId
        {
            get => GetValue<int?>();
            // Each change goes through OnProduktIdChanged so that Produkt follows the id.
            set => SetValue(value, OnProduktIdChanged);
        }

        /// <summary>
        /// Loads the matching product when an id is set and clears Produkt when the id is removed.
        /// It runs as async void, so the setter returns before the load ends.
        /// </summary>
        private async void OnProduktIdChanged()
        {
            if (ProduktId.HasValue)
            {
                await LoadProduktAsync(ProduktId.Value);
            }
            else
            {
                Produkt = null;
            }
        }

        /// <summary>
        /// Keeps ProduktId and Produkt in step for the given id. The id is written with plain
        /// SetValue rather than the property setter, so OnProduktIdChanged is not called again and
        /// no second load starts.
        /// </summary>
        internal async Task LoadProduktAsync(int ProduktId)
        {
            if (!this.ProduktId.HasValue || this.ProduktId.Value != ProduktId)
            {
                SetValue(ProduktId, nameof(ProduktId));
            }

            // The database is queried only when no product is held or the held one has another id;
            // SingleAsync throws if no row or more than one row has that id.
            if (Produkt == null || Produkt.ID != ProduktId)
            {
                // A short-lived context is opened for this query and disposed at the end of the
                // block; AsNoTracking returns an entity that this context does not track.
                using var db = ConnectionManager.NewDataContext(nameof(LoadProduktAsync));
                var x = await db.Produkte.AsNoTracking().Where(x => x.ID == ProduktId).SingleAsync();
                Produkt = x;
            }
        }

        public Produkte Produkt
        {
            get => GetValue<Produkte>();
            // Changing the product refreshes the group key and text, which depend on it.
            set => SetValue(value, ProduktChanged);
        }

        private void ProduktChanged()
        {
            RaisePropertiesChanged(new[] { nameof(ProduktZeitraumGroup), nameof(ProduktZeitraumGroupText) });
        }

        /// <summary>
        /// Cached result of GetProductVersion.
        /// </summary>
        ProductVersion productVersion;

        /// <summary>
        /// Built from Produkt on the first call and then reused; the cached instance is kept even
        /// if Produkt changes later.
        /// </summary>
        public ProductVersion GetProductVersion()
        {
            if (productVersion == null)
            {
                productVersion = new ProductVersion(Produkt);
            }
            return productVersion;
        }

        public int? TeilnahmeId
        {
            get { return GetValue<Int32?>(); }
            set { SetValue<Int32?>(value); }
        }

        public ZeitraumType Zeitraum
        {
            get { return GetValue<ZeitraumType>(); }
            set { SetValue<ZeitraumType>(value); }
        }


        /// <summary>
        /// Filled from the entity in ReadValues and copied back in WriteValues through
        /// WriteTechDaten.
        /// </summary>
        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue<TechDatenType>(value); }
        }

        #endregion

        /// <summary>
        /// Tells the base class that this entity carries TechDaten.
        /// </summary>
        public override bool SupportsTechDaten => true;

        /// <summary>
        /// Raises the period, the group texts, the calculated hours and the state, which can change
        /// without their own setters running. Derived classes add their own derived values.
        /// </summary>
        public virtual void UpdateDisplayValues()
        {
            RaisePropertiesChanged(new string[] { nameof(Zeitraum), nameof(ProduktZeitraumGroup), nameof(ProduktZeitraumGroupText), nameof(KontingentStundenKalk), nameof(State) });
        }

        /// <summary>
        /// Serializes the view model's current Properties through PropertyManager and returns the
        /// text.
        /// </summary>
        internal string GetEnhancedProperties(KontingentEnhancedProperties properties)
        {
            return PropertyManager.Instance.Serialize(Properties);
        }

        /// <summary>
        /// A null entity leaves all values unchanged.
        /// </summary>
        public override void ReadValues(Kontingente? Item)
        {
            if (Item is null) return;
            Id = Item.ID;
            AbschnittId = Item.AbschnittID;
            // Anzahl comes from the Anzahl2 column; the unit is stored as an int and cast to
            // AufwandEinheiten.
            Anzahl = Item.Anzahl2; 
            AnzahlEinheit = (AufwandEinheiten)Item.AnzahlEinheit;
            AnzahlReha = Item.AnzahlReha;
            AuftragId = Item.AuftragID;
            DebitorId = Item.DebitorID;
            EreignisIdBestätigung = Item.EreignisIDBestaetigung;
            EreignisId = Item.EreignsID;
            FirmaId = Item.FirmaID;
            Grund = Item.Grund;
            PersonId = Item.PersonID;
            // A loaded Produkt is taken as is, and the id is written with plain SetValue so no
            // database load starts. Otherwise the ProduktId setter loads the product for the id,
            // or clears Produkt when the id is null.
            if (Item.Produkt != null)
            {
                Produkt = Item.Produkt;
                SetValue(Item.ProduktID, nameof(ProduktId));
            }
            else
            {
                ProduktId = Item.ProduktID;
            }
            TeilnahmeId = Item.TeilnahmeID;
            // A new ZeitraumType is built from the entity's period instead of reusing the entity's
            // instance.
            Zeitraum = new ZeitraumType(Item.Zeitraum);
            // Assigning Properties also raises State, which reads from it.
            Properties = Item.EnhancedProps;
            WriteTechDaten(TechDaten, Item.TechDaten);
            // These computed properties depend on the values just read but have no setter of their
            // own, so they are raised here.
            RaisePropertiesChanged(new[] { nameof(IsReadOnly), nameof(IsReadOnlyVisibility), nameof(IsPending)
                , nameof(IsPendingVisibility), nameof(ProduktZeitraumGroup), nameof(ProduktZeitraumGroupText) });
        }

        /// <summary>
        /// Copies the view model back onto the entity and assigns each column only when its value
        /// differs, leaving unchanged columns as they are. Item must not be null.
        /// </summary>
        public override void WriteValues(Kontingente? Item)
        {
            if (!object.Equals(Item.ID, Id)) { Item.ID = Id; }
            if (!object.Equals(Item.AbschnittID, AbschnittId)) { Item.AbschnittID = AbschnittId; }
            if (!object.Equals(Item.Anzahl2, Anzahl)) { Item.Anzahl2 = Anzahl; }
            // The enum is compared and stored as its int value, matching the cast in ReadValues.
            if (!object.Equals(Item.AnzahlEinheit, (int)AnzahlEinheit)) { Item.AnzahlEinheit = (int)AnzahlEinheit; }
            if (!object.Equals(Item.AnzahlReha, AnzahlReha)) { Item.AnzahlReha = AnzahlReha; }
            if (!object.Equals(Item.AuftragID, AuftragId)) { Item.AuftragID = AuftragId; }
            if (!object.Equals(Item.DebitorID, DebitorId)) { Item.DebitorID = DebitorId; }
            if (!object.Equals(Item.EreignisIDBestaetigung, EreignisIdBestätigung)) { Item.EreignisIDBestaetigung = EreignisIdBestätigung; }
            if (!object.Equals(Item.EreignsID, EreignisId)) { Item.EreignsID = EreignisId; }
            if (!object.Equals(Item.FirmaID, FirmaId)) { Item.FirmaID = FirmaId; }
            if (!object.Equals(Item.Grund, Grund)) { Item.Grund = Grund; }
            if (!object.Equals(Item.PersonID, PersonId)) { Item.PersonID = PersonId; }
            if (!object.Equals(Item.ProduktID, ProduktId)) { Item.ProduktID = ProduktId; }
            if (!object.Equals(Item.TeilnahmeID, TeilnahmeId)) { Item.TeilnahmeID = TeilnahmeId; }
            // A new ZeitraumType is assigned rather than the view model's own instance.
            if (!object.Equals(Item.Zeitraum, Zeitraum)) { Item.Zeitraum = new ZeitraumType(Zeitraum); }
            // Properties and TechDaten are written on every call, without the difference check
            // used for the columns above; WriteTechDaten takes its arguments in the reverse order
            // from ReadValues.
            PropertyManager.SetPropertyString(Item, Properties);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

    }
}
