// Stand-in for DevExpress WPF (DevExpress.Xpf.Editors), not served here: the image editor takes the
// Image it shows (and 004's ImageControl crops on) from its template part PART_Editor.
namespace DevExpress.Xpf.Editors
{
    public partial class ImageEdit
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Image = GetTemplateChild("PART_Editor") as System.Windows.Controls.Image;
        }
    }
}
