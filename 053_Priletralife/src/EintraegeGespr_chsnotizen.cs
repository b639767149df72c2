using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Utils;

namespace Priletra.life
{

	/// <summary>
	/// Liefert den ViewModel-Datentyp für die Anzeige und Bearbeitung einer Zeile auf der Seite Integrationsfachdienst/Gesprächsnotizen der Seite Dokumentationsbuch.
	/// </summary>
	public class EintragGesprächspartnerViewModel : SingleDbDataItemViewModel<EinträgeGesprächsnotizenPartner>
	{
		internal const string PartnerInternRoleName = "Intern";
		internal const string PartnerExternRoleName = "Extern";

		private EintragViewModel Parent;

		private string[] SelfTrackedRoles;

		private EintraegeGespraechsnotizen GesprächsnotizEntry => (EintraegeGespraechsnotizen)Parent.DbEntry;

		private readonly string[] DefaultGesprächspartnerRoles = { PartnerInternRoleName, PartnerExternRoleName };

		/// <summary>
		/// Erstellt ein Datenobjekt für einen Gesprächspartner.
		/// </summary>
		public EintragGesprächspartnerViewModel(EinträgeGesprächsnotizenPartner OriginalItem, IEnumerable<string> GesprächspartnerRoles, EintragViewModel Parent)
		{
			// The caller's list is copied, so later changes to it are not seen here.
			this.SelfTrackedRoles = GesprächspartnerRoles?.ToArray();

			this.Parent = Parent;

			// This has to run after Parent is set, because IsRoleLimited reads from Parent.
			EnsureDefaultGesprächspartnerRoles();

			this.TechDaten = new TechDatenType();
			// OriginalItem is set before ReadValues. Assigning Role inside ReadValues already
			// checks uniqueness against the parent's other partners.
			base.OriginalItem = OriginalItem;
			ReadValues(OriginalItem);
		}

		/// <summary>
		/// Bietet die im Feld Rolle vorgeschlagenen Werte an.
		/// </summary>
		private void EnsureDefaultGesprächspartnerRoles()
		{
			// When roles are limited, only the service-provider roles are offered and the caller's
			// list is ignored. Otherwise the caller's list is extended by any missing provider
			// roles and by Intern and Extern, with no duplicates.
			if (IsRoleLimited)
			{
				GesprächspartnerRoles = Managers.LeistungenManager.DefaultLeistungserbringerRoles;
			}
			else
			{
				GesprächspartnerRoles = SelfTrackedRoles;

				var missingWords = Managers.LeistungenManager.DefaultLeistungserbringerRoles.Concat(DefaultGesprächspartnerRoles) // haben wir alles, was wir brauchen: Leistungserbringer, intern, extern
					.Where(x => GesprächspartnerRoles is null || !GesprächspartnerRoles.Contains(x))
					.ToList();

				if (missingWords.Any())
				{
					if (GesprächspartnerRoles is null)
					{
						GesprächspartnerRoles = missingWords.ToArray();
					}
					else
					{
						GesprächspartnerRoles = GesprächspartnerRoles.Concat(missingWords.ToArray()).ToArray();
					}
				}
			}
		}


		public string[] GesprächspartnerRoles
		{
			get => GetValue<string[]>(nameof(GesprächspartnerRoles));
			set => SetValue(value, nameof(GesprächspartnerRoles));
		}


		/// <summary>
		/// Liefert oder legt den Quelle-Schlüssel fest.
		/// </summary>
		public int QuelleId
		{
			get { return GetValue<int>(nameof(QuelleId)); }
			set { SetValue(value, nameof(QuelleId)); }
		}


		/// <summary>
		/// Liefert oder legt den Quelle-Text fest.
		/// </summary>
		public string? QuelleText
		{
			get { return GetValue<string?>(nameof(QuelleText)); }
			set { SetValue<string?>(value, nameof(QuelleText)); }
		}


		/// <summary>
		/// Liefert oder legt die Quelle der Person fest.
		/// </summary>
		public Raldero.Types.Enums.EintragGespächspartnerArt Quelle
		{
			get { return GetValue<Raldero.Types.Enums.EintragGespächspartnerArt>(nameof(Quelle)); }
			set { SetValue(value, OnQuelleChanged, nameof(Quelle)); }
		}

