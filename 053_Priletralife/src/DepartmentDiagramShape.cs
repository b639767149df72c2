/*
 * Defines a rectangular diagram shape for a department. It holds a name, a numeric id and a
 * description as dependency properties marked for DevExpress serialization. The constructor fixes
 * the default look. The controller override passes this type as T to DiagramShapeController<T>,
 * which is what selects the department property list shown in the editor.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing;
using DevExpress.Xpf.Diagram;

namespace Priletra.life
{
    public class DepartmentDiagramShape : DiagramShape
    {
        /// <summary>
        /// Registered with an empty-string default, so a new shape reads FullName as "" rather than
        /// null until it is set.
        /// </summary>
        public static readonly DependencyProperty FullNameProperty =
            DependencyProperty.Register("FullName", typeof(string), typeof(DepartmentDiagramShape), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty DepartmentIdProperty =
            DependencyProperty.Register("DepartmentId", typeof(int), typeof(DepartmentDiagramShape), new PropertyMetadata(0));
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(DepartmentDiagramShape), new PropertyMetadata(string.Empty));

        public DepartmentDiagramShape()
        {
            Shape = BasicShapes.Rectangle;
            // The theme colour Shape5 tells departments apart from position shapes, which share
            // the 400 by 30 size but use Shape6.
            BackgroundId = DiagramThemeColorId.Shape5;
            Width = 400;
            Height = 30;
        }
        [XtraSerializableProperty]
        public string FullName
        {
            get { return (string)GetValue(FullNameProperty); }
            set { SetValue(FullNameProperty, value); }
        }
        [XtraSerializableProperty]
        public int DepartmentId
        {
            get { return (int)GetValue(DepartmentIdProperty); }
            set { SetValue(DepartmentIdProperty, value); }
        }
        [XtraSerializableProperty]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// A plain auto-property with no dependency property behind it, so it has no metadata or
        /// change notification, yet it is still marked for serialization.
        /// </summary>
        [XtraSerializableProperty]
        public int ShapeID { get; set; }

        protected override DiagramShapeController CreateShapeController()
        {
            return new DiagramShapeController<DepartmentDiagramShape>(this);
        }
    }
}
