/*
 * Code-behind for the list view of standard text entries. Its constructor only loads the XAML, and
 * no `DataContext` is set here.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.ViewModels.Editing;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views;
using Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views.Editing;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.src.Priletra.life.Content.Finanzen.Rechnungswesen.ViewModels;
using Microsoft.EntityFrameworkCore;
using DevExpress.Mvvm;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Finanzen.Rechnung.StandardTexte.Views
{
    public partial class StandardTexteView : UserControl
    {
        public StandardTexteView()
        {
            // With no `DataContext` of its own, bindings in the loaded markup use the one
            // inherited from the containing element.
            InitializeComponent();
        }
	}
}
