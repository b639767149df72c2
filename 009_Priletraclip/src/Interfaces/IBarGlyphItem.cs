/*
 * Describes a bar or ribbon button through resource keys for three glyph sizes, a content string
 * ID, a command with its parameter and a key gesture.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;

namespace Priletra.clip.Interfaces;

public interface IBarGlyphItem : IBarItem
{
    string SmallGlyphResourceKey { get; }
    string LargeGlyphResourceKey { get; }
    string MediumGlyphResourceKey { get; }
    Dock GlyphAlignment { get; }
    RibbonItemStyles RibbonStyle { get; }
    string ContentStringID { get; }
    ICommand Command { get; }
    object CommandParameter { get; }
    KeyGesture KeyGesture { get; }
}
