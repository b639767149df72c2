using DevExpress.Mvvm;
using Raldero;
using Raldero.Components.Commands;
using Priletra.life.data.EntityClasses;
using static Priletra.life.data.ValueTypeClasses.NameType;
using Priletra.life.Content.Stammdaten;

namespace Priletra.life.Content.ViewModels.Items
{
    /// <summary>
    /// Editor item for a single relationship between a person or company and a linked case.
    /// Property changes cascade through the dependencies registered in the constructor.
    /// </summary>
    public class BeziehungViewModel : BeziehungViewModelBase<Beziehungen>
    {
		#region ~~~~~~~~~~ constants ~~~~~~~~~~

        /// <summary>
        /// Shown as Name when no person or company is chosen. UpdateNameGeschlecht falls back to
        /// this text for any other content.
        /// </summary>
        private const string NO_NAME_TEXT = "nicht gesetzt!";

        #endregion

		#region ~~~~~~~~~~ members ~~~~~~~~~~

        CommonEntityBase _Base;

        /// <summary>
		/// All available relationship types
		/// </summary>
		public Dictionary<int, BeziehungenTyp.BezEdit> Arten;

        /// <summary>
        /// A flag for whether relationship data is currently being read from the object state
        /// </summary>
        private bool isReadingData = false;

        #endregion

        #region ~~~~~~~~~~ constructor ~~~~~~~~~~

        public BeziehungViewModel(CommonEntityBase beziehungBase, BeziehungData beziehungData, Dictionary<int, BeziehungenTyp.BezEdit> arten, Action<string> onActionCommandExecuted) : this(beziehungBase, beziehungData, arten)
        {
            ActionCommand = new RelayCommand<string>(onActionCommandExecuted);
        }

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        public BeziehungViewModel(CommonEntityBase BeziehungBase, BeziehungData beziehungData, Dictionary<int, BeziehungenTyp.BezEdit> arten)
        {
			// These start values make DetailedEditingVisibility collapsed until a relationship
			// kind is set and no EditArt is being edited.
			DisableEditArten = true;
            DetailedEditingVisibility = System.Windows.Visibility.Collapsed;

            // Dependent property updates
			AddPropertyDependency(nameof(IsNumber1), new Action(ExchangePersonAndCompanyIDs));
            AddPropertyDependency(nameof(IsNumber1), new Action(UpdatePersonID));
            AddPropertyDependency(nameof(IsNumber1), new Action(UpdateFirmaID));
			AddPropertyDependency(nameof(IsNumber1), new Action(UpdateBeziehung));
            // PersonID and the Person1ID/Person2ID pair feed each other. A change of PersonID
            // writes the ID of the matching side, and that write raises PersonID again with the
            // same value.
            AddPropertyDependency(nameof(PersonID), new Action(UpdateSecondaryPersonIds));
			AddPropertyDependency(nameof(PersonID), new Action(UpdateBeziehung));
            AddPropertyDependency(nameof(FirmaID), new Action(UpdateBeziehung));
            AddPropertyDependency(nameof(FirmaID), new Action(UpdateSecondaryFirmaIds));
            // ArtID drives BeziehungsartID first, so that UpdateArt and UpdateBeziehung read the
            // new kind.
            AddPropertyDependency(nameof(ArtID), new Action(UpdateBeziehungsartID));
            AddPropertyDependency(nameof(ArtID), new Action(UpdateArt));
			AddPropertyDependency(nameof(ArtID), new Action(UpdateBeziehung));
            AddPropertyDependency(nameof(ArtID), new Action(UpdateIsArtSet));
            AddPropertyDependency(nameof(Person1ID), new Action(UpdatePersonID));
            AddPropertyDependency(nameof(Person2ID), new Action(UpdatePersonID));
            AddPropertyDependency(nameof(IsArtIdSet), new Action(UpdateDetailedEditingVisibility));
            AddPropertyDependency(nameof(DisableEditArten), new Action(UpdateDetailedEditingVisibility));

            // Read properties
			_Base = BeziehungBase;
			Arten = arten;
            Geschlecht = beziehungData.Geschlecht;
            ContentMode = beziehungData.TextboxContentMode;
            // A null name from the data falls back to the "not set" text, so the UI never shows an
            // empty name here.
            Name = beziehungData.Name ?? NO_NAME_TEXT;
            Fall = beziehungData.Fallbezeichnung;

            // Read IDs etc.
            ReadValues(beziehungData.Beziehung);

            // Save original object state
            OriginalItem = beziehungData.Beziehung;
        }

