/*
 * Base class for one occurrence of an element under an XmlElementViewModel parent. It holds the
 * occurrence's XmlElement and the chosen subtype, and writes the element into the parent's data.
 * The element goes into an XmlList when the parent repeats, or otherwise under the parent's name
 * in the enclosing XmlStructure. Changing SubType calls TypeChanged, which by default writes the
 * new type name onto the XmlElement.
 */
using System.Linq;
using System.Windows.Input;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.EditViewModels;

public class XmlBaseViewModel : EditViewModelBase
{
	/// <summary>
	/// When IsClosed has not been set, only elements with these names start expanded.
	/// </summary>
	private static readonly string[] OpenedElements = { "emaw", "ereignis" };

	public XmlElementViewModel Parent;
	public string Name => Parent.Name;
	private XmlElement? _XmlElement;
	private ElementType? _SubType;
	private bool? _IsClosed;
	public bool IsReadOnly => Parent.IsReadOnly;

	public string? ValidationError { get; set; }
	public bool IsValid { get; set; } = true;

	public ICommand DelElement { get; }

	public ElementType? SubType
	{
		get => _SubType;
		set
		{
			if( _SubType != value )
			{
				ElementType? oldType = _SubType;
				_SubType = value;
				Changed();
				TypeChanged(oldType, _SubType);
			}
		}
	}

	public bool IsClosed
	{
		get
		{
			bool? c = _IsClosed;
			if( !c.HasValue )
			{
				return !OpenedElements.Contains(Name);
			}
			return c.GetValueOrDefault();
		}
		set
		{
			_IsClosed = value;
		}
	}

	public virtual XmlElement? XmlElement
	{
		get => _XmlElement;
		set
		{
			// The parent repeats if it already holds a list, or if it has no element yet and
			// MaxOccurs is not 1, which includes -1. The list is created on demand, and each value
			// is added only once.
			if( (Parent.XmlElement is XmlList) || (Parent.XmlElement == null && Parent.MaxOccurs != 1) )
			{
				if( Parent.XmlElement == null )
				{
					Parent.XmlElement = new XmlList(Parent.Name, null);
				}
				XmlList list = (XmlList)Parent.XmlElement!;
				if( !list.Contains(value) )
				{
					list.Add(value);
				}
			}
			else
			{
				// A single occurrence is stored under the parent's name in the grandparent's
				// structure, replacing any existing entry. If there is no grandparent, the
				// parent's own element is used.
				XmlStructure? structure = (Parent.Parent?.XmlElement ?? Parent.XmlElement) as XmlStructure;
				if( structure != null )
				{
					if( !structure.ContainsKey(Parent.Name) )
					{
						structure.AddItem(Parent.Name, value);
					}
					else
					{
						structure[Parent.Name] = value;
					}
				}
			}
			_XmlElement = value;
			// The subtype follows the element's CurrentType, which must be a key in the parent's
			// SubTypes.
			ElementType subType = Parent.SubTypes[XmlElement!.CurrentType];
			if( _SubType != subType )
			{
				SubType = subType;
			}
			Changed();
		}
	}

	protected XmlBaseViewModel(XmlElementViewModel parent, XmlElement? xml, XmlElement? xmlDefault)
	{
		Parent = parent;
		// An element whose type is not one of the parent's subtypes is replaced by the default.
		if( xml == null || !parent.SubTypes.ContainsKey(xml.CurrentType) )
		{
			xml = xmlDefault;
		}
		XmlElement = xml;
		SubType = parent.SubTypes[XmlElement!.CurrentType];
		// Delete first removes the validity handler, then removes the occurrence, then refreshes
		// AllowAdd and AllowDel.
		DelElement = new SimpleCommand(_ =>
			{
				PropertyChanged -= Parent.IsValidChanged;
				Parent.RemoveElement(this);
				Parent.ElementsChanged();
			}
		);
	}

	protected virtual void TypeChanged(ElementType? oldType, ElementType? newType)
	{
		XmlElement!.CurrentType = newType?.Name ?? XmlElement.BaseType;
	}
}
