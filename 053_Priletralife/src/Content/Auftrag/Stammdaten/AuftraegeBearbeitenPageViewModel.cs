/*
 * View model for the page that edits one order (Auftrag): it holds the current order, builds the
 * navigation menu of its sub-views and declares the permissions that guard them. SetActualAuftrag
 * is the entry point for a newly chosen order; it wraps the entity, starts the participant count,
 * adjusts the menu and pushes the order to an open settings view. Five billing settings items are
 * added to or removed from the menu according to the order's type and billing mode, both when an
 * order is set and after each navigation. Database access goes through the parent page's context
 * and lock, while the count and the MaE dialog open their own short-lived contexts.
 */
#nullable enable
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Messages;
using Priletra.life.Resources;
using Raldero.Components.Ribbon;
using Priletra.life.Content.Views;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm;
using Priletra.life.Managers;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Ablaufplan;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Managers.Permissions;
using Raldero.Infrastructure.Security;
using Priletra.life.Content.ViewModels;
using Microsoft.EntityFrameworkCore;
using System.Data;
using Raldero.Infrastructure.Events;
using Raldero.Components.Miscellaneous;
using System.Windows.Threading;
using Raldero.Types.Enums;
using System.Windows;
using Priletra.life.ApplicationCore;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
	/// <summary>
	/// Menu items, permissions and property storage come from the
	/// PermissionHamburgerMenuViewModelBase base class; this class fills them in for orders.
	/// </summary>
	public class AuftraegeBearbeitenPageViewModel : PermissionHamburgerMenuViewModelBase
	{
		#region Constructor
		/// <summary>
		/// Owning page; db, dbLock and ReloadAuftrag read through it, so it must be set before any
		/// of them is used.
		/// </summary>
		internal AuftraegeBearbeitenPage Parent;

		public AuftraegeBearbeitenPageViewModel()
		{
			// One thickness, corner radius and pair of brushes are shared by all five billing
			// items, so they look alike.
			var Thickness = new Thickness(1);
			var Cornerradius = new CornerRadius(4);
			var GlyphBackground = App.GetBrush("QlYellowDark", true);
			var GlyphForeground = App.GetBrush("White", true);
			// The five billing items are built once here and kept in readonly fields, so
			// EvaluateSpecialMenuItemVisibility always adds and removes these same instances.
			AghHamburgerMenuItem = new NavigationItem("AGH-Abrechnung")
			{
				NavigationTarget = typeof(AghSettingsView),
				NavigationTargetName = "AghSettingsView",
				NavigationTargetParameter = this,
				Glyph = "AGH",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Rectangle,
				GlyphBackground = GlyphBackground,
				GlyphForeground = GlyphForeground,
				GlyphBorderThickness = Thickness,
				GlyphCornerRadius = Cornerradius,
				ToolTipText = "AGH-Abrechnungsdaten zum aktuell ausgewählten Auftrag"
			};
			AsaHamburgerMenuItem = new NavigationItem("AsA-Abrechnung")
			{
				NavigationTarget = typeof(AsaSettingsView),
				NavigationTargetName = "AghSettingsView",
				NavigationTargetParameter = this,
				Glyph = "AsA",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Rectangle,
				GlyphBackground = GlyphBackground,
				GlyphForeground = GlyphForeground,
				GlyphBorderThickness = Thickness,
				GlyphCornerRadius = Cornerradius,
				ToolTipText = "AsA-Abrechnungsdaten zum aktuell ausgewählten Auftrag"
			};
			AvgsHamburgerMenuItem = new NavigationItem("AVGS-Abrechnung")
			{
				NavigationTarget = typeof(AvgsSettingsView),
				NavigationTargetName = "AvgsSettingsView",
				NavigationTargetParameter = this,
				Glyph = "AVGS",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Rectangle,
				GlyphFontSize = 12,
				GlyphBackground = GlyphBackground,
				GlyphForeground = GlyphForeground,
				GlyphBorderThickness = Thickness,
				GlyphCornerRadius = Cornerradius,
				ToolTipText = "Abrechnungsdaten für Aufträge, die über AV-Gutscheine abgerechnet werden"
			};
			BgsHamburgerMenuItem = new NavigationItem("BGS-Abrechnung")
			{
				NavigationTarget = typeof(BgsSettingsView),
				NavigationTargetName = "BgsSettingsView",
				NavigationTargetParameter = this,
				Glyph = "BGS",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Rectangle,
				GlyphBackground = GlyphBackground,
				GlyphForeground = GlyphForeground,
				GlyphBorderThickness = Thickness,
				GlyphCornerRadius = Cornerradius,
				ToolTipText = "Abrechnungsdaten für Aufträge, die über Bildungsgutscheine abgerechnet werden"
			};
			StandardHamburgerMenuItem = new NavigationItem("Abrechnung")
			{
				NavigationTarget = typeof(StandardSettingsView),
				NavigationTargetName = "StandardSettingsView",
				NavigationTargetParameter = this,
				Glyph = "Abr",
				IsAutoGlyph = true,
				AutoGlyphType = AutoIconGeometryType.Rectangle,
				GlyphBackground = GlyphBackground,
				GlyphForeground = GlyphForeground,
				GlyphBorderThickness = Thickness,
				GlyphCornerRadius = Cornerradius,
				ToolTipText = "Abrechnungsdaten für Aufträge ohne besondere Abrechnungsart"
			};
			// Runs after the five fields are set; the base menu it builds holds only the nine
			// standard items, and the billing items are added later once an order is known.
			Initialize();

		}
		private void Initialize()
		{
			// The spread copies the list from InitializeMenuItems into the menu collection.
			HamburgerMenuItems = [.. this.InitializeMenuItems()];
			Auftragszuständigkeiten = [];
			Zuständigkeiten = [];
			TopWarningBarVisibility = Visibility.Collapsed;
		}

		/// <summary>
		/// After a view change, ActAuftrag is announced again at background priority, so the new
		/// view's bindings read it once loading is done.
		/// </summary>
		public override void ViewChanged()
		{
			base.ViewChanged();
			Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, () => RaisePropertyChanged(nameof(ActAuftrag)));
		}
		/// <summary>
		/// Drops the responsibilities list by giving it a new empty collection, which also raises
		/// change notification.
		/// </summary>
		internal void Clear()
		{
			Auftragszuständigkeiten = [];
		}
		#endregion Constructor
		#region Permissions

		/// <summary>
		/// Page rights on this page are tied to responsibilities of the order kind.
		/// </summary>
		public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Auftrag;

		public override string ObjectPrefix => "AuftraegeBearbeitenPage";

		/// <summary>
		/// The GUIDs here are referred to elsewhere in this class: the Ablaufplan menu item guards
		/// its commands with the "Planungsschritte bearbeiten" GUID, and the Arbeitszeiten item
		/// passes the GUID of the Arbeitszeiten view permission.
		/// </summary>
		public override ViewPermission[] GetViewPermissions()
		{
			return
			[
				new ViewPermission(new Guid("E107FEE0-144C-4358-9D22-9702CBBD0217"), typeof(MainDataView), "Stammdaten", "Ermöglicht die Bearbeitung der Auftragsstammdaten.",
					new CommandPermission[]
					{
						new CommandPermission(new Guid("A416CDDA-0689-4B6F-9959-C041AB81EE8F"), "Auftrag archivieren", "Ermöglicht das Archivieren von Aufträgen.", "Auftrag_ARC", "AuftraegeBearbeitenPage"),
						new CommandPermission(new Guid("413A6ABC-4F5C-4318-B1BE-5A262932E27A"), "Besondere Ereignisse bearbeiten", "Ermöglicht das Bearbeiten der Liste der \"Besonderen Ereignisse\"."),
						new CommandPermission(new Guid("49525CB9-44F1-4F79-B93D-C39DE3E375D7"), "Produkt ändern", "Ermöglicht das Bearbeiten des Produkts, dem der Auftrag zugewiesen wurde."),
						new CommandPermission(new Guid("F40A98EC-1B64-4900-AC8E-E0A39536D5AB"), "Auftragstyp ändern", "Ermöglicht das Bearbeiten des Auftragstyps, zu dem der Auftrag gehört."),
						new CommandPermission(new Guid("AC07C3C9-32A2-4DC4-A596-7893B01DD05C"), "Referenznummern bearbeiten", "Ermöglicht das Hinzufügen, Bearbeiten und Löschen von Referenznummern zum Auftrag.", "Refnr_DEL", "AuftraegeBearbeitenPage")
					}, null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("BD453B80-9F44-4114-9B87-EAC508E00C2A"), typeof(AttributesView), "Merkmale", "Ermöglicht die Bearbeitung der Merkmale zum Auftrag.", null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("336506C0-3020-422D-8132-32639DBF4FC7"), typeof(AblaufplanView), "Ablaufplan", "Ermöglicht die Bearbeitung des Ablaufplans zum Auftrag.",
					new CommandPermission[]
					{
						new CommandPermission(new Guid("4399B809-3237-4D6F-A11A-30CF3C683382"), "Ablaufplan (neu) zuordnen", "Ermöglicht das Zuweisen eines anderen Ablaufplans zum Auftrag.", "SELECTAP", "AuftraegeBearbeitenPage"),
						new CommandPermission(new Guid("5ABB5C56-51A2-445E-8E8B-B040F4EFD9EF"), "Planungsschritte bearbeiten", "Ermöglicht das Hinzufügen, Bearbeiten und Löschen von Planungsschritten des Ablaufplans.", "InhaltDEL", "AuftraegeBearbeitenPage")
					}, null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("66393210-DEBA-4D2E-B099-043F9BE3FAD4"), typeof(ResponsibilitiesView), "Zuständigkeiten", "Ermöglicht die Bearbeitung der Zuständigkeiten zum Auftrag.",
					new CommandPermission[]
					{
						new CommandPermission(new Guid("A04DA632-36BB-41C9-8EE6-756D59BB5830"), "Zuständigkeit bearbeiten", "Ermöglicht das Bearbeiten vorhandener Zuständigkeiten.", "Zuständigkeiten_EDIT", "AuftraegeBearbeitenPage"),
						new CommandPermission(new Guid("544CA999-084B-4192-8396-5378AEA83B10"), "Zuständigkeit löschen", "Ermöglicht das Löschen von Zuständigkeiten.", "Zuständigkeiten_DEL", "AuftraegeBearbeitenPage")
					}, null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("0E8A3EE0-8966-4AB9-9CB2-2F1D83D6BD7B"), typeof(ArbeitszeitenView), "Arbeitszeiten", "Ermöglicht die Bearbeitung der Arbeitszeiten zum Auftrag.", null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("33F3AB4E-1DAC-4ECA-AA6C-F7FEEF1177F8"), typeof(ConfigurationView), "Einstellungen", "Ermöglicht die Bearbeitung weiterer Einstellungen zum Auftrag.",
					new CommandPermission[]
					{
						new CommandPermission(new Guid("79589732-5E8F-4644-9681-62C722ED4C47"), "Teilnahmedokumentation ändern", "Ermöglicht das Bearbeiten der Einstellungen im Bereich \"Teilnahmedokumentation\"."),
						new CommandPermission(new Guid("F7536EE8-0AB4-4271-A96A-288849D2D93D"), "Dokumentpfade ändern", "Ermöglicht das Bearbeiten der Einstellungen im Bereich \"Lokale Dokumente\"."),
						new CommandPermission(new Guid("04E2DDE1-47B6-42D3-B362-EA3BC5C0B44C"), "Schnittstellen-Unterstützung ändern", "Ermöglicht das Bearbeiten der Einstellungen im Bereich \"Schnittstellen\"."),
						new CommandPermission(new Guid("CCA51EDC-BA16-4C5D-840B-37C5D179722F"), "EMAW-Einstellungen ändern", "Ermöglicht das Bearbeiten der Einstellungen im Bereich \"EMAW-Einstellungen\" und damit auch das Anmelden von neuen Maßnahmen."),
						new CommandPermission(new Guid("835EF2BB-4E91-4155-B649-8D77BBD6F2CA"), "KURSNET-Einstellungen", "Ermöglicht das Bearbeiten der Einstellungen im Bereich \"KURSNET\"."),
						new CommandPermission(new Guid("EB3165A3-1BB2-4A2D-A240-65244302197C"), "Kompetenzen bearbeiten", "Ermöglicht die Einrichtung der verwendeten Kompetenzen.", "Kompetenz_DEL", "AuftraegeBearbeitenConfigPage"),
						new CommandPermission(new Guid("E6B4C6CD-C506-435D-9DDD-26EE11AD232D"), "Weitere Einstellungen", "Ermöglicht das Bearbeiten von Einstellungen, für die keine gesonderten Rechte vergeben werden können.")
					}, "AuftraegeBearbeitenConfigPage", PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("9522310A-19B6-449F-88AC-6C4EF16F6E0C"), typeof(KontingenteView), "Kontingente", "Ermöglicht die Bearbeitung der Kontingente bzw. Platzkapazitäten zum Auftrag.", null, PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("B39AFD57-0047-429B-89F6-D35BAB84C0C6"), typeof(AwSchlüsselListView), "Anwesenheitsschlüssel", "Ermöglicht die Bearbeitung der in den Anwesenheitslisten eingesetzten Ausprägungen.",
					new CommandPermission[]
					{
						new CommandPermission(new Guid("62CD3589-2DF0-4C2E-9344-BC5B069A13B1"), "Neue Schlüssel erstellen", "Ermöglicht das Hinzufügen von neuen Ausprägungen.", "AWKey_ADD", "AuftraegeBearbeitenConfigPage"),
						new CommandPermission(new Guid("6ADD82FF-746B-4D30-8148-8D4BBE63E212"), "Schlüssel bearbeiten", "Ermöglicht das Ändern der Einstellungen vorhandener Ausprägungen.", "AWKey_EDIT", "AuftraegeBearbeitenConfigPage"),
						new CommandPermission(new Guid("3C6D96C4-12CE-465B-8C96-FEBAA2D1838E"), "Schlüssel löschen", "Ermöglicht das Löschen von Ausprägungen.", "AWKey_DEL", "AuftraegeBearbeitenConfigPage"),
						new CommandPermission(new Guid("66A339F1-08D6-4A82-9E3E-6FF8DF9BC921"), "Schlüssel zusammenführen", "Ermöglicht das Zusammenführen von Ausprägungen. Dabei werden unabhängig vom Löschen-Recht die nicht mehr benötigten Schlüssel gelöscht.", "#AWKey_Comb", "AuftraegeBearbeitenConfigPage")
					}, "AuftraegeBearbeitenConfigPage", PageRightZuständigkeitart.Keine),
				new ViewPermission(new Guid("F242AFE4-760E-419F-9561-1726DA54E1D5"), typeof(ResourcesView), "Ressourcen", "Ermöglicht die Bearbeitung durch den Auftrag gebuchten oder reservierten Ressourcen.", "AuftraegeBearbeitenConfigPage", PageRightZuständigkeitart.Keine)
			];
		}

		/// <summary>
		/// Uses the parent page's context, so changes made through it are saved with that page.
		/// </summary>
		internal QlDataContext db => Parent.db;

		/// <summary>
		/// Taken around the work in SetActualAuftrag.
		/// </summary>
		internal Lock dbLock => Parent.dbLock;
		#endregion Permissions
		#region Hamburger Menu

		/// <summary>
		/// Each item parameter reads the order ID through a lambda like () =&gt; ActAuftrag.ID, so
		/// the ID is read when a view uses it, not here; the menu is built in the constructor,
		/// before any order is set.
		/// </summary>
		public override IList<IHamburgerMenuItem> InitializeMenuItems()
		{
			return
			[
				new NavigationItem("Auftragsdaten") { NavigationTarget = typeof(MainDataView), NavigationTargetParameter = this, Glyph = "contract-window-filled", ToolTipText = "Stammdaten des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph = false },
				new NavigationItem("Merkmale") { NavigationTarget = typeof(AttributesView), NavigationTargetParameter = new AttributesViewParameter(() => ActAuftrag.ID, typeof(Auftraege), false), Glyph = "contract-info-filled", ToolTipText = "Merkmale des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph = false },
				new NavigationItem("Ablaufplan"){NavigationTarget = typeof(AblaufplanView), NavigationTargetParameter =new AblaufplanViewParameter(()=>ActAuftrag.ID,typeof(Auftraege), x=>PermissionManager.ProtectCommand("5ABB5C56-51A2-445E-8E8B-B040F4EFD9EF",this,x,false)),Glyph = "delivery-list", ToolTipText="Zuordnung zum Ablaufplan", IsAutoGlyph=false},
				new NavigationItem("Zuständigkeiten"){NavigationTarget = typeof(ResponsibilitiesView),NavigationTargetParameter=new ResponsibilitiesViewParameter(()=>ActAuftrag.ID,typeof(Auftraege),this),Glyph = "people-employees-company", ToolTipText="Zuständigkeiten des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false},
				new NavigationItem("Arbeitszeiten"){NavigationTarget=typeof(ArbeitszeitenView),NavigationTargetParameter = new ArbeitszeitenViewParams(this,"0E8A3EE0-8966-4AB9-9CB2-2F1D83D6BD7B",()=>ActAuftrag.ID,ArbeitszeitenOwnerType.Auftrag),Glyph = "time-late-task", ToolTipText = "Arbeitszeitregelungen des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false},
				new NavigationItem("Konfiguration"){NavigationTarget = typeof(ConfigurationView),NavigationTargetParameter=this,Glyph = "settings-options", ToolTipText = "Konfiguration des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false},
				new NavigationItem("Kontingente"){NavigationTarget = typeof(KontingenteView), NavigationTargetParameter=this, Glyph = "gantt-chart-filled", ToolTipText = "Kontingente und Platzkapazitäten des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false},
				new NavigationItem("Anwesenheitsschlüssel") { NavigationTarget=typeof(AwSchlüsselListView), NavigationTargetParameter=this, Glyph="gridlines-aw", ToolTipText = "Anwesenheitsschlüssel des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false},
				new NavigationItem("Ressourcen"){NavigationTarget = typeof(ResourcesView), NavigationTargetParameter = this, Glyph = "resource", ToolTipText = "Ressourcenbuchungen des/der/des Auftrags/Maßnahme/Kurses", IsAutoGlyph=false}
			];
		}
		/// <summary>
		/// Posted at background priority so it runs after the current menu changes are done; the
		/// last selected item is restored if it is still in the menu, otherwise the first item is
		/// chosen.
		/// </summary>
		private void EvaluateSelectedMenuItem()
		{
			Dispatcher.CurrentDispatcher.BeginInvoke(() =>
			{
				if (LastSelectedMenuitem != null && HamburgerMenuItems.Contains(LastSelectedMenuitem))
					HamburgerMenuSelectedItem = LastSelectedMenuitem;
				else
					HamburgerMenuSelectedItem = HamburgerMenuItems.First();
			}, DispatcherPriority.Background);
		}

		/// <summary>
		/// Maps each billing settings view to a test on the order; more than one can hold, e.g. an
		/// order of type Preisträger with billing mode BGS gets both the AGH and the BGS item.
		/// </summary>
		private Dictionary<Type, Func<AuftragViewModel, bool>> SpecialViews = new()
		{
			{ typeof(AsaSettingsView), (ActAuftrag) => { var Auftragstyp = AufträgeManager.GetAuftragstyp(ActAuftrag.Typ); return Auftragstyp == Auftragstyp.AufBzwAsa || Auftragstyp == Auftragstyp.Kolleg;} },
			{ typeof(AghSettingsView), (ActAuftrag) => AufträgeManager.GetAuftragstyp(ActAuftrag.Typ) == Auftragstyp.Preisträger},
			{ typeof(AvgsSettingsView), (ActAuftrag) => ActAuftrag.Properties.StandardAbrechnungsmodus == TnAbrechnungModus.AVGS},
			{ typeof(BgsSettingsView), (ActAuftrag) => ActAuftrag.Properties.StandardAbrechnungsmodus == TnAbrechnungModus.BGS},
			{ typeof(StandardSettingsView), (ActAuftrag) => ActAuftrag.Properties.StandardAbrechnungsmodus == TnAbrechnungModus.nichtAbrechenbar}
		};
		/// <summary>
		/// Treats two items as equal when both navigation target and target name match.
		/// </summary>
		public class NavigationItemComparer : IEqualityComparer<NavigationItem>
		{
			public bool Equals(NavigationItem? x, NavigationItem? y)
			{
				return x?.NavigationTarget == y?.NavigationTarget && x?.NavigationTargetName == y?.NavigationTargetName;
			}
			/// <summary>
			/// The hash is the item's own hash; the sets compared in
			/// EvaluateSpecialMenuItemVisibility hold the five field instances.
			/// </summary>
			public int GetHashCode(NavigationItem obj)
			{
				return obj.GetHashCode();
			}
		}
		/// <summary>
		/// Both commands are passed to the MaE dialog; their Id is read back as a MessageResult.
		/// </summary>
		private readonly UICommand OkDialogCommand = new()
		{
			Id = MessageResult.OK,
			Caption = Strings.ButtonTextSaveAndClose,
			IsCancel = false,
			IsDefault = true
		};

		private readonly UICommand CancelDialogCommand = new()
		{
			Id = MessageResult.Cancel,
			Caption = Strings.ButtonTextCancelAndDiscard,
			IsCancel = true,
			IsDefault = false
		};

		/// <summary>
		/// True when the menu holds any NavigationItem whose target is exactly T.
		/// </summary>
		private bool HasNavigationItem<T>() where T : INavigationAware
		{
			return HamburgerMenuItems.OfType<NavigationItem>().Where(NavItem => NavItem.NavigationTarget == typeof(T)).Any();
		}
		/// <summary>
		/// Reads ActAuftrag, so it must not run before an order is set.
		/// </summary>
		public void EvaluateSpecialMenuItemVisibility()
		{
			// Billing items now in the menu, found by their target being a key of SpecialViews.
			var ApplicableItems = HamburgerMenuItems
				.OfType<NavigationItem>()
				.Where(i => SpecialViews.Keys.Contains(i.NavigationTarget))
				.ToArray();
			// Billing items the current order should show; each key is turned into its field by
			// type name, and a key with no case throws, so a new entry needs a case and a field
			// too.
			var ShouldBeApplicableItems = SpecialViews
				.Where(x => x.Value.Invoke(ActAuftrag))
				.Select<KeyValuePair<Type, Func<AuftragViewModel, bool>>, NavigationItem>(i => i.Key.Name switch
				{
					nameof(AsaSettingsView) => AsaHamburgerMenuItem,
					nameof(AghSettingsView) => AghHamburgerMenuItem,
					nameof(AvgsSettingsView) => AvgsHamburgerMenuItem,
					nameof(BgsSettingsView) => BgsHamburgerMenuItem,
					nameof(StandardSettingsView) => StandardHamburgerMenuItem,
					_ => throw new NotImplementedException()
				})
				.ToArray();
			// Only when the two sets differ is the menu changed; e.g. present {AVGS} but needed
			// {AGH, BGS}: AVGS is removed and AGH and BGS are appended after the standard items.
			if (!ApplicableItems.ToHashSet(new NavigationItemComparer()).SetEquals(ShouldBeApplicableItems))
			{
				ApplicableItems.ForEach(x => HamburgerMenuItems.Remove(x));
				ShouldBeApplicableItems.ForEach(HamburgerMenuItems.Add);
			}
		}
		private readonly NavigationItem AghHamburgerMenuItem;
		private readonly NavigationItem AsaHamburgerMenuItem;
		private readonly NavigationItem AvgsHamburgerMenuItem;
		private readonly NavigationItem BgsHamburgerMenuItem;
		private readonly NavigationItem StandardHamburgerMenuItem;
		/// <summary>
		/// Each navigation checks the billing items again, as a settings view may have changed the
		/// type or billing mode.
		/// </summary>
		public override void OnNavigated(object? sender, NavigationEventArgs e)
		{
			base.OnNavigated(sender, e);
			EvaluateSpecialMenuItemVisibility();
		}
		/// <summary>
		/// Null means the page has no bottom bar.
		/// </summary>
		public override IList<IHamburgerMenuBottomBarItem>? InitializeBottomBarItems()
		{
			return null;
		}
		#endregion Hamburger Menu
		#region Viewmodel Properties

		public Visibility TopWarningBarVisibility
		{
			get => GetValue<Visibility>(nameof(TopWarningBarVisibility));
			set => SetValue(value, nameof(TopWarningBarVisibility));
		}

		/// <summary>
		/// Stored through the base class, so setting it raises change notification for the views.
		/// </summary>
		public AuftragViewModel ActAuftrag
		{
			get => GetValue<AuftragViewModel>(nameof(ActAuftrag));
			set => SetValue(value, nameof(ActAuftrag));
		}
		/// <summary>
		/// Wraps the entity with this page as owner; RefreshView false skips reloading the current
		/// view, as ReloadAuftrag does.
		/// </summary>
		internal void SetActualAuftrag(Auftraege Auftrag, bool RefreshView = true)
		{
			ActAuftrag = new(Auftrag,this);
			// The lock is held while the steps below start; the count and the selection finish
			// later, outside it.
			using (dbLock.EnterScope())
			{
				// Async void: only the part before its first await runs inside the lock, and the
				// counts reach ActAuftrag later.
				EvaluateActualTnCount();
				EvaluateSpecialMenuItemVisibility();
				SetActualAuftragSpecialSettings();
				// Must run after the menu change above, so a removed billing item is not chosen
				// again.
				EvaluateSelectedMenuItem();
				if (RefreshView)
					RefreshCurrentView(null);
			}
		}

		public bool Save()
		{
			// Asks the current view model to save; true when the current view is not such a data
			// view model.
			return GetCurrentViewModel<NavigationAwareDataViewModelBase>()?.SaveData(new SaveEventMessage(this, SaveReasons.Saving)) ?? true;
		}
		/// <summary>
		/// Counts the order's participants on a separate context, disposed in finally, so the page
		/// context is not used from the async continuation.
		/// </summary>
		private async void EvaluateActualTnCount()
		{
			var db = ConnectionManager.NewDataContext(nameof(EvaluateActualTnCount));
			try
			{
				// Distinct participants, so one person with several history rows counts once;
				// deleted rows and deleted participants are left out, as is status Interessent.
				int ActualTnCount = await (from t in db.Teilnahmeverlauf
										   where t.AuftragID == ActAuftrag.ID && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false && t.Status != (int)Teilnahmestatus.Interessent
										   select t.TeilnehmerID).Distinct().CountAsync();
				// Participants marked Vorgemerkt; they also fall in the first count, since only
				// Interessent is left out there.
				int VomorgemerkteTn = await (from t in db.Teilnahmeverlauf
											 where t.AuftragID == ActAuftrag.ID && t.Status == (int)Teilnahmestatus.Vorgemerkt && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false
											 select t.TeilnehmerID).Distinct().CountAsync();
				ActAuftrag.UpdateTnCount(ActualTnCount, VomorgemerkteTn);
			}
			finally
			{
				if (db is not null)
					await db.DisposeAsync();
			}
		}

		/// <summary>
		/// The open settings view writes into ActAuftrag first, then ActAuftrag writes to the
		/// entity; in the other order the settings edits would not reach the entity.
		/// </summary>
		internal void WriteAuftragValues()
		{
			SpecialSettingsWriteValues();
			ActAuftrag.WriteValues(ActAuftrag.OriginalItem);
		}
		private void SpecialSettingsWriteValues()
		{
			// Only when the current view is an order settings view; with no navigation service
			// nothing happens.
			if (NavigationService?.Current is AuftragSettingsViewModel ActSpecialSettings)
				ActSpecialSettings.WriteValues(ActAuftrag);
		}
		private void SetActualAuftragSpecialSettings()
		{
			if (NavigationService?.Current is AuftragSettingsViewModel ActSpecialSettings)
				ActSpecialSettings.SetActualAuftrag(ActAuftrag);
		}

		/// <summary>
		/// A plain property, so replacing it raises no change notification, unlike
		/// Auftragszuständigkeiten.
		/// </summary>
		public List<Zustaendigkeiten> Zuständigkeiten { get; set; }

		public ObservableCollection<AuftraegeZustaendigkeiten> Auftragszuständigkeiten
		{
			get => GetValue<ObservableCollection<AuftraegeZustaendigkeiten>>(nameof(Auftragszuständigkeiten));
			set => SetValue(value, nameof(Auftragszuständigkeiten));
		}
		#endregion Viewmodel Properties
		#region Additional Functions
		/// <summary>
		/// Async void started from the UI; the context it opens only reads the EMAW flag and the
		/// prefill value, and the update opens its own.
		/// </summary>
		internal async void EditMaeByDialog()
		{
			var db = ConnectionManager.NewDataContext(nameof(EditMaeByDialog));
			try
			{
				// SingleAsync throws if no row or more than one row has the current order ID.
				var vorhandeneMaeÄnderbar = await db.Auftraege
					.Where(x => x.ID == ActAuftrag.ID
					)
					.Select(x => x.EmawDaten.EmawAktiv)
					.SingleAsync();
				// With EMAW active the user is told the MaE is sent with billing and can stop here
				// by choosing Cancel.
				if (vorhandeneMaeÄnderbar)
				{
					var confirmRemainRequest = Msg.Show("Auftragsmanager", "MaE-Änderung unnötig",
						"Bei dieser Maßnahme ist die EMAW-Schnittstelle aktiv. " +
						"Die Höhe der MaE wird mit der Anforderung der Abrechnung übermittelt.<br/>" +
						"Daher ist die Nutzung dieser Funktion normalerweise nicht sinnvoll.",
						MsgButtons.OKCancel, MsgIcons.Info);
					if (confirmRemainRequest == MsgResult.Cancel)
						return;
				}

				// Prefill value: the first positive MaE among the order's non-deleted
				// participations, read without tracking; the query has no ordering, so with
				// different values which one is read is not fixed.
				var vorhandeneMaeWerte = await db.TeilnehmerMaßnahmedaten
					.AsNoTracking()
					.OfType<TeilnehmerMaßnahmedaten>()
					.Where(tn => tn.Teilnahmeverlauf.AuftragID != null
					&& tn.Teilnahmeverlauf.AuftragID == ActAuftrag.ID
					&& tn.AghBetragMAE != null && tn.AghBetragMAE > 0
					&& tn.Teilnahmeverlauf.TechDaten.Geloescht == false && tn.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false)
					.Select(tn => tn.AghBetragMAE)
					.FirstOrDefaultAsync();

				var dialogService = GetService<IDialogService>("MaeEditDialog");
				// With no matching value the dialog starts at 0.
				var editItem = new MaeEditViewModel(vorhandeneMaeWerte ?? 0, ActAuftrag.ID);
				var result = dialogService.ShowDialog(
					dialogCommands: [OkDialogCommand, CancelDialogCommand],
					title: "MaE bei mehreren Tn ändern",
					viewModel: editItem);
				// Only the OK command leads to the update; Cancel or closing the dialog changes
				// nothing.
				if ((MessageResult)result.Id == MessageResult.OK)
				{
					await UpdateMaeAsync(editItem);
				}
			}
			finally
			{
				if (db != null)
					await db.DisposeAsync();
			}
		}
		/// <summary>
		/// Sets the chosen MaE on every participation of the order in the listed statuses and saves
		/// it on its own context.
		/// </summary>
		private async Task UpdateMaeAsync(MaeEditViewModel EditItem)
		{
			MsgResult ConfirmationResult;
			var db = ConnectionManager.NewDataContext("UpdateMaeViaPage");
			try
			{
				// The projection includes the Maßnahmedaten entity, which EF Core tracks by
				// default, so the values set below are saved by SaveChangesAsync.
				var kompetenzenList = await db.Teilnahmeverlauf
					.Where(t => t.AuftragID == ActAuftrag.ID
					   && t.TechDaten.Geloescht == false && t.Teilnehmer.TechDaten.Geloescht == false
					   && (t.Status == (int)Teilnahmestatus.Aktiv
					   || t.Status == (int)Teilnahmestatus.Abgebrochen
					   || t.Status == (int)Teilnahmestatus.VorzeitigAbgebrochen
					   || t.Status == (int)Teilnahmestatus.Prüfungsanwärter
					   || t.Status == (int)Teilnahmestatus.Abwesend
					   || t.Status == (int)Teilnahmestatus.Ausstiegsqualifiziert)
					   && t.Teilnehmer.TechDaten.Geloescht == false)
					   .Select(i => new { i.ID, i.TeilnehmerID, i.AuftragID, TnMaßnahmedaten = i.Maßnahmedaten }).ToListAsync();
				// Participations without Maßnahmedaten cannot take a value; when any exist the
				// user must confirm or stop.
				var teilnehmerInDerMaßnahmeOhneMae = kompetenzenList.Where(i => i.TnMaßnahmedaten is null).Select(i => i.ID).ToArray();
				if (teilnehmerInDerMaßnahmeOhneMae.Length > 0)
				{
					ConfirmationResult = Msg.Show("Auftragsmanager", "Teilnehmer ohne MaE enthalten",
						$"{teilnehmerInDerMaßnahmeOhneMae.Length} Tn haben noch keine MaE; sie können nachträglich über die Tn-Verwaltung eingegeben werden." +
						$"<br/>Möchten Sie die {kompetenzenList.Count} Tn, die schon bearbeitet werden können, trotzdem speichern?",
						MsgButtons.YesNo, MsgIcons.Warning);
					if (ConfirmationResult == MsgResult.No)
						return;
				}
				// Only rows with Maßnahmedaten are updated; e.g. 10 rows with 2 missing updates 8.
				var tnIDList = kompetenzenList.Where(i => i.TnMaßnahmedaten != null).Select(i => new { Key = i.ID, Value = i.TnMaßnahmedaten! }).ToArray();
				foreach (var item in tnIDList)
				{
					item.Value.AghBetragMAE = EditItem.Mae;
				}

				// EF Core saves only values that differ from those loaded, so the count can be
				// lower than the number of rows set; with 8 set and 3 already at the value, it is
				// 5.
				int affectedRowsCount = await db.SaveChangesAsync();

				Msg.Show("Auftragsmanager", $"MaE({affectedRowsCount}) geändert", $"Bei {tnIDList.Length} Teilnehmenden der Maßnahme hat sich bei „MaE“ jeweils der Eintrag „Gewünschte MaE“ geändert.", MsgButtons.OK, MsgIcons.Info);
			}
			finally
			{
				if (db is not null)
					await db.DisposeAsync();
			}
		}
		
		/// <summary>
		/// Loads the order again through the parent page and sets it without refreshing the current
		/// view.
		/// </summary>
		public void ReloadAuftrag()
		{
			SetActualAuftrag(Parent.LoadAuftrag(),false);
		}
		#endregion Additional Functions

	}
}
