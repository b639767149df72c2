namespace Priletra.life.Images;

/// <summary>
/// Resource keys of the images that rows outside a page show.
/// </summary>
public static class Icons
{
    public const string News_16x16 = nameof(News_16x16);
}
