/*
 * Defines the diagram shape for a company position with a name, a numeric id and a description. It
 * mirrors the department shape except for its id property and its Shape6 theme background.
 */
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing;
using DevExpress.Xpf.Diagram;
using System.Windows;

namespace Priletra.life
{
    public class PositionDiagramShape : DiagramShape
    {
        public static readonly DependencyProperty FullNameProperty =
            DependencyProperty.Register("FullName", typeof(string), typeof(PositionDiagramShape), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Defaults to 0. The name PositionId must stay in step with the string the controller
        /// passes to FromName, or the property drops out of the editor's list.
        /// </summary>
        public static readonly DependencyProperty PositionIdProperty =
            DependencyProperty.Register("PositionId", typeof(int), typeof(PositionDiagramShape), new PropertyMetadata(0));
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(PositionDiagramShape), new PropertyMetadata(string.Empty));

        public PositionDiagramShape()
        {
            // All three shape types are rectangles 400 wide; this one and the department shape are
            // 30 high.
            Shape = BasicShapes.Rectangle;
            BackgroundId = DiagramThemeColorId.Shape6;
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
        public int PositionId
        {
            get { return (int)GetValue(PositionIdProperty); }
            set { SetValue(PositionIdProperty, value); }
        }
        [XtraSerializableProperty]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// A plain CLR property, so it is serialized with the shape but has no dependency-property
        /// metadata or change notification.
        /// </summary>
        [XtraSerializableProperty]
        public int ShapeID { get; set; }

        protected override DiagramShapeController CreateShapeController()
        {
            return new DiagramShapeController<PositionDiagramShape>(this);
        }
    }
}
