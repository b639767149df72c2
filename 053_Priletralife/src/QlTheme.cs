/*
 * Describes one theme: names, description, image, the DevExpress theme name to apply, text
 * brushes, and IsDark, which stays null for themes the dark/light switch ignores.
 */
#pragma warning disable CA1822
using System.Xml.Serialization;
using DevExpress.Xpf.Core;
using Priletra.life.Resources;
namespace Priletra.life;
public class QlTheme
{
    public string Name { get; set; }
    public string QlName { get; set; }
    public string Description { get; set; }
    public string Image { get; set; }
    public string DxThemeName { get; set; }
    public System.Windows.Media.Brush TextForegroundBrush { get; set; }
    public System.Windows.Media.Brush TextBackgroundBrush { get; set; }
    public bool? IsDark { get; set; }
} 
