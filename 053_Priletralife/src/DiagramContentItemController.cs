/*
 * Supplies the diagram property editor with a property list that depends on the type argument.
 * Person items get seven named dependency properties appended after the base editable properties,
 * department and position items get three each, and any other type gets only the base list. Item
 * properties pass through unchanged, except that the one named Content is dropped.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Diagram;
using Priletra.life.data.EntityClasses;

#nullable enable
namespace Priletra.life;

public class DiagramContentItemController<T> : DiagramContentItemController
{
	public DiagramContentItemController(DiagramContentItem item) : base(item)
	{
	}

	protected override IEnumerable<System.ComponentModel.PropertyDescriptor> GetEditablePropertiesCore()
	{
		// The check is on the type argument, not on the runtime type of the item, so the
		// controller has to be created with the matching item class as T or no extra properties
		// appear.
		var type = typeof(T);
		var editableItems = new List<System.ComponentModel.DependencyPropertyDescriptor>();

		if (type == typeof(PersonDiagramContentItem))
		{
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Description", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("FullName", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("CompanyPosition", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("PersonId", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Phone", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Photo", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Mobilephone", type, type));
		}
		else if (type == typeof(DepartmentDiagramContentItem))
		{
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Description", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("FullName", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("DepartmentId", type, type));
		}
		else if (type == typeof(PositionDiagramContentItem))
		{
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("Description", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("FullName", type, type));
			editableItems.Add(System.ComponentModel.DependencyPropertyDescriptor.FromName("PositionId", type, type));
		}

		return base.GetEditablePropertiesCore().Concat(editableItems);
	}

	protected override IEnumerable<System.ComponentModel.PropertyDescriptor> GetItemPropertiesCore()
	{
		// The shapes built by the node view models put the view model itself into Content, so it
		// is filtered out of the listed item properties.
		return base.GetItemPropertiesCore().Where(x => x.Name != "Content");
	}
}