		private void OnQuelleChanged()
		{
			// ContentMode depends only on Quelle, so it is refreshed here.
			RaisePropertyChanged(nameof(ContentMode));
		}


		/// <summary>
		/// Liefert, ob die Rolle schreibgeschützt ist.
		/// </summary>
		public bool IsRoleReadOnly => Parent.IsReadOnly || Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Agentur || Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Team;


		/// <summary>
		/// Liefert den Aktivitätsmodus der Quelle-Auswahl.
		/// </summary>
		public TextboxWithChoosing.ContentModes ContentMode => Quelle switch
			{
				Raldero.Types.Enums.EintragGespächspartnerArt.Person => TextboxWithChoosing.ContentModes.Mitarbeiter,
				Raldero.Types.Enums.EintragGespächspartnerArt.Teilnehmer => TextboxWithChoosing.ContentModes.Kontakt,
				Raldero.Types.Enums.EintragGespächspartnerArt.ExterneKontaktperson => TextboxWithChoosing.ContentModes.KontakteAnsprechpartnerWithoutParent,
				Raldero.Types.Enums.EintragGespächspartnerArt.Agentur => TextboxWithChoosing.ContentModes.MitarbeiterAnzeige,
				Raldero.Types.Enums.EintragGespächspartnerArt.Team => TextboxWithChoosing.ContentModes.MitarbeiterAnzeige,
				_ => throw new ArgumentException("Source is not supported")
			};


		/// <summary>
		/// Liefert oder legt die Eigenschaften fest
		/// </summary>
		public string? Eigenschaften
		{
			get { return GetValue<string?>(nameof(Eigenschaften)); }
			set { SetValue<string?>(value, nameof(Eigenschaften)); }
		}


		/// <summary>
		/// Liefert oder legt die GesprächsnotizenID fest
		/// </summary>
		public long GesprächsnotizenID
		{
			get { return GetValue<long>(nameof(GesprächsnotizenID)); }
			set { SetValue(value, nameof(GesprächsnotizenID)); }
		}


		/// <summary>
		/// Liefert oder legt die ID fest
		/// </summary>
		public int Id
		{
			get { return GetValue<int>(nameof(Id)); }
			set { SetValue(value, nameof(Id)); }
		}


		/// <summary>
		/// Liefert, ob die Rolle automatisch ausgefüllt wird wenn ein Eintrag angelegt oder bearbeitet wird,
		/// um bei der Leistungserfassung einen Leistungserbringer verwenden zu können.
		/// </summary>
		public bool IsRoleLimited => Parent.IsAsaFlexRoleLimitationEnabled && !OverrideRoleLimitation && Parent.IsAsaFlex;

		/// <summary>
		/// Liefert, ob die Rolle nicht automatisch ausgefüllt wird wenn ein Eintrag angelegt oder bearbeitet wird.
		/// </summary>
		public bool IsNotRoleLimited => !IsRoleLimited;


		/// <summary>
		/// Liefert oder legt die Rolle fest.
		/// </summary>
		public string Role
		{
			get => GetValue<string>(nameof(Role));
			set
			{
				if(OnRoleChanging(value))
					SetValue(value, OnRoleChanged, nameof(Role));
			}
		}

		/// <summary>
		/// A new value is rejected silently when it would make a second Intern or Extern partner on
		/// the same note. The comparison ignores case.
		/// </summary>
		private bool OnRoleChanging(string NewValue)
		{
			return CheckSpecialRoleIsUnique(NewValue, PartnerInternRoleName)
				&& CheckSpecialRoleIsUnique(NewValue, PartnerExternRoleName);
		}

		private bool CheckSpecialRoleIsUnique(string NewValue, string RoleName)
		{
			return string.Compare(NewValue, RoleName, true) != 0
				|| !Parent.AdditionalGesprächspartner.Any(x => x != this && string.Compare(x.Role, RoleName, true) == 0);
		}

