/*
 * WPF user control that hosts the Leistung link view; its code-behind only loads the XAML markup.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using Priletra.life.Content.Doku.ViewModels;
using VmType = Priletra.life.Content.Doku.ViewModels.LinkLeistungEditViewModel;

namespace Priletra.life.Content.Doku.Views;

/// <summary>
/// Interaktionslogik für LinkLeistungEdit.xaml
/// </summary>
public partial class LinkLeistungEdit : UserControl
{
    /// <summary>
    /// InitializeComponent builds the controls declared in the XAML.
    /// </summary>
    public LinkLeistungEdit()
        => this.InitializeComponent();
}
