/*
 * Represents one element declaration with its occurrences in Elements, bounded by MinOccurs and
 * MaxOccurs, where -1 means no upper bound. Complex types become XmlStructViewModel occurrences
 * and simple types become XmlValueViewModel occurrences. Each occurrence is subscribed to
 * IsValidChanged so that validity propagates upward. When MaxOccurs is not 1, the data is an
 * XmlList that the occurrences are kept in step with; otherwise the single occurrence's element is
 * the value. The static TryToKeepValues copies values from an old tree into a newly built one,
 * matching by name and then by position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.EditViewModels;

public class XmlElementViewModel : EditViewModelBase
{
	internal XmlBaseViewModel? Parent;
	internal XsdSchema? Schema;
	public readonly int MinOccurs;
	public readonly int MaxOccurs;

	/// <summary>
	/// For example, with MinOccurs 1 and MaxOccurs 3, two valid occurrences give true and zero
	/// occurrences give false.
	/// </summary>
	public bool IsValid => MinOccurs <= Elements.Count && (MaxOccurs == -1 || Elements.Count <= MaxOccurs) && Elements.All(e => e.IsValid);
	public bool AllowAdd => MaxOccurs == -1 || Elements.Count < MaxOccurs;
	public ObservableCollection<XmlBaseViewModel> Elements { get; }
	public Dictionary<string, ElementType> SubTypes { get; }
	public bool AllowDel => Elements.Count > MinOccurs;
	public ICommand AddElement { get; }
	public bool Nullable { get; }

	private XmlList? _XmlElement;

	public XmlElement? XmlElement
	{
		get
		{
			// A repeating element returns its own list. A single element returns its one
			// occurrence's element, or null when there is none.
			if( MaxOccurs != 1 )
			{
				return _XmlElement;
			}
			return Elements.Any() ? Elements.Single().XmlElement : null;
		}
		set
		{
			if( MaxOccurs != 1 )
			{
				// A non-list value is wrapped in a one-item list, which is stored under Name in
				// the parent structure, replacing any existing entry.
				if( value is not XmlList )
				{
					value = new XmlList(Name, new[] { value });
					XmlStructure structure = (XmlStructure)((XmlStructViewModel)Parent!).XmlElement!;
					if( structure.ContainsKey(Name) )
					{
						structure[Name] = value;
					}
					else
					{
						structure.AddItem(Name, value);
					}
				}
				_XmlElement = (XmlList)value;
				using IEnumerator<XmlElement?> list = _XmlElement.GetEnumerator();
				// Existing occurrences are reused in order, extra occurrences are removed, and
				// remaining list items are appended. For example, three occurrences and two items
				// leave two updated occurrences and remove the third.
				foreach( XmlBaseViewModel e in Elements.ToArray() )
				{
					if( list.MoveNext() )
					{
						e.XmlElement = list.Current;
					}
					else
					{
						RemoveElement(e);
					}
				}

				while( list.MoveNext() )
				{
					// Nested lists are flattened one level, and null items are skipped.
					if( list.Current is XmlList l )
					{
						foreach( XmlElement e in l )
						{
							Add(e);
						}
					}
					else if( list.Current != null )
					{
						Add(list.Current);
					}
				}
			}
			else
			{
				// For a single element, null removes the occurrence.
				if( value != null )
				{
					if( Elements.Any() )
					{
						Elements.Single().XmlElement = value;
					}
					else
					{
						Add(value);
					}
				}
				else if( Elements.Any() )
				{
					RemoveElement(Elements.Single());
				}
			}
			ElementsChanged();
		}
	}

	public string Name { get; }
	private bool _IsReadOnly;

	public bool IsReadOnly
	{
		get
		{
			// Only the root, which has no parent, uses its own flag; every other element reads the
			// flag from its parent, so the whole tree follows the root.
			return Parent?.IsReadOnly ?? _IsReadOnly;
		}
		set
		{
			_IsReadOnly = value;
		}
	}

	private static void TryToKeepValues(XmlBaseViewModel oldElement, XmlBaseViewModel newElement)
	{
		// A value is copied unless the new one is IsReadOnlyValue. Otherwise both are treated as
		// structures, and their children are matched by name.
		if( oldElement is XmlValueViewModel oldValue && newElement is XmlValueViewModel newValue )
		{
			if( !newValue.IsReadOnlyValue )
			{
				newValue.Value = oldValue.Value;
			}
			return;
		}
		TryToKeepValues(((XmlStructViewModel)oldElement).Elements, ((XmlStructViewModel)newElement).Elements);
	}

	internal static XmlElementViewModel FromElement(XsdSchema Schema, ComplexTypeElementModel Element, XmlElement? xml = null)
	{
		// A missing MinOccurs or MaxOccurs defaults to 1.
		return new XmlElementViewModel(Schema, Element.NameRef, null, Schema.GetType(Element.Type), Element.MinOccurs ?? 1, Element.MaxOccurs ?? 1, Element.Nullable, xml);
	}

	internal static void TryToKeepValues(IEnumerable<XmlElementViewModel> oldElements, IEnumerable<XmlElementViewModel> newElements)
	{
		XmlElementViewModel[] oldEs = oldElements.ToArray();
		foreach( XmlElementViewModel Element in newElements )
		{
			// New elements with no old element of the same name keep their defaults.
			XmlElementViewModel? oldE = oldEs.FirstOrDefault(e => Element.Name == e.Name);
			if( oldE != null && oldE.Elements.Any() )
			{
				IEnumerator newSub = Element.Elements.ToArray().GetEnumerator();
				foreach( XmlBaseViewModel oldSub in oldE.Elements )
				{
					// Old occurrences are paired with new ones by position. An extra old
					// occurrence is moved over itself when its subtype name exists here. Otherwise
					// it fills a fresh occurrence of the first subtype while adding is allowed,
					// and pairing stops when adding is not allowed.
					if( newSub.MoveNext() && newSub.Current is XmlBaseViewModel newE3 )
					{
						// This forces the old subtype onto the new occurrence. If the new schema
						// lacks that subtype name, the occurrence keeps its own subtype.
						if( Element.SubTypes.TryGetValue(oldSub.SubType!.Name, out ElementType? oldSubType) )
						{
							newE3.SubType = oldSubType;
						}
						TryToKeepValues(oldSub, newE3);
					}
					else if( Element.SubTypes.ContainsKey(oldSub.SubType!.Name) )
					{
						Element.Add(oldSub);
					}
					else if( Element.AllowAdd )
					{
						TryToKeepValues(oldSub, Element.Add(Element.SubTypes.Values.First()));
					}
					else
					{
						break;
					}
				}
			}
		}
	}

	internal static XmlElementViewModel FromElement(XsdSchema Schema, XmlStructViewModel Parent, ComplexTypeElement Element, XmlElement? xml = null)
	{
		return new XmlElementViewModel(Schema, Element.Name, Parent, Element.ElementType, Element.MinOccurs, Element.MaxOccurs, Element.Nullable, xml);
	}

	internal XmlElementViewModel(XsdSchema Schema, string Name, XmlBaseViewModel? Parent, ElementType? Type, int minOccurs, int maxOccurs, bool nullable, XmlElement? xml)
	{
		Elements = new ObservableCollection<XmlBaseViewModel>();
		this.Parent = Parent;
		this.Schema = Schema;
		this.Name = Name;
		MinOccurs = minOccurs;
		MaxOccurs = maxOccurs;
		Nullable = nullable;
		SubTypes = Type!.AllSubTypes().ToDictionary(x => x.Name, x => x);
		AddElement = new SimpleCommand(_ =>
			{
				Add(Type);
				ElementsChanged();
			}
		);
		// Occurrences are first taken from xml, one per list item, then padded with the declared
		// type up to minOccurs. For example, minOccurs 2 with one item adds one default
		// occurrence.
		if( xml is XmlList l )
		{
			foreach( XmlElement e in l )
			{
				Add(e);
			}
		}
		else if( xml != null )
		{
			Add(xml);
		}
		if( Elements.Count < minOccurs )
		{
			for( int i = Elements.Count; i < minOccurs; i++ )
			{
				Add(Type);
			}
		}
	}

	internal void IsValidChanged(object? sender, PropertyChangedEventArgs e)
	{
		if( e.PropertyName == "IsValid" )
		{
			Changed("IsValid");
		}
	}

	internal void RemoveElement(XmlBaseViewModel e)
	{
		// Removing an invalid occurrence reports ValidationChanged(true) to the enclosing
		// structure.
		if( !e.IsValid && Parent is XmlStructViewModel structVm )
		{
			structVm.ValidationChanged(true);
		}
		// The data is removed from the list, or from the parent structure's entry with the same
		// name.
		if( XmlElement is XmlList l )
		{
			l.Remove(e.XmlElement!);
		}
		else if( Parent!.XmlElement is XmlStructure structure && structure.ContainsKey(e.Name) )
		{
			structure.Remove(e.Name);
		}
		Elements.Remove(e);
	}

	internal XmlBaseViewModel Add(ElementType Type)
	{
		XmlBaseViewModel vm = CreateElement(Type);
		vm.PropertyChanged += IsValidChanged;
		Elements.Add(vm);
		return vm;
	}

	internal XmlBaseViewModel Add(XmlElement xml)
	{
		// The subtype is looked up by the element's CurrentType, which must be in SubTypes.
		XmlBaseViewModel vm = CreateElement(SubTypes[xml.CurrentType], xml);
		vm.PropertyChanged += IsValidChanged;
		Elements.Add(vm);
		return vm;
	}
	/// <summary>
	/// Moves an existing occurrence here. It is reparented, and its subtype is rebound to this
	/// declaration's subtype of the same name. An invalid occurrence is reported, and its element
	/// is put into the list, or into the parent structure when Name is not yet present there.
	/// </summary>
	internal void Add(XmlBaseViewModel vm)
	{
		vm.Parent = this;
		vm.SubType = SubTypes[vm.SubType!.Name];
		if( !vm.IsValid )
		{
			((XmlStructViewModel?)Parent)?.ValidationChanged(false);
		}
		if( XmlElement is XmlList l )
		{
			if( !l.Contains(vm.XmlElement) )
			{
				l.Add(vm.XmlElement!);
			}
		}
		else if( Parent?.XmlElement is XmlStructure structure && !structure.ContainsKey(Name) )
		{
			structure.AddItem(Name, vm.XmlElement!);
		}
		vm.PropertyChanged += IsValidChanged;
		Elements.Add(vm);
	}

	internal void ElementsChanged()
	{
		Changed("AllowAdd");
		Changed("AllowDel");
	}

	/// <summary>
	/// Complex types give structures and simple types give values; any other kind throws.
	/// </summary>
	private XmlBaseViewModel CreateElement(ElementType Type, XmlElement? xml = null)
	{
		if( Type is ComplexType )
		{
			return new XmlStructViewModel(this, Type, (XmlStructure?)xml);
		}
		if( Type is SimpleType )
		{
			return new XmlValueViewModel(this, Type, (XmlValue?)xml);
		}
		throw new Exception();
	}
}
