/*
 * Two view models for the billing settings of an order. BgsSettingsViewModel copies an order
 * entity into bindable values. When the product id changes it fills the account fields from that
 * product, and it builds a BillingProfiles list that starts with the default profile. On save it
 * writes the product id and the profiles back to a freshly loaded copy of the order.
 * StandardBillingProfileViewModel wraps one profile and passes edits straight to the profile
 * object. Its ActionCommand edits, adds or removes entries in its parent's BillingProfiles list.
 * LoadData must run before SaveData, because saving does nothing until an order has been read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Resources;
using Priletra.Resources;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;


namespace Priletra.life.Content.Auftrag.Stammdaten
{
	public class BgsSettingsViewModel : NavigationAwareDataViewModelBase
	{

		/// <summary>
		/// The order last read by LoadData. SaveData uses only its ID to fetch a fresh copy, and
		/// returns early while this is null.
		/// </summary>
		private Auftraege OriginalItem;


         internal void SetActualAuftrag(AuftragViewModel Item)
        {
            this.Parent = Item;
        }

        public AuftragViewModel Parent  
        {
            get { return GetValue<AuftragViewModel>(); }
            set { SetValue<AuftragViewModel>(value); }
        }
        public AuftraegeBearbeitenPageViewModel ParentPageModel 
        {
            get { return GetValue<AuftraegeBearbeitenPageViewModel>(); }
            set { SetValue<AuftraegeBearbeitenPageViewModel>(value); }
        }

        public AuftraegeEnhancedProperties Properties
        {
            get { return GetValue<AuftraegeEnhancedProperties>(); }
            // The setter passes OnProduktIdChanged to SetValue, so assigning new properties can
            // also reload or clear the product account fields.
            private set { SetValue<AuftraegeEnhancedProperties>(value, OnProduktIdChanged); }
        }

        public int? WirtschaftsjahrID
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }

        public int? ProduktId
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value, OnProduktIdChanged); }
        }
        public int? Erlöskonto
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }
        public int? Kostenkonto
        {
            get { return GetValue<int?>(); }
            set { SetValue<int?>(value); }
        }
        public String Kostenstelle
        {
            get { return GetValue<string>(); }
            set { SetValue<String>(value); }
        }
        public String Kostenträger
        {
            get { return GetValue<string>(); }
            set { SetValue<String>(value); }
        }

        public DebitorViewModel[] Debitoren { get; private set; }


        /// <summary>
        /// A product id loads that product's accounts in the background. Null clears all four
        /// account fields, so stale values from an earlier product never remain.
        /// </summary>
        private void OnProduktIdChanged()
        {
            if (ProduktId.HasValue)
                LoadProductAsync(ProduktId.Value);
            else
                ClearProductData();
        }
        
        /// <summary>
        /// Runs fire-and-forget as async void. A deleted or missing product leaves the current
        /// account values untouched instead of clearing them.
        /// </summary>
        private async void LoadProductAsync(Int32 ProductId)
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(AghSettingsViewModel) + "::" + nameof(LoadProductAsync)))
            {
                var product = await db.Produkte.SingleOrDefaultAsync(x => x.ID == ProductId && x.TechDaten.Geloescht == false);
                if (product != null)
                {
                    ApplyProductData(product);
                }
            }
        }

        private void ApplyProductData(Produkte Product)
        {
            this.Erlöskonto = Product.Erlöskonto;
            this.Kostenkonto = Product.Kostenkonto;
            this.Kostenstelle = Product.Kostenstelle;
            this.Kostenträger = Product.Kostentraeger;
        }

        private void ClearProductData()
        {
            this.Erlöskonto = null;
            this.Kostenkonto = null;
            this.Kostenstelle = null;
            this.Kostenträger = null;
        }

        /// <summary>
        /// Chooses the newest non-deleted fiscal year of the current client, ordered by the start
        /// of its period. If the client has none, WirtschaftsjahrID keeps its previous value.
        /// </summary>
        private async void DetermineCurrentFiscalYearAsync()
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(AghSettingsViewModel) + "::" + nameof(DetermineCurrentFiscalYearAsync)))
            {
                var current = await db.Wirtschaftsjahre.Where(x => x.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false).OrderByDescending(x => x.Zeitraum.Von).FirstOrDefaultAsync();
                if (current != null)
                {
                    this.WirtschaftsjahrID = current.ID;
                }
            }
        }

        /// <summary>
        /// Null entries are dropped first, so a null NewValue never matches. The d4 format pads the
        /// account in the message, for example 42 becomes "0042" and 4400 stays "4400".
        /// </summary>
        private void ValidateKonto(Int32? NewValue, IEnumerable<Int32?> CheckValues)
        {

            var values = CheckValues.Where(x => x.HasValue);
            if (values.Contains(NewValue))
            {
                Msg.Show("Buchhaltung", "Konflikt mit anderen Konten", $"Das Konto \"{NewValue:d4}\" wurde bereits bei einer anderen Kontoart angegeben. Beachten Sie, dass die Konten für die Generierung unterschiedlich sein müssen.");
            }
        }

        public void ReadValues(Auftraege Item)
        {
            if (Item == null) return;
            
            // Setting ProduktId starts the product load, so the account fields are refilled from
            // the product and not from the order.
            this.ProduktId = Item.ProdukteID;
            this.Debitoren = Item.Debitoren.Select(x => new DebitorViewModel(x)).ToArray();

            Properties = AufträgeManager.GetEnhancedProperties(Item);

            // The list is rebuilt on each read. Index 0 always holds the default profile, and a
            // new default is created when none is stored. SingleOrDefault throws if more than one
            // stored profile is marked as default.
            BillingProfiles.Clear();
            bool hasBillingProfiles = Properties.BgsBillingProfiles?.Any(x => !x.IsDefaultProfile) ?? false;
            var defaultBillingProfile = Properties.BgsBillingProfiles?.SingleOrDefault(x => x.IsDefaultProfile);
            BillingProfiles.Add(new BgsBillingProfileViewModel(this, Item, defaultBillingProfile, "Abrechnungsprofil"));
            if (hasBillingProfiles)
            {
                // The remaining profiles follow in their stored order. The default is skipped here
                // because it was already added above.
                foreach (var profile in Properties.BgsBillingProfiles.Where(x => !x.IsDefaultProfile))
                    BillingProfiles.Add(new BgsBillingProfileViewModel(this, profile));
            }
            // Started without waiting, so WirtschaftsjahrID may still hold its old value when
            // ReadValues returns.
            DetermineCurrentFiscalYearAsync();
        }

        public void WriteValues(Auftraege Item)
        {
            // The product id is assigned only when it differs, so an unchanged order is left
            // untouched.
            if (!Object.Equals(Item.ProdukteID, ProduktId))
            {
                Item.ProdukteID = ProduktId;
            }
            // Profiles are stored in list order, which keeps any additions or removals made in the
            // UI.
            Properties.BgsBillingProfiles = this.BillingProfiles.Select(x => x.Profile).ToArray();
        }

        public ObservableCollection<BgsBillingProfileViewModel> BillingProfiles { get; } = new ObservableCollection<BgsBillingProfileViewModel>();


        public override async void LoadData(LoadEventMessage data)
        {
            // Reads from the parent's order. The order is assigned to OriginalItem only after
            // ReadValues has copied its values.
            if (this.Parent.OriginalItem != null)
            {
                var auftrag = this.Parent.OriginalItem;
                {
                    ReadValues(auftrag);
                    this.OriginalItem = auftrag;
                }
            }
           
        }

        public override Boolean LoadDataRequested(LoadEventMessage data)
        {
            return true;
        }



        public override bool SaveDataRequested(SaveEventMessage data)
        {
            return true;
        }

        public override bool SaveData(SaveEventMessage data)
        {
            if (this.OriginalItem == null) return true;

            MainModule.ActivateSplashScreen("Speichern...");
            try
            {
	            // A new context loads the order again by ID. Single throws if the order no longer
	            // exists, and the finally block still closes the splash screen.
	            using (var db = ConnectionManager.NewDataContext("SaveData"))
	            {
	                var original = db.Auftraege.Single(x => x.ID == OriginalItem.ID);

	                WriteValues(original);
	                    // Enhanced properties are written after WriteValues, because WriteValues
	                    // has just replaced their billing profiles.
	                    AufträgeManager.SetEnhancedProperties(original, Properties);
                
	                // The change timestamp is set only when the context reports changes, so saving
	                // an unedited order does not update it.
	                if (db.HasChanges()) original.TechDaten.ChangedNow();
	                db.SaveChanges();

	                return true;
	            }
            }
            finally
            {
                MainModule.DeactivateSplashScreen();
            }
        }


    }



    /// <summary>
    /// ViewModel für ein einzelnes Standard-Abrechnungsprofil
    /// </summary>
    public class StandardBillingProfileViewModel : ViewModelBase, ISupportsProductSelection
    {
        private readonly StandardSettingsViewModel ParentSettings;
        /// <summary>
        /// The wrapped profile. Every bound property below reads and writes it directly, so edits
        /// appear in the parent's list of profiles at once.
        /// </summary>
        internal readonly AuftraegeEnhancedProperties.StandardBillingProfile Profile;
        /// <summary>
        /// Set only by the four-argument constructor. Profiles created by the add action have no
        /// order, so PredefinedReferenceDate is null for them.
        /// </summary>
        internal readonly data.EntityClasses.Auftraege Project;

        public StandardBillingProfileViewModel()
        {
            // Every constructor chains to this one, so each instance has its command before any
            // binding reads it.
            ActionCommand = new RelayCommand<String>("AghBillingProfileViewModel.ActionCommand", ActionCommandExecuted, ActionCommandCanExecute);
        }

        public StandardBillingProfileViewModel(StandardSettingsViewModel ParentSettings, AuftraegeEnhancedProperties.StandardBillingProfile Profile)
            : this()
        {
            this.ParentSettings = ParentSettings;
            this.Profile = Profile;
        }

        /// <summary>
        /// The profile of an order; without a stored profile a default profile named DefaultName.
        /// </summary>
        public StandardBillingProfileViewModel(StandardSettingsViewModel ParentSettings, data.EntityClasses.Auftraege Project, AuftraegeEnhancedProperties.StandardBillingProfile Profile, string DefaultName)
            : this(ParentSettings, Profile ?? new AuftraegeEnhancedProperties.StandardBillingProfile { Name = DefaultName, IsDefaultProfile = true })
        {
            this.Project = Project;
        }

        public RelayCommand<String> ActionCommand
        {
            get { return GetValue<RelayCommand<String>>(); }
            set { SetValue<RelayCommand<String>>(value); }
        }

        private Boolean ActionCommandCanExecute(String Arg)
        {
            switch (Arg)
            {
                case "Edit":
                case "Delete":
                    // The default profile cannot be edited through the toggle or deleted. Adding a
                    // profile after it is still allowed.
                    return !IsDefaultProfile;

                default:
                    return true;
            }
        }

        private void ActionCommandExecuted(String Arg)
        {
            switch (Arg)
            {
                case "Edit": ToggleEditProfile(); break;
                case "Add": StartAddProfile(); break;
                case "Delete": StartDeleteProfile(); break;

                default:
                    // Any argument other than Edit, Add or Delete throws, so each command
                    // parameter in the view must be one of these three.
                    throw new NotImplementedException();
            }
        }

        private void StartDeleteProfile()
        {
            // The dialog defaults to No, and the profile is removed only on an explicit Yes. The
            // removal takes effect in storage only when the parent's settings are saved.
            if (Msg.Show("Auftragsmanager", "Abrechnungsprofil löschen", $"Sind Sie sicher, dass Sie das Abrechnungsprofile \"{Name}\" ({FieldName}) löschen möchten?<br/><br/>Sofern das Profil bspw. in Platzhaltern für Abrechnungen verwendet wird, werden diese Formeln ungültig.<br/><br/>Diese Änderung kann nicht rückgängig gemacht werden.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                ParentSettings.BillingProfiles.Remove(this);
            }
        }

        private void StartAddProfile()
        {
            // The new profile starts empty and has no order attached.
            var item = new StandardBillingProfileViewModel(ParentSettings, new AuftraegeEnhancedProperties.StandardBillingProfile());
            // Places the new profile directly after this one. With [A, B, C] and Add on B, it is
            // inserted at index 1 + 1 = 2, giving [A, B, new, C]. When this is the last entry, it
            // is appended.
            if (ParentSettings.BillingProfiles.Last() == this)
                ParentSettings.BillingProfiles.Add(item);
            else
                ParentSettings.BillingProfiles.Insert(ParentSettings.BillingProfiles.IndexOf(this) + 1, item);

            // Opens the new profile in edit mode immediately.
            item.ToggleEditProfile();
        }

        private void ToggleEditProfile()
        {
            IsEditingProfile = !IsEditingProfile;
        }


        public StandardSettingsViewModel Parent => ParentSettings;

        public Boolean IsEditingProfile
        {
            get { return GetValue<Boolean>(); }
            set { SetValue<Boolean>(value); }
        }

        /// <summary>
        /// A null Name falls back to the generic label. A field name is appended in parentheses,
        /// for example "Miete" with "M1" gives "Miete (M1)".
        /// </summary>
        public string Caption => (Name ?? "Weiteres Abrechnungsprofil") + (FieldName == null ? "" : $" ({FieldName})");

        public String Name
        {
            get => Profile.Name;
            set
            {
                Profile.Name = value;
                // Caption is raised together with Name because it is built from it.
                RaisePropertiesChanged(nameof(Name), nameof(Caption));
            }
        }

        public String FieldName
        {
            get => Profile.FieldName;
            set
            {
                Profile.FieldName = value;
                RaisePropertiesChanged(nameof(FieldName), nameof(Caption));
            }
        }

        public Boolean IsDefaultProfile
        {
            get => Profile.IsDefaultProfile;
            set
            {
                Profile.IsDefaultProfile = value;
                Changed(nameof(IsDefaultProfile));
            }
        }

        public Int32? InvoiceTemplateId
        {
            get { return Profile.InvoiceTemplateId; }
            set { Profile.InvoiceTemplateId = value; }
        }

        public Boolean ProcessAsBatchInvoice
        {
            get { return Profile.ProcessAsBatchInvoice; }
            set { Profile.ProcessAsBatchInvoice = value; }
        }

        public Boolean GroupEntries
        {
            get => Profile.GroupEntries;
            set => Profile.GroupEntries = value;
        }

        public List<Object> DebitorIds
        {
            get
            {
                // A profile without stored debtors shows as an empty list. The ids are boxed as
                // objects so a list-based selection control can bind to them.
                if (Profile.DebitorIds == null) return new List<object>();
                return Profile.DebitorIds.Select(x => (Object)x).ToList();
            }
            // Only int entries are kept, and any other selected objects are dropped when the
            // profile is stored.
            set { Profile.DebitorIds = value.OfType<int>().ToArray(); }
        }

        public String Note
        {
            get { return Profile.Note; }
            set
            {
                Profile.Note = value;
                // HasNote is raised so the note indicator follows each edit.
                RaisePropertyChanged(nameof(HasNote));
            }
        }

        public Boolean HasNote => !String.IsNullOrWhiteSpace(Note);

        /// <summary>
        /// Uses the start of the order's period, then its end, then the order date. The result is
        /// null when none of them is set or the profile has no order.
        /// </summary>
        public DateTime? PredefinedReferenceDate => Project?.Zeitraum?.Von ?? Project?.Zeitraum?.Bis ?? Project?.Auftragsdatum;

        protected override Boolean ChangeTrackingEnabled => false;
    }
}
