/*
 * Builds the quota tab of an order-editing page and the models behind its grids and edit dialogs.
 * KontingenteViewModel reads the order from its navigation parameter, chooses which entry lists to
 * show from the order type, and tells each one to load. KontingentEntriesViewModel supplies the
 * grid columns and loads the order's non-deleted quota rows. KontingentEditViewModel edits one
 * quota. It keeps the amount stored on the quota in seconds and shows it to the user in a chosen
 * unit and sign. KontingenteEditViewModel bundles several such edit models with a note text and
 * its visibility.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

using Microsoft.EntityFrameworkCore;

using Priletra.connect.core.UserControls;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Bars;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Reporting.BaseClasses;
using Priletra.life.Reporting.ProductionSheet;
using Priletra.life.Scenes;
using Priletra.life.Tools;
using Priletra.life.Types;
using Priletra.life.Types.Process;
using Priletra.life.Types.ViewModel;
using Priletra.Resources;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;

using ViewModelBase = Raldero.Components.UI.ViewModelBase;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class KontingenteViewModel : NavigationAwareDataViewModelBase
    {
        /// <summary>
        /// Replaced as a whole by InitializeView on each load, so bindings see a new array rather
        /// than changes inside the old one.
        /// </summary>
        public KontingentEntriesViewModelBase[] Items
        {
            get => GetValue<KontingentEntriesViewModelBase[]>();
            private set => SetValue(value);
        }      

        /// <summary>
        /// NavigationParameter must be an AuftraegeBearbeitenPageViewModel. InitializeView catches
        /// its own exceptions, so ClearBusy still runs when loading the lists fails.
        /// </summary>
        public async override void LoadData(LoadEventMessage data)
        {
            SetBusy("Kontingente werden abgerufen...");

            var viewModel = (AuftraegeBearbeitenPageViewModel)NavigationParameter;
            await InitializeView(viewModel);

            ClearBusy();
        }

        private async Task InitializeView(AuftraegeBearbeitenPageViewModel orderVm)
        { 
            // The context is disposed in the finally block on every path, including when building
            // or loading the lists throws.
            var db = ConnectionManager.NewDataContext(nameof(InitializeView));

            try
            {
                var auftragId = orderVm.ActAuftrag.ID;
                // The order type is derived from the short code of the order's type, not from its
                // ID.
                var orderTypeEnum = AufträgeManager.GetOrderTypeEnum(orderVm.ActAuftrag.Typ.Kuerzel);

                // Orders of type PAG or AuL get both the quota list and the capacity list. Every
                // other type gets only the capacity list.
                if (orderTypeEnum is Auftragstyp.PAG or Auftragstyp.AuL)
                    Items = new KontingentEntriesViewModelBase[] {
                         new KontingentEntriesViewModel(auftragId),
                         new PlatzkapazitätenViewModel(auftragId),
                     };
                else
                    Items = new KontingentEntriesViewModelBase[] {
                         new PlatzkapazitätenViewModel(auftragId),
                     };

                // Each list loads its own data. This method only creates them and starts them in
                // order.
                foreach (var item in Items)
                    item.LoadData(null);
            }
            catch (Exception e)
            {
                // Failures are shown to the user in a message box instead of being passed on to
                // the navigation caller.
                Msg.Show("Kontingente", "Fehler beim Laden", e.Message, e, MsgIcons.Error);
            }
            finally
            {
                if (db != null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// These overrides return true unconditionally, so this tab never blocks a load or save
        /// request and has nothing of its own to save.
        /// </summary>
        public override bool LoadDataRequested(LoadEventMessage data) { return true; }

        public override bool SaveDataRequested(SaveEventMessage data) { return true; }

        public override bool SaveData(SaveEventMessage data) { return true; }
    }

    /// <summary>
    /// Serves two modes. In quota view it edits amount, unit, sign and product of one quota.
    /// Otherwise it offers only the accept and decline actions.
    /// </summary>
    public class KontingentEditViewModel : ViewModelBase, ISupportsProductSelection
    {
        /// <summary>
        /// The amount fields are initialised only in quota view. In the other mode, AnzahlInput and
        /// its unit keep their defaults.
        /// </summary>
        public KontingentEditViewModel(KontingentEntriesViewModelBase parent, KontingentViewModelBase kontingent, bool isKontingentView, int ueFaktor)
        {
            Parent = parent;
            Kontingent = kontingent;
            IsKontingentView = isKontingentView;
            UeFaktor = ueFaktor;

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            if (IsKontingentView)
            {
                InitializeAnzahlInput();
                // Calling SetValue with the property name skips OnProduktIdChanged, so opening the
                // dialog neither reloads the product nor asks about renaming.
                SetValue(Kontingent.ProduktId, nameof(ProduktId));
                // This comes after InitializeAnzahlInput because IsDeltaChanged reads the sign of
                // AnzahlInput, which must already hold the loaded amount.
                IsDelta = kontingent.Properties.IsDelta;
                Decimals = parent.AuftragSettings.AsaMnQuotaDecimals;
            }
        }

        public RelayCommand<string> ActionCommand { get; private set; }

        private bool ActionCommandCanExecute(string parameter)
        {
            // Only the two action parameters are allowed, and only outside quota view.
            return (parameter == "EMAWACCEPT" || parameter == "EMAWDECLINE") && !IsKontingentView;
        }

        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "EMAWACCEPT":
                    // The dialog is closed before the parent is called, so any follow-up the
                    // parent starts appears after this window is gone.
                    CloseDialog();
                    Parent.SendAcceptContingent(Kontingent);
                    break;

                case "EMAWDECLINE":
                    CloseDialog();
                    Parent.StartDeclineContingentByDialog(Kontingent, false);
                    break;

                default:
                    throw new ArgumentException("KontingentEditViewModel::ActionCommandExecuted - Parameter is not supported!");
            }
        }

        /// <summary>
        /// Assumes the registered ICurrentWindowService is a CurrentWindowService. Setting
        /// DialogResult on a window shown as a modal dialog closes it with a positive result.
        /// </summary>
        private void CloseDialog()
        {
            ((CurrentWindowService)GetService<ICurrentWindowService>()).ActualWindow.DialogResult = true;
        }

        public KontingentViewModelBase Kontingent
        {
            get => GetValue<KontingentViewModelBase>();
            set => SetValue(value);
        }

        public bool FocusName
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int? ProduktId
        {
            get => GetValue<int?>();
            set => SetValue(value, OnProduktIdChanged);
        }

        /// <summary>
        /// Loads the chosen product into the quota. If the quota has no name yet, the product's
        /// name is copied without asking. Otherwise the user must confirm with OK before the
        /// existing name is overwritten.
        /// </summary>
        private async void OnProduktIdChanged()
        {
            if (ProduktId is not null)
            {
                await Kontingent.LoadProduktAsync(ProduktId!.Value);

                if (string.IsNullOrEmpty(Kontingent.Grund) ||
                    Msg.Show("Kontingente", "Produktänderung",
                             $"Möchten Sie auch die Produktbezeichnung \"{Kontingent.Produkt.Bezeichnung}\" als Bezeichnung für dieses Kontingent übernehmen?<br/><br/>Hierbei wird der vorhandene Name \"{Kontingent.Grund}\" überschrieben.",
                             MsgButtons.CancelOK, MsgIcons.Question) == MsgResult.OK)
                {
                    Kontingent.Grund = Kontingent.Produkt.Bezeichnung;
                    // Toggling instead of setting true makes sure a change notification fires each
                    // time, whatever the previous value was.
                    FocusName = !FocusName;
                }  
            }
            else
                Kontingent.ProduktId = null;
        }
        
        public bool IsKontingentView
        {
            get => GetValue<bool>();
            set => SetValue(value);
        } 

        public decimal AnzahlInput
        {
            get => GetValue<decimal>();
            set => SetValue(value, OnAnzahlInputChanged);
        }

        /// <summary>
        /// In quota view the mask follows the configured number of decimals, for example N2. In the
        /// other mode it shows whole numbers only.
        /// </summary>
        public string Mask => IsKontingentView ? $"N{Decimals}" : "N0";

        /// <summary>
        /// Every edit writes back to the quota at once, converted to seconds. For example, 1.5 in
        /// Stunden becomes 5400.
        /// </summary>
        private void OnAnzahlInputChanged()
        {
            Kontingent.Anzahl = CalculateToSeconds(AnzahlInput, AnzahlInputEinheit);
        }

        public AufwandEinheiten AnzahlInputEinheit
        {
            get => GetValue<AufwandEinheiten>();
            set => SetValue(value, OnAnzahlInputEinheitChanged);
        }

        public AufstockungReduzierungTyp AufstockungReduzierung
        {
            get => GetValue<AufstockungReduzierungTyp>();
            set => SetValue(value, AufstockungReduzierungChanged);
        }

        private void AufstockungReduzierungChanged()
        {
            // Keeps the magnitude and applies the sign of the chosen direction. For example, 4
            // with Reduzierung becomes -4, and -4 with Aufstockung becomes 4.
            AnzahlInput = Math.Abs(AnzahlInput) * (AufstockungReduzierung == AufstockungReduzierungTyp.Aufstockung ? 1 : -1);
        }

        public bool IsDelta
        {
            get => GetValue<bool>();
            set => SetValue(value, IsDeltaChanged);
        }

        public int Decimals
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Only switching delta on forces hours and derives the direction from the current sign.
        /// Switching it off leaves unit and amount as they are.
        /// </summary>
        private void IsDeltaChanged()
        {
            if (IsDelta)
            {
                AnzahlInputEinheit = AufwandEinheiten.Stunden;
                AufstockungReduzierung = AnzahlInput < 0 ? AufstockungReduzierungTyp.Reduzierung : AufstockungReduzierungTyp.Aufstockung;
            }
        }

        /// <summary>
        /// The getter shows the magnitude only, and the direction carries the sign. The setter sets
        /// the unit first, which re-expresses the stored seconds, and then overwrites AnzahlInput
        /// with the signed value.
        /// </summary>
        public decimal Stundenanzahl
        {
            get => Math.Abs(AnzahlInput);

            set
            {
                AnzahlInputEinheit = AufwandEinheiten.Stunden;
                AnzahlInput = (AufstockungReduzierung == AufstockungReduzierungTyp.Aufstockung ? 1 : -1) * Math.Abs(value);
            }
        }

        /// <summary>
        /// Changing the unit does not change the stored seconds. It only re-expresses them, for
        /// example 5400 seconds in Minuten shows 90. Setting AnzahlInput by name skips
        /// OnAnzahlInputChanged, so no rounded value is written back.
        /// </summary>
        private void OnAnzahlInputEinheitChanged()
        {
            Kontingent.AnzahlEinheit = AnzahlInputEinheit;
            SetValue(CalculateFromSeconds(Kontingent.Anzahl, AnzahlInputEinheit), "AnzahlInput");
        }

        /// <summary>
        /// The unit is set first and without its callback, because AnzahlInput is computed from it.
        /// Stundenanzahl is derived and has no storage of its own, so it is raised by hand.
        /// </summary>
        private void InitializeAnzahlInput()
        {
            SetValue(Kontingent.AnzahlEinheit, "AnzahlInputEinheit");
            SetValue(CalculateFromSeconds(Kontingent.Anzahl, AnzahlInputEinheit), "AnzahlInput");
            RaisePropertyChanged(nameof(Stundenanzahl));         
        }

        /// <summary>
        /// Minuten, ManuelleUE and Stunden are rounded to whole seconds, and Manntage is not.
        /// ManuelleUE counts UeFaktor minutes per unit, so with UeFaktor 45 an input of 2 gives 2 *
        /// 60 * 45 = 5400. A Manntag is 24 hours, 86400 seconds. Any other unit throws.
        /// </summary>
        private decimal CalculateToSeconds(decimal Wert, AufwandEinheiten Einheit)
        {
            return Einheit switch
            {
                AufwandEinheiten.Minuten => Math.Round(Wert * 60),
                AufwandEinheiten.ManuelleUE => Math.Round(Wert * 60 * UeFaktor),
                AufwandEinheiten.Stunden => Math.Round(Wert * 3600),
                AufwandEinheiten.Manntage => Wert * 3600 * 24,
                _ => throw new NotImplementedException(),
            };
        }

        /// <summary>
        /// This is the inverse of CalculateToSeconds, without rounding, so 90 seconds in Stunden
        /// gives 0.025. For ManuelleUE, a UeFaktor of 0 makes the decimal division throw
        /// DivideByZeroException.
        /// </summary>
        private decimal CalculateFromSeconds(decimal Wert, AufwandEinheiten Einheit)
        {
            return Einheit switch
            {
                AufwandEinheiten.Minuten => Wert / 60,
                AufwandEinheiten.ManuelleUE => Wert / 60 / UeFaktor,
                AufwandEinheiten.Stunden => Wert / 3600,
                AufwandEinheiten.Manntage => Wert / 3600 / 24,
                _ => throw new NotImplementedException(),
            };
        }

        /// <summary>
        /// The start of the period is preferred and the end is the fallback. The result is null
        /// when the quota, its period, or both dates are missing.
        /// </summary>
        public DateTime? PredefinedReferenceDate
        {
            get
            {
                var vonDate = Kontingent?.Zeitraum?.Von;
                return vonDate ?? Kontingent?.Zeitraum?.Bis;
            }
        }

        public KontingentViewModelBase[] AssignedItems;
        /// <summary>
        /// Set once in the constructor and used by both unit conversions.
        /// </summary>
        private readonly int UeFaktor;

        public string OriginalProduktZeitraumGroup;

        private readonly KontingentEntriesViewModelBase Parent;

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// Passes a set of edit models and an optional note to one dialog. The parameterless
    /// constructor leaves all three properties at their defaults.
    /// </summary>
    public class KontingenteEditViewModel : ViewModelBase
    {
        public KontingenteEditViewModel()
        {          
        }

        public KontingenteEditViewModel(KontingentEditViewModel[] Items, Visibility EditNoteVisibility, string EditNote)
        {
            this.EditNote = EditNote;
            this.EditNoteVisibility = EditNoteVisibility;
            this.Items = Items;
        }

        public string EditNote
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility EditNoteVisibility
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }

        public KontingentEditViewModel[] Items
        {
            get => GetValue<KontingentEditViewModel[]>();
            set => SetValue(value);
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// Lists the quota rows of one order. It adds quota-specific columns to those of its base
    /// class.
    /// </summary>
    public class KontingentEntriesViewModel : KontingentEntriesViewModelBase
    {
        public KontingentEntriesViewModel(int auftragId) : base(auftragId)
        {
        }

        protected override GridColumnModel[] GetSpecificGridColumns(Style NumericColumnStyle)
        {
            // The two hour columns show the entered value and the calculated value. Only the
            // calculated one shows a group summary. The grid is grouped by the hidden
            // ProduktZeitraumGroup column.
            return new GridColumnModel[]
            {
                new GridTimeUnitColumnModel()
                {
                     // With AsaMnQuotaDecimals 2 the format is "{0:N2} Std.". Without settings the
                     // format becomes "{0:N} Std.", while DecimalPlaces falls back to 0.
                     FieldName = "KontingentStunden",
                     Header = "Eingereicht",
                     HeaderToolTip = "Hier werden die gespeicherten Werte angezeigt.",
                     ColumnChooserHeaderCaption = "Kontingent, angelegt",
                     DisplayFormat = $"{{0:N{AuftragSettings?.AsaMnQuotaDecimals}}} Std.",
                     Style = NumericColumnStyle,
                     Width = 100d,
                     DecimalPlaces = AuftragSettings?.AsaMnQuotaDecimals ?? 0,
                     HoursFieldName = "KontingentStunden",
                     ShowGroupSummary = false,
                },
                new GridTimeUnitColumnModel()
                {
                     FieldName = "KontingentStundenKalk",
                     Header = "Kontingent",
                     HeaderToolTip = "Hier werden die kalkulierten Werte angezeigt, die z.B. aufgrund von Ablehnungen oder Stornierungen, unterschiedlich zur Eingabe sein können.",
                     ColumnChooserHeaderCaption = "Kontingent, berechnet",
                     DisplayFormat = $"{{0:N{AuftragSettings?.AsaMnQuotaDecimals}}} Std.",
                     Style = NumericColumnStyle,
                     Width = 100d,
                     DecimalPlaces = AuftragSettings?.AsaMnQuotaDecimals ?? 0,
                     HoursFieldName = "KontingentStundenKalk",
                     ShowGroupSummary = true,
                },
                new GridColumnModel()
                {
                     FieldName = "ProduktZeitraumGroup",
                     Header = "Kontingentname",
                     IsVisible = false,
                     IsAvailable = false,
                     GroupIndex = 0,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Kurzbezeichnung",
                     Header = "Produktkürzel",
                     HeaderToolTip = "Kurzbezeichnung des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Kurzbezeichnung",
                     Width = 80,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.ProduktNr",
                     Header = "Produkt-Nr.",
                     HeaderToolTip = "Nummer des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Produktnummer",
                     Width = 80,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Bezeichnung",
                     Header = "Produktbezeichnung",
                     HeaderToolTip = "Bezeichnung des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Bezeichnung",
                     Width = 140,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Kostenstelle",
                     Header = "Kostenstelle",
                     HeaderToolTip = "Kostenstelle des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Kostenstelle",
                     HorizontalHeaderContentAlignment = HorizontalAlignment.Center,
                     Width = 90,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Kostentraeger",
                     Header = "Kostenträger",
                     HeaderToolTip = "Kostenträger des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Kostenträger",
                     HorizontalHeaderContentAlignment = HorizontalAlignment.Center,
                     Width = 90,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Erlöskonto",
                     Header = "Erlöskonto",
                     HeaderToolTip = "Erlöskonto des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Erlöskonto",
                     Style = NumericColumnStyle,
                     Width = 70,
                     IsVisible = false,
                },
                new GridColumnModel()
                {
                     FieldName = "Produkt.Kostenkonto",
                     Header = "Kostenkonto",
                     HeaderToolTip = "Kostenkonto des Produkts",
                     ColumnChooserHeaderCaption = "Produkt, Kostenkonto",
                     Style = NumericColumnStyle,
                     Width = 70,
                     IsVisible = false,
                },
            };
        }

        /// <summary>
        /// UeFaktor is fetched first because each KontingentViewModel needs it to convert its
        /// amount. There is no catch here, so errors reach the caller after the context is
        /// disposed.
        /// </summary>
        internal async override Task LoadDataAsync()
        {
            var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
            try
            {
                UeFaktor = await MerkmaleManager.GetUeFaktorAuftrag(AuftragId);

                // Rows are read without tracking. Only rows that belong to this order, are not
                // marked deleted and have an AnzahlEinheit other than 2 are included. The filter
                // runs in the database, and the wrapping in KontingentViewModel happens in memory
                // after ToArrayAsync.
                var newItems = (await db.Kontingente.AsNoTracking().Where(x => x.AuftragID.HasValue && x.AnzahlEinheit != 2 && x.AuftragID.Value == AuftragId && x.TechDaten.Geloescht == false).ToArrayAsync()).Select(x =>
                {
                    return new KontingentViewModel(x, UeFaktor, null);
                });

                // Items is replaced with a new array, so earlier rows are dropped instead of
                // merged.
                Items = [.. newItems];
            }
            finally
            {
                if (db is not null)
                    await db.DisposeAsync();
            }
        }

        /// <summary>
        /// Names the stored layout of this grid, kept separate from other grids' saved settings.
        /// </summary>
        public override string GridSettingsName => "KontingentViewGridSettingsV2";
    }
}
