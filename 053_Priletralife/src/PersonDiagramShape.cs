/*
 * Defines the diagram shape for a person. It holds a name, an id, a position title, contact
 * numbers, e-mail, a photo and a description as dependency properties marked for DevExpress
 * serialization. The constructor sets a 400 by 120 rectangle, taller than the 30-high department
 * and position shapes. CreateShapeController passes PersonDiagramShape as T, so the generic
 * controller selects the person property list.
 */
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing;
using DevExpress.Xpf.Diagram;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life
{
    public class PersonDiagramShape : DiagramShape
    {
        public static readonly DependencyProperty FullNameProperty =
            DependencyProperty.Register("FullName", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty PersonIdProperty =
            DependencyProperty.Register("PersonId", typeof(int), typeof(PersonDiagramShape), new PropertyMetadata(0));
        public static readonly DependencyProperty CompanyPositionProperty =
            DependencyProperty.Register("CompanyPosition", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty EmailProperty =
            DependencyProperty.Register("Email", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty MobilephoneProperty =
            DependencyProperty.Register("Mobilephone", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty PhoneProperty =
            DependencyProperty.Register("Phone", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Photo is the only property here typed as an image source. Its default is null rather
        /// than an empty string, so readers must allow for a missing photo.
        /// </summary>
        public static readonly DependencyProperty PhotoProperty =
            DependencyProperty.Register("Photo", typeof(ImageSource), typeof(PersonDiagramShape), new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(PersonDiagramShape), new PropertyMetadata(string.Empty));

        /// <summary>
        /// No BackgroundId is set here, unlike the department and position shapes, so this shape
        /// keeps the background it gets without one.
        /// </summary>
        public PersonDiagramShape()
        {
            Shape = BasicShapes.Rectangle;
            Width = 400;
            Height = 120;
        }

        [XtraSerializableProperty]
        public string FullName
        {
            get { return (string)GetValue(FullNameProperty); }
            set { SetValue(FullNameProperty, value); }
        }
        [XtraSerializableProperty]
        public int PersonId
        {
            get { return (int)GetValue(PersonIdProperty); }
            set { SetValue(PersonIdProperty, value); }
        }
        [XtraSerializableProperty]
        public string CompanyPosition
        {
            get { return (string)GetValue(CompanyPositionProperty); }
            set { SetValue(CompanyPositionProperty, value); }
        }
        [XtraSerializableProperty]
        public string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }
        [XtraSerializableProperty]
        public string Mobilephone
        {
            get { return (string)GetValue(MobilephoneProperty); }
            set { SetValue(MobilephoneProperty, value); }
        }
        [XtraSerializableProperty]
        public string Phone
        {
            get { return (string)GetValue(PhoneProperty); }
            set { SetValue(PhoneProperty, value); }
        }
        [XtraSerializableProperty]
        public ImageSource Photo
        {
            get { return (ImageSource)GetValue(PhotoProperty); }
            set { SetValue(PhotoProperty, value); }
        }
        [XtraSerializableProperty]
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        /// <summary>
        /// Unlike the other members, ShapeID is a plain auto-property with no DependencyProperty
        /// behind it. It starts at 0, raises no property-change notification and cannot be a
        /// binding target, yet it is still marked for serialization.
        /// </summary>
        [XtraSerializableProperty]
        public int ShapeID { get; set; }

        /// <summary>
        /// Passing this shape's own type as T is what sends GetEditablePropertiesCore into the
        /// person branch. A subclass that inherits this override would still get the person list,
        /// because T stays PersonDiagramShape.
        /// </summary>
        protected override DiagramShapeController CreateShapeController()
        {
            return new DiagramShapeController<PersonDiagramShape>(this);
        }
    }
}
