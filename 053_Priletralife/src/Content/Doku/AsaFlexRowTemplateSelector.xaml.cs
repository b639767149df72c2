/*
 * A DataTemplateSelector with one settable template property, TnKontingentTemplate, which can be
 * assigned from XAML. The empty constructor leaves that property null until it is set.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Doku
{
    /// <summary>
    /// Interaktionslogik fÃ¼r AsaFlexRowTemplateSelector.xaml
    /// </summary>
    public class AsaFlexRowTemplateSelector : DataTemplateSelector
    {
        #region Constructors

        public AsaFlexRowTemplateSelector()
        {
        }

        #endregion Constructors

        #region DataTemplates

        public System.Windows.DataTemplate TnKontingentTemplate { get; set; }

        #endregion DataTemplates
    }
}