        #endregion

        #region ~~~~~~~~~~ public properties ~~~~~~~~~~

        public override bool SupportsTechDaten => false;

        public int ID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
		/// The name of this relationship entity's primary subject (a person or a company)
		/// </summary>
		public string Name
		{
		    get => GetValue<string>(); 
		    set => SetValue(value);
		}

        /// <summary>
        /// A boolean determining whether the subject entity this relationship belongs to is the first subject of the primary or secondary reference number sets.
        /// </summary>
        public bool IsNumber1
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

		/// <summary>
		///  ID for the first Person of this relationship
		/// </summary>
		public int? Person1ID
		{
            get => GetValue<int?>();
            set => SetValue(value);
        }

		/// <summary>
		/// The first Person of this relationship
		/// </summary>
		public PersonenBase Person1
		{
            get => GetValue<PersonenBase>();
            set => SetValue(value);
        }

        /// <summary>
        ///  ID for the second Person of this relationship
        /// </summary>
        public int? Person2ID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// The second Person of this relationship
        /// </summary>
        public PersonenBase Person2
        {
            get => GetValue<PersonenBase>();
            set => SetValue(value);
        }

        /// <summary>
        ///  ID for the first compay of this relationship
        /// </summary>
        public int? Firma1ID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// The first firma of this relationship
        /// </summary>
        public FirmenBase Firma1
        {
            get => GetValue<FirmenBase>();
            set => SetValue(value);
        }

        /// <summary>
        ///  ID for the second company of this relationship
        /// </summary>
        public int? Firma2ID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// The second firma of this relationship
        /// </summary>
        public FirmenBase Firma2
        {
            get => GetValue<FirmenBase>();
            set => SetValue(value);
        }

        /// <summary>
        /// ID corresponding to the person that is this entity's primary subject
        /// </summary>
        public int? PersonID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// ID corresponding to the firma that is this entity's primary subject
        /// </summary>
        public int? FirmaID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

		/// <summary>
		/// A string description of the relationship this relationship entity represents
		/// </summary>
		public string Bezeichnung
		{
		    get => GetValue<string>(); 
		    private set => SetValue(value);
		}

		/// <summary>
		/// Id corresponding to the kind of relationship this relationship entity represents
		/// </summary>
		public int BeziehungsartID 
		{
            get => GetValue<int>();
            set => SetValue(value);
        }

		/// <summary>
		///  ID for a Falle
		/// </summary>
		public int? FallID
		{
		    get => GetValue<int?>();
		    set => SetValue(value, OnFallIDChanged);
		}

		/// <summary>
		/// content mode for this point
		/// </summary>
		public TextboxWithChoosing.ContentModes ContentMode
        {
            get => GetValue<TextboxWithChoosing.ContentModes>();
            set => SetValue(value);
        }

		public int? Geschlecht 
		{
            get => GetValue<int?>();
            set => SetValue(value);
        }

		/// <summary>
		/// Literal name representing the kind of relationship this entity represents
		/// </summary>
		public string Art
		{
		    get => GetValue<string>(); 
		    private set => SetValue(value);
		}

		/// <summary>
		/// ID for the kind of relationship this entity represents
		/// </summary>
		public int? ArtID 
		{
            get => GetValue<int?>();
            set => SetValue(value, OnArtIDChanged);
        }

        /// <summary>
        /// A boolean determining whether this entity is currently set to have a corresponding relationship kind ID
        /// </summary>
        public bool IsArtIdSet
        {
            get => GetValue<bool>();
            private set => SetValue(value);
        }

        /// <summary>
		/// Literal name of the Fall associated with the first or second subject of the entity's reference number sides
		/// </summary>
		public string Fall
        {
            get => GetValue<string>(); 
            set => SetValue(value);
        }

