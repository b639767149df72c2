/*
 * View model for one collapsible group of attribute values, holding its label, padding, expanded
 * state and items, with base-class change tracking switched off.
 */
using DevExpress.Mvvm;
using Microsoft.Win32;
using Priletra.life.data.EntityClasses;
using Priletra.life.UI.Reporting;
using System.Windows;

namespace Priletra.life
{
    public class AttributesGroupView : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Padding starts at zero on every side until set.
        /// </summary>
        private Thickness _padding = new Thickness(0);
        public Thickness Padding { get => _padding; set => _padding = value; }
        public string Bezeichnung { get; set; }

        public bool IsExpanded { get; set; }

        public AttributeValueViewModel[] Attributes { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
