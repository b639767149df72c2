/*
 * Presents one row of a Handlungsbedarf query result as a bindable item on the task page and
 * writes edits back to the underlying entity. The full constructor copies the
 * `HandlungsbedarfModel` fields into properties through `ReadValues`. `LoadInstanceAsync` then
 * fetches the backing entity by `ID` and `Herkunft`, and `ApplyChangedValues` copies the edited
 * `Handlungsbedarf` values onto that entity's own `Handlungsbedarf`. `ApplyChangedValues` does
 * nothing until `LoadInstanceAsync` has set `Instance`. Closing the popup hands the item to
 * `Parent.UpdateHandlungsbedarf`, and the parent's `CustomerNames` supply the responsible person's
 * display name.
 */
using seltania.controlsWPF.ValueConverter;
using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels.Components;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Entity;
using Priletra.life.Navigation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Priletra.life.Content.Orga.Aufgaben
{
	public class CustomHandlungsbedarfViewModel : ViewModelBase, ISupportsHandlungsbedarf, ISupportsDataHandlungsbedarf
	{
		AufgabenPageViewModel Parent;
		/// <summary>
		/// Weak references let registered edit view models be collected even while this item still
		/// lists them.
		/// </summary>
		public List<WeakReference<HandlungsbedarfEditViewModel>> HandlungsbedarfUpdateHandlers { get; set; } = new List<WeakReference<HandlungsbedarfEditViewModel>>();

		/// <summary>
		/// Sets only the command, parent and responsibility list, so all data properties keep their
		/// defaults until `ReadValues` runs.
		/// </summary>
		public CustomHandlungsbedarfViewModel(AufgabenPageViewModel Parent, IEnumerable<object> Responsibilities)
		{
			PopupClosedCommand = new RelayCommand<object>(PopupClosedCommandExecuted);
			this.Parent = Parent;
			_ResponsibilitiesCollection = Responsibilities;
		}

		/// <summary>
		/// Chains to the basic constructor first, so `Parent` and the command exist before
		/// `ReadValues` fills the data.
		/// </summary>
		public CustomHandlungsbedarfViewModel(AufgabenPageViewModel Parent, HandlungsbedarfModel data, IEnumerable<object> Responsibilities) : this(Parent, Responsibilities)
		{
			ReadValues(data);
		}

		public long ID { get; set; }

		public long? ParentId1 { get; set; }

		public long? ParentId2 { get; set; }

		public HandlungsbedarfArten Herkunft { get; set; }

		public NameType BezugName { get; set; }
		public string BezugNameDisplay
		{
			get
			{
				if (BezugName != null)
				{
					return BezugName.ToString(NameType.NameFormat.Nachname);
				}
				return string.Empty;
			}
		}

		public string ZuständigkeitDisplayText
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// A user id takes precedence over a responsibility kind. If neither is set, or the kind
		/// matches no item, the previous text stays. `Handlungsbedarf` must be non-null here, and
		/// `SingleOrDefault` throws if two items share the same id.
		/// </summary>
		public void ApplyReponsibilityDisplayText()
		{
			if (Handlungsbedarf.ZustaendigkeitUser.HasValue)
			{
				var id = Handlungsbedarf.ZustaendigkeitUser.Value;
				// A user id missing from `CustomerNames` yields an empty text rather than an
				// exception.
				ZuständigkeitDisplayText = Parent.CustomerNames.ContainsKey(id) ? Parent.CustomerNames[id].ToString(NameType.NameFormat.Nachname) : string.Empty;
			}
			else if (Handlungsbedarf.ZustaendigkeitArt.HasValue)
			{
				var anonItem = ResponsibilitiesCollection.SingleOrDefault(x => MainModule.GetIdFromAnonymousType(x) == Handlungsbedarf.ZustaendigkeitArt.Value);
				if (anonItem != null)
				{
					// Reads `Bezeichnung` by reflection, so every responsibility item must expose
					// a property of that name.
					ZuständigkeitDisplayText = anonItem.GetType().GetProperty("Bezeichnung").GetValue(anonItem).ToString();
				}
			}
		}

		public ZeitraumType TnZeitraum { get; set; }

		public string Bezeichnung
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string Eintrag
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public string ZusatzEintrag
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}

		public int? AuftragId { get; set; }

		public string Auftrag { get; set; }

		public HandlungsbedarfType Handlungsbedarf { get; set; }

		public IEnumerable<object> ResponsibilitiesCollection
		{
			get { return _ResponsibilitiesCollection; }
		}
		public IEnumerable<object> _ResponsibilitiesCollection;

		public int Prüfungsart
		{
			get
			{
				return 0;
			}
			set
			{
				// The setter stores the `Prüfungsarten` description of the number in
				// `Bezeichnung`, while the getter returns 0.
				Bezeichnung = IntToEnumDescriptionConverter.Instance.Convert(value, null, typeof(Prüfungsarten), null)?.ToString();
			}
		}
		public int PrüfungsStatus
		{
			get
			{
				return 0;
			}
			set
			{
				// In the same way, the setter turns a `Prüfungsstatus` number into its description
				// and stores it in `Eintrag`.
				Eintrag = IntToEnumDescriptionConverter.Instance.Convert(value, null, typeof(Prüfungsstatus), null)?.ToString();
			}
		}

		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(); }
			set { SetValue(value); }
		}

		public CommonEntityBase Instance
		{
			get;
			set;
		}

		public RelayCommand<object> PopupClosedCommand { get; private set; }

		void PopupClosedCommandExecuted()
		{
			Parent.UpdateHandlungsbedarf(this);
		}

		internal async Task LoadInstanceAsync(QlDataContext db)
		{
			// `ID` and `Herkunft` together select which entity is loaded, so both must be set, as
			// `ReadValues` does.
			Instance = await NavigationProvider.LoadNavigationEntryAsync(db, ID, Herkunft);
		}

		void ReadValues(HandlungsbedarfModel data)
		{
			ID = data.ID;
			ParentId1 = data.ParentId1;
			ParentId2 = data.ParentId2;
			Bezeichnung = data.Text1;
			Eintrag = data.Text2;
			ZusatzEintrag = data.Text3;
			Herkunft = data.ArtEnum;
			BezugName = data.BezugName;
			TnZeitraum = data.TnZeitraum;
			AuftragId = data.AuftragId;
			Auftrag = data.Auftrag;
			Handlungsbedarf = data.Handlungsbedarf;
			TechDaten = data.TechDaten;
			// For test item logs the descriptions replace `Text1` and `Text2` read just above. A
			// null `EnumOrID` or `Status` becomes 0.
			if (Herkunft == HandlungsbedarfArten.TestItemLog)
			{
				Prüfungsart = data.EnumOrID.GetValueOrDefault();
				PrüfungsStatus = data.Status.GetValueOrDefault();
			}
		}

		internal void ApplyChangedValues()
		{
			if (Instance != null)
			{
				// `Instance` must be an `EntryBase` or an `EintraegeBase`. Any other type makes
				// the cast throw `InvalidCastException`.
				var entityHandlungsbedarf = Instance is EntryBase ? ((EntryBase)Instance).Handlungsbedarf : ((EintraegeBase)Instance).Handlungsbedarf;

				// Each field is assigned only when it differs. `Object.Equals` also compares nulls
				// and boxed nullable values without throwing.
				if (!Object.Equals(entityHandlungsbedarf.Bezeichnung, Handlungsbedarf.Bezeichnung))
				{
					entityHandlungsbedarf.Bezeichnung = Handlungsbedarf.Bezeichnung;
				}
				if (!Object.Equals(entityHandlungsbedarf.Status, Handlungsbedarf.Status))
				{
					entityHandlungsbedarf.Status = Handlungsbedarf.Status;
				}
				if (!Object.Equals(entityHandlungsbedarf.Datum, Handlungsbedarf.Datum))
				{
					entityHandlungsbedarf.Datum = Handlungsbedarf.Datum;
				}

				// The display text is rebuilt only when `ZustaendigkeitArt` or
				// `ZustaendigkeitUser` actually changed.
				var reponsibilityChanged = false;
				if (!Object.Equals(entityHandlungsbedarf.ZustaendigkeitArt, Handlungsbedarf.ZustaendigkeitArt))
				{
					entityHandlungsbedarf.ZustaendigkeitArt = Handlungsbedarf.ZustaendigkeitArt;
					reponsibilityChanged = true;
				}
				if (!Object.Equals(entityHandlungsbedarf.ZustaendigkeitUser, Handlungsbedarf.ZustaendigkeitUser))
				{
					entityHandlungsbedarf.ZustaendigkeitUser = Handlungsbedarf.ZustaendigkeitUser;
					reponsibilityChanged = true;
				}

				if (reponsibilityChanged)
				{
					ApplyReponsibilityDisplayText();
				}

				((ISupportsDataHandlungsbedarf)this).RequestHandlungsbedarfUpdate();
				// Bindings on `Handlungsbedarf` refresh even though the property itself was not
				// reassigned.
				RaisePropertyChanged("Handlungsbedarf");
			}
		}

		protected override bool ChangeTrackingEnabled
		{
			get { return false; }
		}

		public void HandlungsbedarfPopupClosed()
		{ }
	}
}