        /// <summary>
		/// Fall associated with the first or second subject of the entity's reference number sides
		/// </summary>
		public Fälle FallContent
        {
            // Write-only source for the case display. The getter always returns null, and setting
            // it only updates the Fall text.
            get => null;
            set => UpdateFall(value);
        }

        /// <summary>
        /// All available relationship kinds as a list of Key-Value pairs
        /// </summary>
        public IEnumerable<KeyValuePair<int, BeziehungenTyp.BezEdit>> GetArten
		{ 
			// A fresh list on every read. Arten must not be null here, or the call throws.
			get => Arten.ToList();
		}

        /// <summary>
        /// A field for storing a value corresponding to the relationship's parent, such as the ID of the kontakt the ansprechpartner is an ansprechpartner of.
        /// </summary>
        public int? ParentValue
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Write-only binding target. Setting a person or company recomputes Name, Geschlecht and
        /// the relationship text. The getter always returns null.
        /// </summary>
        public object Content
		{ 
			get => null;
			
			set
			{
				UpdateNameGeschlecht(value);
				UpdateBeziehung();
			}
		}

		/// <summary>
		/// This value doesn't refer to a db object property, but is used to save a relationship kind that is being edited
		/// </summary>
		public BeziehungenTyp.BezEdit EditArt
        {
            get => GetValue<BeziehungenTyp.BezEdit>();
            set => SetValue(value, OnEditArtChanged);
        }

		/// <summary>
		/// A field to track whether editing of the relationship kind is disabled, i.e. no EditArt is set.
		/// </summary>
		public bool DisableEditArten
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

		/// <summary>
		/// A field for tracking whether a usercontrol bound to this item should be showing the detailed editing controls
		/// </summary>
		public System.Windows.Visibility DetailedEditingVisibility
        {
            get => GetValue<System.Windows.Visibility>();
            set => SetValue(value);
        }

        #endregion

        #region ~~~~~~~~~~ methods ~~~~~~~~~~

        /// <summary>
        /// Sets the IsNumber1 property to true if the corresponding entity of origin is the first subject of the entity's reference number set (corresponding to the appropriate inherited persons or firmas of the entity's associated point)
        /// </summary>
        private void UpdateIsNumber1()
        {
            // _Base is passed by ref, so the helper may replace the stored base entity.
            IsNumber1 = BeziehungenHelper.EvaluateIsNumber1(ref _Base, Person1, Person1ID, Person2, Person2ID, Firma1, Firma1ID, Firma2, Firma2ID, OriginalItem);
        }

        /// <summary>
        /// Updates the edited entity's reference number subject IDs to track the edited relationship to the correct position.
        /// </summary>
        private void ExchangePersonAndCompanyIDs()
        {
            // During ReadValues the stored IDs are already on the correct side. Swapping them
            // would invert the loaded relationship.
            if (isReadingData)
            {
                return;
            }

            // Example: Person1ID=5 and Person2ID=null become Person1ID=null and Person2ID=5. The
            // company pair is swapped the same way.
            int? person1ID = Person1ID;
            int? person2ID = Person2ID;
            Person2ID = person1ID;
            Person1ID = person2ID;

            int? firma1ID = Firma1ID;
            int? firma2ID = Firma2ID;
            Firma2ID = firma1ID;
            Firma1ID = firma2ID;
        }

		/// <summary>
		/// Called when the ArtID value is updated, can be used to update other props
		/// </summary>
		/// <param name="oldValue"></param>
		private void OnArtIDChanged(int? oldValue)
		{
            UpdateIsArtSet();
        }

        /// <summary>
        /// Sets the IsArtIdSet to true if the corresponding entity's artID is set.
        /// </summary>
        private void UpdateIsArtSet()
        {
            IsArtIdSet = ArtID != null;
        }

        /// <summary>
        /// Updates the edited entitie's ID for its primary reference number subject depending on which side the IsNumber1 property is set to.
        /// </summary>
        private void UpdatePersonID()
        {
            // When this subject is number 1, the counterpart stands on side 2. Example:
            // IsNumber1=true and Person2ID=7 give PersonID=7.
            PersonID = IsNumber1 ? Person2ID : Person1ID;
        }

