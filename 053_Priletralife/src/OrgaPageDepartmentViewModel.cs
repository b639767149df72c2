/*
 * Department node of the org chart tree: it holds its name, raises a change notice when the name
 * is set, and builds a department diagram shape carrying its ID, its name and itself as Content.
 */
using DevExpress.Xpf.Diagram;

#nullable enable
namespace Priletra.life;

#nullable enable
public class OrgaPageDepartmentViewModel : OrgaPageViewModelBase
{
	public OrgaPageDepartmentViewModel()
	{
	}

	public OrgaPageDepartmentViewModel(OrgaPageViewModelBase Parent) : this()
	{
		this.Parent = Parent;
	}

	private string? _DepartmentName;

	public override string? FullName
	{
		get => _DepartmentName;
		set
		{
			_DepartmentName = value;
			Changed(nameof(FullName));
		}
	}

	public override bool IsPerson { get; set; }

	private DepartmentDiagramContentItem? _Shape;

	public override DiagramContentItem Shape
	{
		// The shape is built on the first read and then cached.
		get => _Shape ??= new DepartmentDiagramContentItem { DepartmentId = ID, FullName = FullName, Content = this };
		// The cast throws if the value is anything but a department item.
		set => _Shape = (DepartmentDiagramContentItem)value;
	}
}
