/*
 * Supplies the property lists a diagram editor shows for the three custom shape types. The type
 * argument T is given by each shape's CreateShapeController. T picks which named dependency
 * properties are appended to the base editable list. The item-property list drops Content.
 */
using DevExpress.Diagram.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life
{
    public class DiagramShapeController<T> : DiagramShapeController
    {
        public DiagramShapeController(IDiagramShape item) : base(item)
        {
        }

        /// <summary>
        /// Branches on typeof(T), not on the shape instance. For any T other than the three shape
        /// types the list stays empty, so only the base properties come back. FromName looks up
        /// each name as a dependency property registered on T, so every string must match the name
        /// given to DependencyProperty.Register in that shape.
        /// </summary>
        protected override IEnumerable<PropertyDescriptor> GetEditablePropertiesCore()
        {
            Type typeObj = typeof(T);
            List<DependencyPropertyDescriptor> ds = new List<DependencyPropertyDescriptor>();
            if (typeObj == typeof(PersonDiagramShape))
            {
                ds.Add(DependencyPropertyDescriptor.FromName("Description", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("FullName", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("CompanyPosition", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("PersonId", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("Phone", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("Photo", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("Mobilephone", typeObj, typeObj));
            }
            else if (typeObj == typeof(DepartmentDiagramShape))
            {
                ds.Add(DependencyPropertyDescriptor.FromName("Description", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("FullName", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("DepartmentId", typeObj, typeObj));
            }
            else if (typeObj == typeof(PositionDiagramShape))
            {
                ds.Add(DependencyPropertyDescriptor.FromName("Description", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("FullName", typeObj, typeObj));
                ds.Add(DependencyPropertyDescriptor.FromName("PositionId", typeObj, typeObj));
            }

            // Concat keeps the base editable properties first and then adds the custom ones in the
            // order they were added above.
            return base.GetEditablePropertiesCore().Concat(ds);
        }

        protected override IEnumerable<PropertyDescriptor> GetItemPropertiesCore()
        {
            // Removes only descriptors named exactly Content; every other base item property
            // passes through unchanged.
            return base.GetItemPropertiesCore().Where(x => x.Name != "Content");
        }
    }
}