        /// <summary>
        /// Sets Person1ID/Person2ID and corresponding relationship collections when PersonID is set.
        /// </summary>
        private void UpdateSecondaryPersonIds()
        {
            // A cleared PersonID leaves the side IDs untouched, so clearing the choice does not
            // wipe the stored IDs.
            if (PersonID == null)
            {
                return;
            }

            if (IsNumber1)
            {
                Person2ID = (int)PersonID;
                // A side holds either a person or a company. Setting the person clears the company
                // ID on the same side.
                Firma2ID = default;
            }
            else
            {
                Person1ID = (int)PersonID;
                Firma1ID = default;
            }
        }

        /// <summary>
        /// Sets Firma1ID/Firma2ID and corresponding relationship collections when FirmaID is set.
        /// </summary>
        private void UpdateSecondaryFirmaIds()
        {
            if (FirmaID == null)
            {
                return;
            }

            if (IsNumber1)
            {
                Firma2ID = (int)FirmaID;
                // Setting the company clears the person ID on the same side, which mirrors
                // UpdateSecondaryPersonIds.
                Person2ID = default;
            }
            else
            {
                Firma1ID = (int)FirmaID;
                Person1ID = default;
            }
        }

        /// <summary>
        /// Updates the edited entity's FirmaID to correspond to the entity's reference number sides, depending on the the edited entity'd IsNumber1 value.
        /// </summary>
        private void UpdateFirmaID()
        {
            FirmaID = IsNumber1 ? Firma2ID : Firma1ID;
        }

        /// <summary>
        /// Sets the Fall property according to the FallContent property, including handling for cases where the corresponding fall has been deleted
        /// </summary>
        private void UpdateFall(Priletra.life.data.EntityClasses.Fälle fall)
        {
            // The deleted flag takes priority over the case name. TechDaten must be non-null for
            // any case passed in.
            Fall = fall == null ? null : fall.TechDaten.Geloescht ? "- gelöschter Fall -" : fall.Fallbezeichnung;
        }

        private void OnFallIDChanged(int? oldValue)
        {
            // Only clearing the ID clears the text. A new non-null ID keeps the old Fall text
            // until FallContent is set.
            if (FallID == null)
            {
                Fall = null;
            }
        }

        /// <summary>
        /// Updates the edited entity's Bezeichnung (name) to match the inherited values of its associated point
        /// </summary>
        private void UpdateBeziehung()
        {
            Bezeichnung = BeziehungenHelper.GetBeziehungName(Arten, BeziehungsartID, FirmaID, PersonID, IsNumber1, Geschlecht);
        }

        /// <summary>
        /// Sets the Art name from the relationship kind matching BeziehungsartID
        /// </summary>
        private void UpdateArt()
        {
            if (Arten == null || !Arten.ContainsKey(BeziehungsartID))
            {
                Art = null;
                return;
            }

            Art = Arten[BeziehungsartID].Name;
        }

        /// <summary>
        /// Sets ArtID from BeziehungsartID, or to null when no relationship kind is set
        /// </summary>
        private void UpdateArtID()
        {
            // A BeziehungsartID of 0 means no kind, so ArtID becomes null and IsArtIdSet becomes
            // false.
            ArtID = BeziehungsartID != 0 ? BeziehungsartID : default(int?);
        }

        /// <summary>
        /// Updates the BeziehungsartID value from ArtID when ArtID is set.
        /// </summary>
        private void UpdateBeziehungsartID()
        {
            // A null ArtID keeps the last BeziehungsartID, so clearing the selection does not
            // reset the stored kind.
            if (ArtID != null)
            {
                BeziehungsartID = (int)ArtID;
            }
        }

