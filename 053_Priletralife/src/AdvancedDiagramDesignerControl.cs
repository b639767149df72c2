/*
 * Defines a designer control subclass that adds nothing to its DevExpress base, and three diagram
 * content items that show a person, a department and a position. Each item's constructor sets its
 * default size. The department and position items also pick a theme background colour by casting
 * an integer to DiagramThemeColorId. The item data lives in WPF dependency properties marked with
 * XtraSerializableProperty so DevExpress diagram serialization saves and restores them with the
 * diagram. ShapeID is a plain auto-property rather than a dependency property, so it is serialized
 * but raises no change notification for bindings. Each item returns a controller typed to its own
 * class from CreateContentItemController.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace Priletra.life
{
  public class AdvancedDiagramDesignerControl : DevExpress.Xpf.Diagram.DiagramDesignerControl
  {
    public AdvancedDiagramDesignerControl()
    {

    }
  }

  public class PersonDiagramContentItem : DiagramContentItem
  {

    public PersonDiagramContentItem():base()
    {
      // Person cards are 400 by 120, four times the 30-unit height of department and position
      // items, which leaves room for the extra contact fields and the photo.
      this.Width = 400;
      this.Height = 120;
    }

    /// <summary>
    /// The default is string.Empty, so an unset FullName reads as an empty string rather than null;
    /// the same holds for every string property registered below.
    /// </summary>
    public static readonly System.Windows.DependencyProperty FullNameProperty = System.Windows.DependencyProperty.Register("FullName", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string FullName
    {
      get { return (string)GetValue(FullNameProperty); }
      set { SetValue(FullNameProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty PersonIdProperty = System.Windows.DependencyProperty.Register("Person", typeof(int), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(0));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int PersonId
    {
      get { return (int)GetValue(PersonIdProperty); }
      set { SetValue(PersonIdProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty CompanyPositionProperty = System.Windows.DependencyProperty.Register("CompanyPosition", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string CompanyPosition
    {
      get { return (string)GetValue(CompanyPositionProperty); }
      set { SetValue(CompanyPositionProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty EmailProperty = System.Windows.DependencyProperty.Register("Email", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Email
    {
      get { return (string)GetValue(EmailProperty); }
      set { SetValue(EmailProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty MobilephoneProperty = System.Windows.DependencyProperty.Register("Mobilephone", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Mobilephone
    {
      get { return (string)GetValue(MobilephoneProperty); }
      set { SetValue(MobilephoneProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty PhoneProperty = System.Windows.DependencyProperty.Register("Phone", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Phone
    {
      get { return (string)GetValue(PhoneProperty); }
      set { SetValue(PhoneProperty, value); }
    }

    /// <summary>
    /// Unlike the string properties, Photo defaults to null, so anything rendering it must cope
    /// with a card that has no image data.
    /// </summary>
    public static readonly System.Windows.DependencyProperty PhotoProperty = System.Windows.DependencyProperty.Register("Photo", typeof(byte[]), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(null));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public byte[] Photo
    {
      get { return (byte[])GetValue(PhotoProperty); }
      set { SetValue(PhotoProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty DescriptionProperty = System.Windows.DependencyProperty.Register("Description", typeof(string), typeof(PersonDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Description { 
      get { return (string)GetValue(DescriptionProperty); }
      set { SetValue(DescriptionProperty, value); }
    }

    /// <summary>
    /// The value is a plain auto-property that defaults to 0, so bindings to it are not updated
    /// when it changes.
    /// </summary>
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int ShapeID { get; set; }

    /// <summary>
    /// DevExpress calls this to get the controller for the item; typing the controller to
    /// PersonDiagramContentItem ties it to this class.
    /// </summary>
    protected override DiagramContentItemController CreateContentItemController()
    {
      return new DiagramContentItemController<PersonDiagramContentItem>(this);
    }

  }

  public class DepartmentDiagramContentItem : DiagramContentItem
  {

    public DepartmentDiagramContentItem() : base()
    {
      // The background comes from the diagram theme palette by numeric id. The position item uses
      // the next id, so the two kinds look different on the same diagram.
      this.BackgroundId = (DiagramThemeColorId)5;
      this.Width = 400;
      this.Height = 30;
    }

    public static readonly System.Windows.DependencyProperty FullNameProperty = System.Windows.DependencyProperty.Register("FullName", typeof(string), typeof(DepartmentDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string FullName
    {
      get { return (string)GetValue(FullNameProperty); }
      set { SetValue(FullNameProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty DepartmentIdProperty = System.Windows.DependencyProperty.Register("DepartmentId", typeof(int), typeof(DepartmentDiagramContentItem), new System.Windows.PropertyMetadata(0));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int DepartmentId
    {
      get { return (int)GetValue(DepartmentIdProperty); }
      set { SetValue(DepartmentIdProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty DescriptionProperty = System.Windows.DependencyProperty.Register("Description", typeof(string), typeof(DepartmentDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Description
    {
      get { return (string)GetValue(DescriptionProperty); }
      set { SetValue(DescriptionProperty, value); }
    }

    /// <summary>
    /// As with the person item, this is serialized but is not a dependency property, so it has no
    /// change notification and defaults to 0.
    /// </summary>
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int ShapeID { get; set; }

    protected override DiagramContentItemController CreateContentItemController()
    {
      return new DiagramContentItemController<DepartmentDiagramContentItem>(this);
    }

  }

  public class PositionDiagramContentItem : DiagramContentItem
  {

    public PositionDiagramContentItem() : base()
    {
      // Same size as a department item, but with a different theme colour id so positions stand
      // out from departments.
      this.BackgroundId = (DiagramThemeColorId)6;
      this.Width = 400;
      this.Height = 30;
    }

    public static readonly System.Windows.DependencyProperty FullNameProperty = System.Windows.DependencyProperty.Register("FullName", typeof(string), typeof(PositionDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string FullName
    {
      get { return (string)GetValue(FullNameProperty); }
      set { SetValue(FullNameProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty PositionIdProperty = System.Windows.DependencyProperty.Register("PositionId", typeof(int), typeof(PositionDiagramContentItem), new System.Windows.PropertyMetadata(0));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int PositionId
    {
      get { return (int)GetValue(PositionIdProperty); }
      set { SetValue(PositionIdProperty, value); }
    }

    public static readonly System.Windows.DependencyProperty DescriptionProperty = System.Windows.DependencyProperty.Register("Description", typeof(string), typeof(PositionDiagramContentItem), new System.Windows.PropertyMetadata(string.Empty));
    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public string Description
    {
      get { return (string)GetValue(DescriptionProperty); }
      set { SetValue(DescriptionProperty, value); }
    }

    [DevExpress.Utils.Serializing.XtraSerializableProperty]
    public int ShapeID { get; set; }

    protected override DiagramContentItemController CreateContentItemController()
    {
      return new DiagramContentItemController<PositionDiagramContentItem>(this);
    }

  }

}
