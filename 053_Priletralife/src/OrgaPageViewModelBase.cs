/*
 * Common base for org chart nodes. Each node has a layout ID, a database ID, an optional parent,
 * its own child collection, a display name, and a diagram shape supplied by the subclass.
 */
using System.Collections.ObjectModel;
using DevExpress.Xpf.Diagram;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

#nullable enable
namespace Priletra.life;

public abstract class OrgaPageViewModelBase : ViewModelBase
{
	[DevExpress.Utils.Serializing.XtraSerializableProperty]
	public int ID { get; set; }

	/// <summary>
	/// A node without a parent reports 0.
	/// </summary>
	public int ParentID => Parent is null ? 0 : Parent.ID;

	public int DbID { get; set; }

	public abstract bool IsPerson { get; set; }

	private OrgaPageViewModelBase? _Parent;

	public OrgaPageViewModelBase? Parent
	{
		get => _Parent;
		set
		{
			_Parent = value;
			Changed(nameof(Parent));
		}
	}

	public abstract DiagramContentItem Shape { get; set; }

	public abstract string? FullName { get; set; }

	private readonly ObservableCollection<OrgaPageViewModelBase> _Children = new();

	public ObservableCollection<OrgaPageViewModelBase> Children => _Children;

	protected override bool ChangeTrackingEnabled => false;
}
