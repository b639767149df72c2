namespace Priletra.clip.Interfaces;

/// <summary>
/// A ribbon button whose sub-items are the values of an enum (written from BarEnumSubButtonItemViewModel).
/// </summary>
public interface IBarEnumSubButtonItemViewModel : IBarGlyphItem
{
    Type EnumType { get; }
    object Value { get; set; }
}