		private void OnRoleChanged()
		{
			// Contains is case-sensitive, so only the exact spellings reach this block, and the
			// comparisons inside are then case-insensitive. Intern forces Quelle to Team and
			// Extern forces it to Agentur, which also makes the role read-only.
			if (DefaultGesprächspartnerRoles.Contains(Role))
			{
				if (string.Compare(Role, PartnerInternRoleName, true) == 0)
				{
					Quelle = Raldero.Types.Enums.EintragGespächspartnerArt.Team;
				}
				else if (string.Compare(Role, PartnerExternRoleName, true) == 0)
				{
					Quelle = Raldero.Types.Enums.EintragGespächspartnerArt.Agentur;
				}
			}
		}



		/// <summary>
		/// Liefert oder legt die TechDaten fest
		/// </summary>
		public TechDatenType TechDaten
		{
			get { return GetValue<TechDatenType>(nameof(TechDaten)); }
			set { SetValue(value, nameof(TechDaten)); }
		}


		public override bool SupportsTechDaten => true;


		/// <summary>
		/// Überträgt die übergebenen Daten auf die Eigenschaftswerte des ViewModels.
		/// </summary>
		/// <param name="Item"></param>
		public override void ReadValues(EinträgeGesprächsnotizenPartner? Item)
		{
			if (Item is null)
				return;

			Eigenschaften = Item.Eigenschaften;
			GesprächsnotizenID = Item.GesprächsnotizenID;
			Id = Item.Id;
			Quelle = (Raldero.Types.Enums.EintragGespächspartnerArt)Item.Quelle;
			QuelleId = Item.QuelleId;
			Role = Item.Rolle;

			// Team and Agentur partners keep their display text on the parent note, in
			// PartnerEigen and PartnerFremd, rather than on the partner row.
			if (Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Team)
			{
				QuelleText = GesprächsnotizEntry.PartnerEigen;
			}
			else if (Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Agentur)
			{
				QuelleText = GesprächsnotizEntry.PartnerFremd;
			}

			WriteTechDaten(TechDaten, Item.TechDaten);
		}

		/// <summary>
		/// Überträgt die Werte aus den Eigenschaften des ViewModels auf die Instanz des Datenbankobjekts.
		/// </summary>
		/// <param name="Item"></param>
		public override void WriteValues(EinträgeGesprächsnotizenPartner Item)
		{
			// Each value is assigned only when it differs, so unchanged properties are not marked
			// as modified.
			if (!object.Equals(Item.Eigenschaften, Eigenschaften))
			{
				Item.Eigenschaften = Eigenschaften;
			}

			if (!object.Equals(Item.GesprächsnotizenID, GesprächsnotizenID))
			{
				Item.GesprächsnotizenID = GesprächsnotizenID;
			}

			if (!object.Equals(Item.Id, Id))
			{
				Item.Id = Id;
			}

			if (!object.Equals(Item.Quelle, (int)Quelle))
			{
				Item.Quelle = (int)Quelle;
			}

			if (!object.Equals(Item.QuelleId, QuelleId))
			{
				Item.QuelleId = QuelleId;
			}

			if (!object.Equals(Item.Rolle, Role))
			{
				Item.Rolle = Role;
			}

			if (Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Team)
			{
				if (!object.Equals(GesprächsnotizEntry.PartnerEigen, QuelleText))
				{
					GesprächsnotizEntry.PartnerEigen = QuelleText;
				}
			}
			else if (Quelle == Raldero.Types.Enums.EintragGespächspartnerArt.Agentur)
			{
				if (!object.Equals(GesprächsnotizEntry.PartnerFremd, QuelleText))
				{
					GesprächsnotizEntry.PartnerFremd = QuelleText;
				}
			}

			WriteTechDaten(Item.TechDaten, TechDaten);
		}

		/// <summary>
		/// The limitation can only be lifted, never restored. The role list is then rebuilt as in
		/// the unlimited case.
		/// </summary>
		public void UnlockRoleLimitation()
		{
			OverrideRoleLimitation = true;
			RaisePropertiesChanged(nameof(IsRoleLimited), nameof(IsNotRoleLimited));
			EnsureDefaultGesprächspartnerRoles();
		}


		private bool OverrideRoleLimitation = false;
	}
}
