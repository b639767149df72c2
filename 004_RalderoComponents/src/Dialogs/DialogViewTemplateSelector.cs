/*
 * Returns the Templates entry whose DataType equals the item's exact runtime type, so base-type
 * templates never match; no match gives null, and duplicates make SingleOrDefault throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Dialogs
{
    public class DialogViewTemplateSelector : DataTemplateSelector
    {
        private List<DataTemplate> _Templates = new List<DataTemplate>();
        public List<DataTemplate> Templates { get => _Templates; set => _Templates = value; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item has no type to match, so the base selector decides.
            if (item == null) return base.SelectTemplate(item, container);

            // Zugehöriges DataTemplate holen
            return Templates.Where(d => (Type)d.DataType == item.GetType()).SingleOrDefault();
        }
    }
}
