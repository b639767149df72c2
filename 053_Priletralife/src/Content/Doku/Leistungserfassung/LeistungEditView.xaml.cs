/*
 * Code-behind for a XAML user control whose constructor only calls InitializeComponent to load the
 * markup, with no further logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Interfaces;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Interaction logic for LeistungEditView.xaml
/// </summary>
public partial class LeistungEditView : UserControl
{
	public LeistungEditView()
	{
		InitializeComponent();
	}
}
