/*
 * Picks the view for an edit context at runtime. A KontingentEditViewModel gets KontingentEditView
 * when IsKontingentView is true and PlatzkapazitätEditView otherwise, each wrapped in a template
 * built in code. A null context or any other type yields null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class AuftragstypViewSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object Context, DependencyObject Container)
    {
        DataTemplate SelectedTemplate = null;

        if (Context != null && Context is KontingentEditViewModel)
        {
            if (((KontingentEditViewModel)Context).IsKontingentView == true)
                return CreateDataTemplate(typeof(KontingentEditView));
            else
                return CreateDataTemplate(typeof(PlatzkapazitätEditView));
        }

        return SelectedTemplate;
    }

    private DataTemplate CreateDataTemplate(Type Type)
    {
        FrameworkElementFactory fefMainElement = new FrameworkElementFactory(Type);
        DataTemplate controlTemplate = new DataTemplate
        {
            VisualTree = fefMainElement
        };
        // Sealing freezes the template before it is handed to WPF.
        controlTemplate.Seal();

        return controlTemplate;
    }
}
