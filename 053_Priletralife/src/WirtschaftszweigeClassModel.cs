/*
 * A tree node for the economic-activity classification page. It holds a code, a name, the source
 * WkzModel entry and a list of child nodes, and calls Changed when a value is set. HeaderText is
 * computed from CodeNo and Name, so both setters also raise it by name.
 */
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.life.Types.Sammellisten;
using Priletra.life.Types.Tables.Konzern;
using Priletra.Resources.WKZ2008;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Ql.Persistence.Interfaces;
using System.Collections.ObjectModel;

namespace Priletra.life;

#nullable disable

public class WirtschaftszweigeClassModel : ViewModelBase
{
	private string _Name;
	private string _CodeNo;
	/// <summary>
	/// Created once and never replaced; the page fills and prunes this list in place.
	/// </summary>
	private readonly ObservableCollection<WirtschaftszweigeClassModel> _Subclasses = new();
	private bool _IsSelectionRecommended;
	private System.Windows.Visibility _Visibility;

	public ObservableCollection<WirtschaftszweigeClassModel> Subclasses => _Subclasses;

	public string Name
	{
		get
		{
			return _Name;
		}
		set
		{
			_Name = value;
			Changed();
			Changed("HeaderText");
		}
	}

	public string CodeNo
	{
		get
		{
			return _CodeNo;
		}
		set
		{
			_CodeNo = value;
			Changed();
			Changed("HeaderText");
		}
	}

	public string HeaderText
	{
		get
		{
			// The code prefix appears only on recommended nodes: CodeNo "01.11" with Name "X"
			// gives "01.11: X" when recommended, otherwise just "X".
			return (this.IsSelectionRecommended ? CodeNo + ": " : "") + Name;
		}
	}

	public WkzModel WkzItem { get; set; } 

	public bool IsSelectionRecommended
	{
		get
		{
			return _IsSelectionRecommended;
		}
		set
		{
			_IsSelectionRecommended = value;
			Changed();
			Changed("SelectionRecommendedVisibility");
		}
	}

	public System.Windows.Visibility SelectionRecommendedVisibility
	{
		// Derived from the flag through ToVisibility, so the IsSelectionRecommended setter raises
		// a change for this property too.
		get { return this._IsSelectionRecommended.ToVisibility(); }
	}

	public System.Windows.Visibility Visibility
	{
		get { return _Visibility; }
		set
		{
			_Visibility = value;
			Changed();
		}
	}

	protected override bool ChangeTrackingEnabled
	{
		get
		{
			return false;
		}
	}
}
