namespace Raldero.Types.Enums;

/// <summary>
/// Tax function of a tax type (Steuerarten.Funktion), as the invoice templates pick it by the
/// revenue account's FE code: 0 tax free, 1 normal rate, 2 tax included.
/// </summary>
public enum Steuerart
{
    Frei = 0,
    Normal = 1,
    Inkl = 2
}
