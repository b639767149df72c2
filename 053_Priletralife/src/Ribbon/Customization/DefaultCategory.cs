/*
 * Data holder pairing a category caption with whether that category is shown.
 */
namespace Priletra.life.Ribbon.Customization;
public class DefaultCategory
{
    public string Caption { get; set; }

    public bool IsVisible { get; set; }
}
