/*
 * Page that creates its users view model for the chosen mode and reloads that view model when the
 * base page's load hook runs.
 */
using Priletra.life.Content.Sicherheit.Benutzer.Models;
using Priletra.life.Content.Sicherheit.Benutzer.ViewModels;

namespace Priletra.life.Content.Sicherheit.Benutzer.Views
{
	/// <summary>
	/// Interaktionslogik für UsersPage.xaml
	/// </summary>
	public partial class UsersPage : BasePage
	{
		#region Konstanten

		/// <summary>
		/// Der Seitenname für die Klassische Ansicht.
		/// </summary>
		public const string ClassicPageName = "UsersPage";

		/// <include file="Content/BaseData/ViewPermissionId.xmldoc" path="members/member[@name='F:Priletra.life.Content.BaseData.BaseDataPage.ViewPermissionId']"/>
		public const string ViewPermissionId = "62E8753E-4996-4341-A7C2-AD25DD97AB98";

		#endregion Konstanten

		#region Konstruktor

		/// <include file="Content/Warenwirtschaft/Artikelvarianten/Views/ArticleGroupsPage.cs" path="members/member[@name='M:Priletra.life.Content.Warenwirtschaft.Artikelvarianten.Views.ArticleGroupsPage.#ctor']"/>
		public UsersPage(UsersPageMode mode = UsersPageMode.Mitarbeiter)
		{
			// The view model is created and set as DataContext before InitializeComponent, so XAML
			// bindings resolve against it while the visual tree is built.
			this.viewModel = new UsersPageViewModel(mode);
			this.DataContext = this.viewModel;
			InitializeComponent();
		}

		#endregion Konstruktor

		#region Eigenschaften

		private readonly UsersPageViewModel viewModel;

		#endregion Eigenschaften

		#region Methoden

		protected override bool LoadDataAsyncBegin(object Argument)
		{
			// Loading runs synchronously on the view model, and the method reports true unless
			// LoadData throws.
			this.viewModel.LoadData();
			return true;
		}

		#endregion Methoden
	}
}
