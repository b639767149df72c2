/*
 * A wizard page whose content is built on the first read of Content. It comes from deferred XAML
 * template content, an existing ContentTemplate, or a view type created by reflection, and once
 * stored, later reads skip loading.
 */
using Raldero.Components.Extensions;
using System.Windows;
using System.Windows.Markup;

namespace Raldero.Components.Wizard;

[ContentProperty(nameof(TemplateContent))]
public class WizardPageTemplate : WizardPageBase
{

    public Type ViewType { get; set; }

    /// <summary>
    /// The page's place in the wizard, as the XAML numbers it; the pages stand in declared order.
    /// </summary>
    public int Order { get; set; }

    [XamlDeferLoad(typeof(TemplateContentLoader), typeof(FrameworkElement))]
    public TemplateContent TemplateContent { get; set; }

    public override FrameworkElement Content
    {
        get
        {
            if (!HasContent)
                LoadContent();
            return (FrameworkElement)content;
        }
        set => content = value;
    }

    /// <summary>
    /// VerifyAccess throws off the page's UI thread. A ViewType instance overrides template
    /// content, and with neither set content stays null, so the next read retries.
    /// </summary>
    internal void LoadContent()
    {
        VerifyAccess();
        if (TemplateContent != null)
            ContentTemplate = LoadTemplateContent();
        if (ContentTemplate != null)
            content = ContentTemplate.LoadContent() as FrameworkElement;
        if (ViewType != null)
            content = Activator.CreateInstance(ViewType) as FrameworkElement;
    }

    DataTemplate LoadTemplateContent()
    {
        var value = new DataTemplate { Template = TemplateContent };
        // DataType is the DataContext's runtime type at load; Seal freezes the template.
        if (DataContext != null)
            value.DataType = DataContext.GetType();
        value.Seal();
        return value;
    }
}