        /// <summary>
        /// Updates the name and gender to correspond to the person associated with a given reference number
        /// </summary>
        /// <param name="person"></param>
        public void UpdateNameGeschlecht(object person)
        {
            if (person is PersonenBase edit)
            {
                // Ansprechpartner are persons too. Their parent contact ID is kept in ParentValue
                // as well.
                Name = edit.Name.ToString(NameFormat.NachnameVorname);
                Geschlecht = edit.Geschlecht;

                if (person is KontakteAnsprechpartner ss)
                {
                    ParentValue = ss.KontakteId;
                }
            }
            else if (person is FirmenBase Firma)
            {
                Name = Firma.Anzeigename;
                // For a company, the gender is guessed from the Anrede, not read from a gender
                // field.
                Geschlecht = (int)GetGeschlecht(Firma);
            }
            else
            {
                Name = NO_NAME_TEXT;
                Geschlecht = null;
            }
        }

        /// <summary>
        /// A utility function for determining whether a given firma's salutation (Anrede) seems to correspond to a female.
        /// </summary>
        public static Raldero.Types.Enums.Geschlecht GetGeschlecht(FirmenBase Firma)
        {
            // An empty Anrede counts as male. Matching is a lowercase substring test on "frau",
            // "fräu" or "fraeu", so "Fräulein" also gives w.
            if (string.IsNullOrWhiteSpace(Firma.Name.Anrede))
            {
                return Raldero.Types.Enums.Geschlecht.m;
            }
            else
            {
                var anrede = Firma.Name.Anrede.ToLower();
                return anrede.Contains("frau") || anrede.Contains("fräu") || anrede.Contains("fraeu") ? Raldero.Types.Enums.Geschlecht.w : Raldero.Types.Enums.Geschlecht.m;
            }
        }

        private void OnEditArtChanged(BeziehungenTyp.BezEdit BEdit)
		{
            // Editing is disabled exactly when no EditArt is set.
            DisableEditArten = EditArt == null;
        }

		/// <summary>
		/// Updates the DetailedEditingVisibility prop whenever relevant props are changed
		/// </summary>
		private void UpdateDetailedEditingVisibility()
		{
			// The detail controls show only when a kind is chosen and no kind is being edited.
			DetailedEditingVisibility = (IsArtIdSet && DisableEditArten) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

		#endregion

		#region ~~~~~~~~~~ IDataItemViewModel<Beziehungen> methods

		public override void ReadValues(Priletra.life.data.EntityClasses.Beziehungen Item)
		{
            // The flag stops ExchangePersonAndCompanyIDs from swapping the sides when
            // UpdateIsNumber1 changes IsNumber1. Queuing runs each dependent update at most once,
            // after all fields are loaded.
            isReadingData = true;
            StartQueuingDependencyUpdates();

            ID = Item.ID;
            Person1ID = Item.Person1ID;
            Person1 = Item.Person1;
            Person2ID = Item.Person2ID;
            Person2 = Item.Person2;

            Firma1ID = Item.Firma1ID;
            Firma1 = Item.Firma1;
            Firma2ID = Item.Firma2ID;
            Firma2 = Item.Firma2;

            BeziehungsartID = Item.BeziehungsartID;
            FallID = Item.FallID;

            UpdateIsNumber1();
            UpdateArtID();
            UpdateIsArtSet();

            StopQueuingDependencyUpdates();

            // The tracker is reset after the queued updates run, so changes made by those updates
            // do not count as edits.
            ResetChangeTracker();
            isReadingData = false;
        }

        /// <summary>
        /// Only IDs, the kind and the case are written back. Name, gender and the relationship text
        /// are display-only.
        /// </summary>
        public override void WriteValues(Priletra.life.data.EntityClasses.Beziehungen Item)
        {
            Item.Person1ID = Person1ID;
            Item.Person2ID = Person2ID;
            Item.Firma1ID = Firma1ID;
            Item.Firma2ID = Firma2ID;
            Item.BeziehungsartID = BeziehungsartID;
            Item.FallID = FallID;

			ResetChangeTracker();
        }


        #endregion

        public RelayCommand<string> ActionCommand
        {
            get => GetValue<RelayCommand<string>>();
            set => SetValue(value);
        }

        /// <summary>
        /// Resolves the dialog service registered for this view model.
        /// </summary>
        public ICurrentDialogService GetCurrentDialogService() => this.GetService<ICurrentDialogService>();
    }
}
