/*
 * Name input control that exposes nullable flags, edit-button collections and help-text extensions
 * as dependency properties for XAML to bind. It also derives Geschlecht from the chosen Anrede.
 * The two help blocks, NamenHelpText and AnredeHelpText, are rebuilt from fixed texts each time
 * FurtherHelpContent or HelpContentPrefix changes. Each rebuild replaces the whole text, so only
 * the most recently changed of the two properties shows; a prefix and a suffix are never combined.
 */
#region Using Directives
using DevExpress.Xpf.Editors;
using Microsoft.WindowsAPICodePack.Shell;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.Windows;
using System.Windows.Controls;
#endregion
namespace Priletra.life.Content.Views
{
/// <summary>
/// Interaktionslogik für NameTypeView.xaml
/// </summary>
public partial class NameTypeView : UserControl
{
/// <summary>
/// Festlegung, ob der User ein leeres Vornamefeld an den DataContext geben darf.
/// </summary>
public bool IsVornameNullable
{
get { return (bool)GetValue(IsVornameNullableProperty); }
set { SetValue(IsVornameNullableProperty, value); }
}
/// <summary>
/// The default true means an empty Vorname is allowed unless a binding or XAML sets false.
/// </summary>
public static readonly DependencyProperty IsVornameNullableProperty =
DependencyProperty.Register(
"IsVornameNullable",
typeof(bool),
typeof(NameTypeView),
new PropertyMetadata(true));
/// <summary>
/// Festlegung, ob der User ein leeres Nachnamenfeld an den DataContext geben darf.
/// </summary>
public bool IsNachnameNullable
{
get { return (bool)GetValue(IsNachnameNullableProperty); }
set { SetValue(IsNachnameNullableProperty, value); }
}
public static readonly DependencyProperty IsNachnameNullableProperty =
DependencyProperty.Register(
"IsNachnameNullable",
typeof(bool),
typeof(NameTypeView),
new PropertyMetadata(true));
/// <summary>
/// Zusätzlicher Content, der hinter dem Standard-HelpContent angehängt wird.
/// </summary>
public string FurtherHelpContent
{
get { return (string)GetValue(FurtherHelpContentProperty); }
set { SetValue(FurtherHelpContentProperty, value); }
}
public static readonly DependencyProperty FurtherHelpContentProperty =
DependencyProperty.Register(
"FurtherHelpContent",
typeof(string),
typeof(NameTypeView),
new PropertyMetadata(String.Empty, OnFurtherHelpContentChanged));
/// <summary>
/// Auf Wunsch kann man zusätzlichen Content vor dem Standard-HelpContent laden.
/// </summary>
public string HelpContentPrefix
{
get { return (string)GetValue(HelpContentPrefixProperty); }
set { SetValue(HelpContentPrefixProperty, value); }
}
public static readonly DependencyProperty HelpContentPrefixProperty =
DependencyProperty.Register(
"HelpContentPrefix",
typeof(string),
typeof(NameTypeView),
new PropertyMetadata(String.Empty, OnHelpContentPrefixChanged));
public ButtonInfoCollection VornameEditButtons
{
get { return (ButtonInfoCollection)GetValue(VornameEditButtonsProperty); }
set { SetValue(VornameEditButtonsProperty, value); }
}
/// <summary>
/// The default is null, but the constructor sets a new collection on every instance.
/// </summary>
public static readonly DependencyProperty VornameEditButtonsProperty =
DependencyProperty.Register(
"VornameEditButtons",
typeof(ButtonInfoCollection),
typeof(NameTypeView),
new PropertyMetadata(null));
public ButtonInfoCollection NachnameEditButtons
{
get { return (ButtonInfoCollection)GetValue(NachnameEditButtonsProperty); }
set { SetValue(NachnameEditButtonsProperty, value); }
}
public static readonly DependencyProperty NachnameEditButtonsProperty =
DependencyProperty.Register(
"NachnameEditButtons",
typeof(ButtonInfoCollection),
typeof(NameTypeView),
new PropertyMetadata(new ButtonInfoCollection()));
/// <summary>
/// Fixed help texts that the two change callbacks combine with the caller's extra text.
/// </summary>
static string AnredeHelpContent = "Geben Sie hier zu dieser Person Anrede und Titel bzw. akademischen Grad an, sofern zutreffend\r\n"
+"Beide Angaben sind auf je 50 Zeichen begrenzt.";
static string NamenHelpContent = "Geben Sie hier den Vor- und Nachnamen der Person an.\r\n"
+ "Beide Angaben sind auf je 100 Zeichen begrenzt.";
/// <summary>
/// Appends the new value after a line break. For example, "Hinweis" gives NamenHelpContent + "\r\n"
/// + "Hinweis". A null value concatenates as an empty string, which leaves a trailing line break.
/// </summary>
private static void OnFurtherHelpContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
var uc = (NameTypeView)d;
var concat = NamenHelpContent + "\r\n" + (String)e.NewValue;
uc.NamenHelpText.Text = concat;
concat = AnredeHelpContent + "\r\n" + (String)e.NewValue;
uc.AnredeHelpText.Text = concat;
}
/// <summary>
/// Mirror of OnFurtherHelpContentChanged that puts the new value before the fixed text. It
/// overwrites any text that FurtherHelpContent produced.
/// </summary>
private static void OnHelpContentPrefixChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
{
var uc = (NameTypeView)d;
var concat = (String)e.NewValue + "\r\n" + NamenHelpContent;
uc.NamenHelpText.Text = concat;
concat = (String)e.NewValue + "\r\n" + AnredeHelpContent;
uc.AnredeHelpText.Text = concat;
}
public NameTypeView()
{
// Both collections are set as local values before InitializeComponent, so the XAML elements bound
// to them find a per-instance collection while loading.
VornameEditButtons = new ButtonInfoCollection();
NachnameEditButtons = new ButtonInfoCollection();
InitializeComponent();
}
/// <summary>
/// Fills Geschlecht only when the DataContext is a PersonenBase, Geschlecht is still null and the
/// combo box has a value. "Herr" gives 0, "Frau" gives 1, and any other text leaves Geschlecht
/// null. A Geschlecht already set is never overwritten.
/// </summary>
private void AnredeComboBoxLostFocus(object sender, RoutedEventArgs e)
{
var editor = (Raldero.Components.Editors.ComboBoxEdit)sender;
if (!(this.DataContext is PersonenBase context) || !(context.Geschlecht == null && editor.EditValue != null)) return;
switch (editor.EditValue.ToString())
{
case "Herr":
context.Geschlecht = 0;
break;
case "Frau":
context.Geschlecht = 1;
break;
}
}
}
}
