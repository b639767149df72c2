/*
 * Picks the view to show for a page view model: each known view-model type gets a template whose
 * whole visual tree is one instance of the matching view, and any other item gets no template.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Priletra.clip.ViewModels.Pages;
using Priletra.clip.Views;

namespace Priletra.clip.Common.XamlHelpers
{
    public class PageTemplateSelector : DataTemplateSelector
    {

        private static readonly PageTemplateSelector? _Instance;
        public static PageTemplateSelector Instance = _Instance ?? (_Instance = new PageTemplateSelector());

        public override DataTemplate? SelectTemplate(object item, DependencyObject container)
        {
            // Each template is built on first request and cached in this selector, so all pages of
            // one type share one template.
            return item switch
            {
                FilePageViewModel => FilePageViewTemplate ?? (FilePageViewTemplate = GenerateTemplate(typeof(FilePageView))),
                ArchivePageViewModel => ArchivePageViewTemplate ?? (ArchivePageViewTemplate = GenerateTemplate(typeof(ArchivePageView))),
                BrowserPageViewModel => BrowserPageViewTemplate ?? (BrowserPageViewTemplate = GenerateTemplate(typeof(BrowserPageView))),
                _ => null,
            };
        }

        private DataTemplate? FilePageViewTemplate;

        private DataTemplate? ArchivePageViewTemplate;

        private DataTemplate? BrowserPageViewTemplate;

        private DataTemplate GenerateTemplate(Type type)
        {
            // The factory only names the type, and WPF creates a new view instance each time the
            // template is applied.
            DataTemplate template = new DataTemplate{ 
                VisualTree = new FrameworkElementFactory(type) 
            };
            return template;
        }
    }
}
