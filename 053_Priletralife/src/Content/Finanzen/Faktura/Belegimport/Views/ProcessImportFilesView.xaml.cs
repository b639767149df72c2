/*
 * Code-behind for the page that processes the import files. The constructor assigns a new
 * ProcessImportFilesViewModel as DataContext before InitializeComponent, so bindings created while
 * the XAML loads already see that model. Each view instance gets its own model, so two open views
 * share no state through it.
 */
using System.Diagnostics.Contracts;
using System.Net.Http;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using NLog;
using static Priletra.life.Content.Faktura.Options;
using Priletra.life.Content.Finanzen.Faktura.Belegimport.ViewModels;
using Priletra.life.Controls.PDF.Interface;
using Priletra.life.Controls.WebView2.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Invoicing;
using Priletra.life.Managers.Lists;
using Priletra.life.Managers.LogManagerPatterns;
using Priletra.life.Types.Lists;
using Raldero.Components.UI;
namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;

/// <summary>
/// Interaktionslogik für ProcessImportFilesView.xaml
/// </summary>
public partial class ProcessImportFilesView : UserControl
{
    public ProcessImportFilesView()
    {
        DataContext = new ProcessImportFilesViewModel();
        InitializeComponent();
    }
}
