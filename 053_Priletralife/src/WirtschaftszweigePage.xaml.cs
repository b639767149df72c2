/*
 * Code-behind for a page that loads the economic-activity classification, builds it into a tree of
 * WirtschaftszweigeClassModel nodes under the view model's Sections, and returns the selected
 * code. Loading is split across overrides. LoadDataAsyncBegin shows the busy indicator,
 * LoadDataAsync fetches the listing through a BackgroundWorker, and LoadDataAsyncComplete builds
 * and prunes the tree and then hides the indicator. Search and selection live in the view model,
 * which is taken from the page resources and given a back-reference to this page.
 */
using seltania.controlsWPF;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.Resources.WKZ2008;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xaml;

namespace Priletra.life;

#nullable disable

/// <summary>
/// Interaktionslogik für WirtschaftszweigePage.xaml
/// </summary>
public partial class WirtschaftszweigePage : BasePage
{
	private readonly WirtschaftszweigePageViewModel ViewModel;

	public WirtschaftszweigePage()
	{
		InitializeComponent();
		// The markup and this code share the instance declared under the resource key "ViewModel";
		// FindResource throws if that key is absent.
		ViewModel = (WirtschaftszweigePageViewModel)this.FindResource("ViewModel");
		ViewModel.Parent = this;
	}

	/// <summary>
	/// Both overloads return Keine, whatever arguments they are given.
	/// </summary>
	public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
	{
		return PageRightZuständigkeitart.Keine;
	}

	public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
	{
		return PageRightZuständigkeitart.Keine;
	}

	#region Implementierung

	public override object GetReturnValue()
	{
		// Null when nothing is selected. Otherwise it is the CodeNo of SelectedItem, which the
		// view model also sets when a search result is picked.
		return ViewModel.SelectedItem?.CodeNo;
	}

	public override void NavigatedTo(params object[] Params)
	{
		this.SetStartCursor();
		base.NavigatedTo(Params);
	}

	protected override void ActivateActionMenu()
	{
		base.AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", Icons.save02);
	}

	protected override bool LoadDataAsyncBegin(object Argument)
	{
		BusyIndicator.BusyContent = "Wirtschaftszweige werden geladen...";
		BusyIndicator.IsBusy = true;
		return true;
	}

	protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
	{
		RenewContext(worker);

		Dictionary<string, WkzModel> wirtschaftszweige = Listings.Wirtschaftszweige;
		// Keywords are completed on the worker before the dictionary reaches
		// LoadDataAsyncComplete, so the view model's search can use them.
		Functions.CompleteKeywords(wirtschaftszweige);

		return wirtschaftszweige;
	}

	protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
	{
		#region Auswertung

		if (Exception != null)
		{
			MsgResult msg = Msg.Show(
				Strings.TopError,   //Title
				Strings.TopFehlerLaden,
				Strings.TextFehlerLaden,
				MsgButtons.IgnorierenText,
				MsgIcons.Error,
				MsgResult.Abbrechen,
				Exception);

			// On cancel or ignore the busy overlay is removed and the page stays empty; returning
			// false on retry lets the base class load again.
			if (msg == MsgResult.Abbrechen || msg == MsgResult.Ignorieren)
			{
				BusyIndicator.IsBusy = false;
			}
			else if (msg == MsgResult.Wiederholen)
			{
				return false;
			}
		} // if
		else
		{
			if (Canceled)
			{
				; // Do Nothing
			}
			else
			{
				// Only the values are used, in the dictionary's enumeration order. An entry's
				// position decides its parent, because every branch below attaches to the last
				// node at a given depth. The first entry must be level 1, since the other levels
				// call Sections.Last(), which throws on an empty collection.
				var wzs = ((Dictionary<string, WkzModel>)LoadedData).Select(x => x.Value).ToList();

				foreach (var Item in wzs)
				{
					WkzModel nextItem = null;
					// nextItem is the following entry, or null for the last one. IndexOf locates
					// the first equal entry in the list.
					if (wzs.IndexOf(Item) < (wzs.Count - 1))
						nextItem = wzs[wzs.IndexOf(Item) + 1];

					switch (Item.Ebene)
					{
						case 1: // Abschnitt (A-U)
							ViewModel.Sections.Add(new WirtschaftszweigeClassModel()
							{
								CodeNo = Item.Code,
								Name = Item.Langtitel,
								WkzItem = Item,
							});
							break;

						case 2: // Abteilung (99, 01, 02, 03, 05, ...)
							// A level-2 entry is dropped when its successor's code ends in ".0" or
							// equals its own code plus "0". For example, "99" followed by "99.0"
							// creates no node. The level-3 "99.0" then finds no prefixing child
							// and lands directly under the section.
							if ((nextItem == null) || (!nextItem.Code.EndsWith(".0") && !((Item.Code + "0") == nextItem.Code)))
							{
								ViewModel.Sections.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
								{
									CodeNo = Item.Code,
									Name = Item.Langtitel,
									WkzItem = Item,
								});
								break;
							}
							break;

						case 3: // Gruppe (99-, 99.0, 99.1, 99.9, 01-, 01.1, 01.6, ...)
						case 4: // Untergruppe (64.20.0, 64.20.1, ...)
							if ((nextItem == null) || (!nextItem.Code.EndsWith(".0") && !((Item.Code + "0") == nextItem.Code)))
							{
								// If no child of the last section has a CodeNo that prefixes this
								// code, the entry becomes a direct child of the section. Otherwise
								// it goes under the section's last child, even when the matching
								// prefix belongs to an earlier child.
								if (!ViewModel.Sections.Last().Subclasses.Any(x => Item.Code.StartsWith(x.CodeNo)))
								{
									ViewModel.Sections.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
									{
										CodeNo = Item.Code,
										Name = Item.Langtitel,
										WkzItem = Item,
									});
								}
								else
								{
									ViewModel.Sections.Last().Subclasses.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
									{
										CodeNo = Item.Code,
										Name = Item.Langtitel,
										WkzItem = Item,
									});
								}
							}
							break;

						case 5: // Klasse (84.13.9+2+3)
							// A class is marked recommended and hung as deep as the last branch
							// reaches, at most three levels down. It goes under the section if the
							// section has no children, under the section's last child if that
							// child has none, and otherwise under that child's last child.
							if (!ViewModel.Sections.Last().Subclasses.Any())
							{
								ViewModel.Sections.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
								{
									CodeNo = Item.Code,
									Name = Item.Langtitel,
									IsSelectionRecommended = true,
									WkzItem = Item,
								});
							}
							else if (!ViewModel.Sections.Last().Subclasses.Last().Subclasses.Any())
							{
								ViewModel.Sections.Last().Subclasses.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
								{
									CodeNo = Item.Code,
									Name = Item.Langtitel,
									IsSelectionRecommended = true,
									WkzItem = Item,
								});
							}
							else
							{
								ViewModel.Sections.Last().Subclasses.Last().Subclasses.Last().Subclasses.Add(new WirtschaftszweigeClassModel()
								{
									CodeNo = Item.Code,
									Name = Item.Langtitel,
									IsSelectionRecommended = true,
									WkzItem = Item,
								});
							}
							break;

