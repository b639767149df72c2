/*
 * A DevExpress button editor whose command opens a modal account picker. It passes the bound
 * Konten, the current text and the description flag to a new KontoSelectViewModel and shows it in
 * SelectAccountDialog. On OK it writes the chosen account's Konto value back as EditValue. On
 * Cancel, EditValue stays as it was.
 */
using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using Priletra.life.Controls.KontoSelectEdit.Models;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life.Controls.KontoSelectEdit
{
	/// <summary>
	/// Interaktionslogik für KontoSelectEdit.xaml
	/// </summary>
	public partial class KontoSelectEdit : DevExpress.Xpf.Editors.ButtonEdit
	{
		public KontoSelectEdit()
		{
			// The command is created before InitializeComponent, so it already exists when the
			// markup is loaded and bound.
			ActionCommand = new RelayCommand<string>(ActionCommandExecuted);
			InitializeComponent();
		}

		public ICommand ActionCommand { get; }
		public bool IsDescriptionVisible
		{
			get { return (bool)GetValue(IsDescriptionVisibleProperty); }
			set { SetValue(IsDescriptionVisibleProperty, value); }
		}

		// Using a DependencyProperty as the backing store for IsDescriptionVisible.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty IsDescriptionVisibleProperty =
			DependencyProperty.Register("IsDescriptionVisible", typeof(bool), typeof(KontoSelectEdit), new FrameworkPropertyMetadata(false));

		private void ActionCommandExecuted(string obj)
		{
			// Only the parameter "OpenDialog" does anything; any other string, or null, is
			// ignored.
			if (obj == "OpenDialog") OpenDialog();
		}

		private void OpenDialog()
		{
			// ToList copies Konten, so the dialog works on a list separate from the bound
			// sequence; the current EditValue text becomes the starting search.
			var vm = new KontoSelectViewModel()
			{
				Konten = Konten.ToList(),
				SearchString = EditValue?.ToString(),
				IsDescriptionVisible = IsDescriptionVisible
			};


			var result = SelectAccountDialog.ShowDialog(MessageButton.OKCancel, "Kontoauswahl", vm);
			if (result == MessageResult.OK)
			{
				this.EditValue = vm.SelectedKonto.Konto;
			}

		}

		public static readonly DependencyProperty KontenProperty =
			DependencyProperty.Register("Konten", typeof(IEnumerable<KontenrahmenKontoDataViewModel>), typeof(KontoSelectEdit), new FrameworkPropertyMetadata());
		public IEnumerable<KontenrahmenKontoDataViewModel> Konten
		{
			get { return (IEnumerable<KontenrahmenKontoDataViewModel>)GetValue(KontenProperty); }
			set { SetValue(KontenProperty, value); }
		}
	}
}
