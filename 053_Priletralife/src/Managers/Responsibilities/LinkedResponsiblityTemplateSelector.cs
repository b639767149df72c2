/*
 * Picks the WPF data template for linked responsibility entries; SelectTemplate returns
 * PersonTemplate whatever the item or container.
 */
using System.Windows;
using System.Windows.Controls;
namespace Priletra.life.Managers.Responsibilities;

public class LinkedResponsiblityTemplateSelector : DataTemplateSelector
{
    public DataTemplate PersonTemplate { get; set; }

    public DataTemplate FirmaApTemplate { get; set; }


    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        return PersonTemplate;
    }
}