						default:
							// Any level outside 1 to 5 stops the build with this exception.
							throw new NotSupportedException("Not expected level in Classification of Economic Activities");
					}
				}

				// Remove all nodes without subnodes
				foreach (var Sec in ViewModel.Sections.SelectMany(x => x.Subclasses))
				{
					// ToArray copies the matches first, so removing from Sec.Subclasses does not
					// alter the sequence being enumerated. Only the children of second-level nodes
					// are checked. Recommended nodes and nodes that still have children are kept.
					foreach (var SubSec in Sec.Subclasses.Where(z => !z.Subclasses.Any() && !z.IsSelectionRecommended).ToArray())
					{
						Sec.Subclasses.Remove(SubSec);
					}
				}

				// The indicator is hidden and focus restored only after a successful build. A
				// cancelled load leaves the indicator as it is.
				this.BusyIndicator.IsBusy = false;

				this.SetStartCursor();
			}
		} // else

		#endregion Auswertung

		return true;
	}

	protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
	{
	}

	private void SetStartCursor()
	{
		// ContextIdle runs the action after pending work of higher priority, such as input and
		// rendering, so the search editor gets its selection and focus once that work is done.
		base.Dispatcher.BeginInvoke(() =>
		{
			this.SearchTextEditor.SelectAll();
			Keyboard.Focus((UIElement)this.SearchTextEditor);
		}, DispatcherPriority.ContextIdle);
	}
	#endregion

	#region Datenbank und sonstiger Abruf

	protected override bool SaveData(bool Cancel, bool Closing = false)
	{
		// Only a dialog answer ends the loop. Ignorieren returns true, Abbrechen returns false,
		// and Wiederholen or any other answer runs the try block again.
		while (true)
		{
			try
			{
				return true;
			}
			catch (Exception ex)
			{
				MsgResult fehler = Raldero.Components.Dialogs.Msg.Show(
					Strings.SaveErrorMessageDialogTilte,
					Strings.SaveErrorMessageTitle,
					Strings.SaveErrorMessageIgnoreCancelRetry,
					MsgButtons.AbbrechenIgnorierenWiederholen,
					MsgIcons.Error,
					MsgResult.Abbrechen,
					ex
					);

				switch (fehler)
				{
					case MsgResult.Ignorieren:
						return true;

					case MsgResult.Abbrechen:
						return false;

					case MsgResult.Wiederholen:
						continue;

					default:
						break;
				}
			}
		}
	}

	public override void Print(bool Preview, bool Design)
	{
	}

	#endregion //

	/// <summary>
	/// Toggles the expansion of the active node in the tree. This is done for ease of navigation.
	/// </summary>
	/// <param name="Sender">The tree.</param>
	/// <param name="E">The event arguments.</param>
	private void StructureTreeView_OnMouseDoubleClick(object Sender, MouseButtonEventArgs E)
	{
		var Tree = (XamDataTree)Sender;
		if (Tree.ActiveNode != null)
		{
			Tree.ActiveNode.IsExpanded = !Tree.ActiveNode.IsExpanded;
		}
	}
}
