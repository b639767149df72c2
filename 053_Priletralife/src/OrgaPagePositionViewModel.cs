/*
 * Position node of the org chart tree, built like the department node: a name that raises a change
 * notice when set, and a cached position diagram shape carrying its ID, its name and itself as
 * Content.
 */
using DevExpress.Xpf.Diagram;

#nullable enable
namespace Priletra.life;

public class OrgaPagePositionViewModel : OrgaPageViewModelBase
{
	public OrgaPagePositionViewModel(OrgaPageViewModelBase Parent)
	{
		this.Parent = Parent;
	}

	private string? _Positionname;

	public override string? FullName
	{
		get => _Positionname;
		set
		{
			_Positionname = value;
			Changed(nameof(FullName));
		}
	}

	public override bool IsPerson { get; set; }

	private PositionDiagramContentItem? _Shape;

	public override DiagramContentItem Shape
	{
		get => _Shape ??= new PositionDiagramContentItem { PositionId = ID, FullName = FullName, Content = this };
		set => _Shape = (PositionDiagramContentItem)value;
	}
}
