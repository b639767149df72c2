/*
 * One attendance entry: code, label, two text contents, hours present and absent, and colours that
 * default to a white background and black foreground.
 */
using Raldero.Components.Media;

namespace Priletra.life.Aw;

public class TnAwAusprägung
{
   public string Kürzel { get; set; }

   public string Bezeichnung { get; set; }

   public string InhaltBemerkung { get; set; }

   public string InhaltAnhörung { get; set; }

   public double StundenAnwesend { get; set; }

   public double StundenFehlend { get; set; }

   public int Hintergrundfarbe { get; set; } = ColorHelper.ToListLabelRgb(255, 255, 255);

   public int Fordergrundfarbe { get; set; } = ColorHelper.ToListLabelRgb(0, 0, 0);
}
