/*
 * Common view-model base for every ribbon element. Through DevExpress property storage it keeps
 * caption, description, visibility, default and expansion flags and a presentation condition, and
 * it turns IconKey into a glyph template via IconHelper. Properties marked XmlIgnore stay out of
 * XML layouts, so only Caption and PresentationConditions persist from this level. ShallowCopy
 * clones an item by reflection.
 */
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using Raldero.Components.Miscellaneous;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public abstract class RibbonItemBase : ViewModelBase, ISupportPresentationConditions
    {
        protected RibbonItemBase()
        {
            IsVisible = true;
        }

        public string Caption
        {
            get => GetProperty(() => Caption);
            set => SetProperty(() => Caption, value);
        }

        [XmlIgnore]
        public string SelectionCaption => GetSelectionCaption();

        private string GetSelectionCaption()
        {
            // The check compares exact runtime types, so only RibbonSplitCommand itself gets the
            // suffix, not a subclass. Example: caption Print becomes "Print (Menü)".
            if (GetType() == typeof(RibbonSplitCommand) || GetType() == typeof(RibbonSplitCommand))
                return $"{Caption} (Menü)";
            else
                return Caption;
        }

        [XmlIgnore]
        public string Description
        {
            get => GetProperty(() => Description);
            set => SetProperty(() => Description, value);
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get => GetProperty(() => IsVisible);
            set => SetProperty(() => IsVisible, value);
        }

        public virtual void SetInitialVisibility()
        {
            // Items with a presentation condition start hidden, and items without one start
            // visible.
            IsVisible = PresentationConditions == null;
        }

        [XmlIgnore]
        public virtual string IconKey
        {
            get
            {
                // Reading IconKey builds the glyph if GlyphSource is still null, for example while
                // a build queued on the dispatcher has not run yet; from a non-UI thread that
                // queues another build.
                var iconKey = GetProperty(() => IconKey);
                if (GlyphSource is null)
                    GenerateGlyphSource(iconKey);

                return iconKey;
            }

            set
            {
                // The callback rebuilds the glyph when the stored key changes.
                SetValue(value, OnIconKeyChanged, nameof(IconKey));
            }
        }

        private void OnIconKeyChanged()
        {
            GenerateGlyphSource(IconKey);
        }

        private void GenerateGlyphSource(string iconKey)
        {
            Dispatcher uiDispatcher = Application.Current?.Dispatcher;
            // With no WPF Application, or when already on the UI thread, the template is built at
            // once. From another thread the same call is queued on the UI dispatcher, so
            // GlyphSource is set later, and the queued call then takes the direct branch.
            if (uiDispatcher == null || uiDispatcher.CheckAccess())
                GlyphSource = IconHelper.BuildIconTemplate(iconKey, false, false, 24);
            else
                uiDispatcher.BeginInvoke(new Action(() => GenerateGlyphSource(iconKey)));
        }

        [XmlIgnore]
        public virtual DataTemplate GlyphSource { get => GetProperty(() => GlyphSource); set => SetProperty(() => GlyphSource, value); }
        [XmlIgnore]
        public bool IsDefault { get => GetValue<bool>(nameof(IsDefault)); set => SetValue(value, nameof(IsDefault)); }
        [XmlIgnore]
        public bool IsExpanded { get => GetValue<bool>(nameof(IsExpanded)); set => SetValue(value, nameof(IsExpanded)); }
        public CriteriaOperator PresentationConditions { get => GetValue<CriteriaOperator>(nameof(PresentationConditions)); set => SetValue(value, nameof(PresentationConditions)); }

        public void SetPresentationCondition(CriteriaOperator Filter)
        {
            PresentationConditions = Filter;
        }

        public RibbonItemBase ShallowCopy()
        {
            // The runtime type needs a public parameterless constructor. Every public writable
            // property is copied by assignment, so reference values such as the Groups or Commands
            // collections are shared between the original and the copy.
            object copy = Activator.CreateInstance(GetType());

            var SourceProperties = GetType().GetProperties().Where(x => x.CanWrite).ToArray();
            foreach (PropertyInfo propertyInfo in SourceProperties)
            {
                propertyInfo.SetValue(copy, propertyInfo.GetValue(this, null), null);
            }

            return (RibbonItemBase)copy;
        }
    }
}
